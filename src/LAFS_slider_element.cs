/*
 * An entry in a file list. SetPath stores the path and name, shows the name on the label and
 * queues a folder or file icon, which FixedUpdate assigns once. When the item's
 * LAFS_Slider_DragObj reports a click, Update clears the flag and asks LAFS_MainScr to open the
 * folder or load the file.
 */
using UnityEngine;

public class LAFS_slider_element : MonoBehaviour {
	public Texture Tex_folder;
	public Texture Tex_file;
	Texture Tex_new;
	string V_path;
	string V_type;
	string V_name;
	string V_ran;
	bool isFolder;

	public string V_path_sv{
	get {return V_path;}
	}

	public void SetPath(string path, string name, string type, bool Folder){

		V_path=path;
		V_name=name;
		V_type=type;
		isFolder=Folder;
		if (isFolder) {
			Tex_new=Tex_folder;
		}
		else{
			Tex_new=Tex_file;
		}

		transform.FindChild ("LAFS_element_Label").GetComponent<UILabel>().text=V_name;
	}
	// Use this for initialization
	void Start () {


	}
	
	// Update is called once per frame
	void Update () {
		if (GetComponent<LAFS_Slider_DragObj>().isPresed) {
			GetComponent<LAFS_Slider_DragObj>().isPresed = false;
			if(isFolder){
				GameObject.Find("LAFS_Panel").transform.parent.GetComponent<LAFS_MainScr>().LoadFileSystem(V_path);
			}
			else{
				GameObject.Find("LAFS_Panel").transform.parent.GetComponent<LAFS_MainScr>().LoadAudioFile(V_path);
			}
		}
	}

	void FixedUpdate () {
		if (Tex_new != null) {
			transform.FindChild ("LAFS_element_Ico").GetComponent<UITexture> ().mainTexture = Tex_new;
			Tex_new = null;
		}
	}
}
