/*
 * Draws a waveform as a 2000-point LineRenderer sized to its UIWidget. Redraw averages the
 * incoming samples into those points, and micRecord calls it every frame while recording.
 */
using UnityEngine;
using AlraTec;



public class WaveRenderer : MonoBehaviour {

	private LineRenderer mLineRenderer;

	private UIWidget container;

	private int width;
	private int height;

	[HideInInspector] public bool ready = false;

	float[] buffer;

	int kDS;

	void Start()
	{        
		container = GetComponent<UIWidget> ();
	
		width = container.width;
		height = container.height;
		
		mLineRenderer = container.gameObject.GetComponent<LineRenderer>();	
		mLineRenderer.sortingOrder = 1;
		mLineRenderer.SetVertexCount(2000);		

		buffer = new float[2000];

		kDS = -1;
				
		ready = true;	
	}

	public void Redraw(float[] data)
	{	
		GameObject.Find ("MainRecordLabel").GetComponent<UILabel>().alpha = 0;
		
		// If data holds fewer than 2000 samples, this gives 0, so the inner loop is skipped and
		// every point lies at zero.
		if (kDS != data.Length / buffer.Length) 
		{
			// Samples averaged per point, taken again whenever the data's length changes. For
			// example, 44100 samples give 22 per point.
			kDS = data.Length / buffer.Length;
		}
		
		if (!ready) 
		{
			return;
		}

		for (int i = 0; i < buffer.Length; i++)
		{			
			buffer[i] = 0;
			for (int j = 0; j < kDS; j++)
			{
				buffer[i] += data[i * kDS + j] / kDS;
			}
			
			// X spans the widget width using integer division, so width 800 puts point 1000 at
			// 400; Y scales the average by half the height.
			mLineRenderer.SetPosition(i, new Vector3(i * width / buffer.Length, height / 2 * buffer[i], -1));
		}
	}
}
