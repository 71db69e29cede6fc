/*
 * Scrolls a clipped NGUI panel by moving the items under the child named LAFS_slider_Anchor as a
 * group, with optional scroll bars showing the visible share. SliderUp measures the items'
 * combined extent against the panel's clip region and derives the anchor's travel range and the
 * thumb sizes. SliderPos then maps a position from 0 to 1 on each axis onto the anchor and the
 * thumbs. Positions reach SliderPos in three ways: dragging the panel in Update, dragging a thumb
 * through LAFS_Slider_Trigger calling SliderCoorToPos, and the V_slider_pos_sv setter. SliderUp
 * must have run before positions are set, since SliderPos reads the ranges it leaves behind.
 */
using UnityEngine;

public class LAFS_SliderSystem : MonoBehaviour {

	private float Slider_x_size=1f;
	private float Slider_y_size=1f;
	public GameObject Obj_elemnt;
	private int V_up_time=2;
	/// <summary>
	/// Reads 1 while a stasis countdown is running and 0 otherwise; setting a frame count starts
	/// the countdown, which Update decrements. LAFS_Slider_DragObj ignores clicks while this reads
	/// 1.
	/// </summary>
	public int V_stasis_timer_sv{
		get {if(isStasis == true){ return 1;} else{ return 0; } }
		set {V_stasis_timer=value; isStasis=true;}	
	}

	public int V_up_time_sv{
		set {V_up_time=value;}
	}
	public Vector2 Slider_size_sv{
		get {return new Vector2(Slider_x_size,Slider_y_size);}
	}
	public Vector2 V_slider_pos_sv{
		get {return new Vector2(V_slider_x_pos,V_slider_y_pos);}
		// A component of -1 leaves that axis unchanged, so (-1, 0.5) moves only the vertical
		// position; the result is applied at once through SliderPos.
		set {if(value.x != -1){ V_slider_x_pos=value.x;} if(value.y != -1){V_slider_y_pos=value.y;} SliderPos(V_slider_x_pos,V_slider_y_pos);}
	}
	public bool isPressed_sv {
		get {return isPressed;}
	}

	/// <summary>
	/// Clones Obj_elemnt under the anchor and places it after the previous item, then recomputes
	/// the ranges and jumps to horizontal position 1 and vertical position 0.
	/// </summary>
	public GameObject AddElement(bool isHorizontal=false){
			GameObject NewElement;
			NewElement =(GameObject)Instantiate (Obj_elemnt, new Vector3 (0, 0, 0), Quaternion.identity);
			NewElement.transform.parent = Obj_anchor.transform;
			NewElement.transform.localScale = new Vector3 (1, 1, 1); 
			// childCount already includes the new clone, so a count of 1 means it is the first
			// item and it sits at the origin.
			if (Obj_anchor.transform.childCount <= 1) {
				NewElement.transform.localPosition=new Vector3(0,0,0);
			} else if(isHorizontal){
				// The clone is the last child, so childCount-2 is the item added before it; the
				// step is the template sprite's width, or its height going downward for vertical
				// lists.
				NewElement.transform.localPosition=new Vector3(Obj_anchor.transform.GetChild(Obj_anchor.transform.childCount-2).transform.localPosition.x+Obj_elemnt.GetComponent<UISprite>().width,0,0);
			} else{
				NewElement.transform.localPosition=new Vector3(0,Obj_anchor.transform.GetChild(Obj_anchor.transform.childCount-2).transform.localPosition.y-Obj_elemnt.GetComponent<UISprite>().height,0);
			}
			SliderUp (true, 1, 0);
			return NewElement;
	}
	public bool isY_slide;
	private float Vy_min;
	private float Vy_max;

	private float Vy_anch_min;
	private float Vy_anch_max;

	public bool isY_slider_tuch;
	public bool isX_slider_tuch;
	public GameObject Obj_slider_y;
	public GameObject Obj_slider_x;
	public bool isX_slide;
	private float Vx_min;
	private float Vx_max;

	private float Vx_anch_min;
	private float Vx_anch_max;

	private float V_slider_x_pos;
	private float V_slider_y_pos;
	private bool isPressed;

	private float DivPressed_x;
	private float DivPressed_y;

	private float StartPressed;

	private GameObject Obj_anchor;
	public GameObject Obj_camera;

	private bool isStasis;
	private int V_stasis_timer;

	// Use this for initialization
	void Awake () {

				// The anchor child is required, because SliderUp, SliderPos and AddElement all
				// measure or move it.
				Obj_anchor = transform.FindChild ("LAFS_slider_Anchor").gameObject;
		if(Obj_camera==null){
			Obj_camera=GameObject.Find ("Main Camera").gameObject;
		}
		// Child 0 of each scroll bar is the draggable thumb; its trigger is pointed back at this
		// panel, and the horizontal one is told to drive the x axis.
		if(Obj_slider_y !=null){
			Obj_slider_y.transform.GetChild(0).gameObject.GetComponent<LAFS_Slider_Trigger>().Table_sv=gameObject;
		}
		if(Obj_slider_x !=null){
			Obj_slider_x.transform.GetChild(0).gameObject.GetComponent<LAFS_Slider_Trigger>().Table_sv=gameObject;
			Obj_slider_x.transform.GetChild(0).gameObject.GetComponent<LAFS_Slider_Trigger>().isSlider_x_sv=true;
		}

	}
	
	void Start () {


	}

	void Update () {

		// A press starts a panel drag only when it lands inside a box of the panel's width and
		// height centred on the panel; the pointer is stored so later frames can take differences.
		if(Input.GetMouseButtonDown(0) && (GameObject.Find("Main Camera").GetComponent<LAFS_slider_mouse>().isMouseInBox(gameObject, 0, 0, GetComponent<UIPanel>().width, GetComponent<UIPanel>().height) == true) ){
			isPressed=true;

			DivPressed_y=Obj_camera.GetComponent<LAFS_slider_mouse>().Pos.y;

			DivPressed_x=Obj_camera.GetComponent<LAFS_slider_mouse>().Pos.x;
		}

		if(Input.GetMouseButtonUp(0)){
			isPressed=false;
		}

		if(isPressed==true){
			// Each frame feeds only the movement since the previous frame and then stores the
			// current pointer, so no movement is applied twice.
			PositCoorToPos(Obj_camera.GetComponent<LAFS_slider_mouse>().Pos.x-DivPressed_x,Obj_camera.GetComponent<LAFS_slider_mouse>().Pos.y-DivPressed_y);
			DivPressed_y=Obj_camera.GetComponent<LAFS_slider_mouse>().Pos.y;
			DivPressed_x=Obj_camera.GetComponent<LAFS_slider_mouse>().Pos.x;
		}

		// The countdown ends only when it drops below zero, so a value of 2 clears stasis on the
		// third Update.
		if(isStasis == true){
			V_stasis_timer--;
			if(V_stasis_timer<0){
				isStasis=false;
			}
		}

		// V_up_time starts at 2, so SliderUp re-measures the items two frames after start, or
		// after a new count is written through V_up_time_sv, and keeps the current scroll
		// position.
		if(V_up_time>0){
			V_up_time--;
			if(V_up_time==0){
				SliderUp(false,1,0);
			}
		}

	}

	/// <summary>
	/// For each enabled axis, recomputes the items' bounds, the anchor range and the thumb size. It
	/// then repositions either to X_pos and Y_pos or, when isToPos is false, to the stored
	/// positions.
	/// </summary>
	public void SliderUp(bool isToPos=false, float X_pos=1, float Y_pos=0){
		if (isY_slide) {
				if(Obj_anchor.transform.childCount==0){
					Vy_min =0;
					Vy_max =0;
				}
				else{
			// Bounds come from each child's centre plus or minus half its sprite height, so every
			// child needs a UISprite; with no children both bounds are 0.
			Vy_min = Obj_anchor.transform.GetChild (0).transform.localPosition.y - Obj_anchor.transform.GetChild (0).GetComponent<UISprite> ().height / 2f;
			Vy_max = Obj_anchor.transform.GetChild (0).transform.localPosition.y + Obj_anchor.transform.GetChild (0).GetComponent<UISprite> ().height / 2f;
			if (Obj_anchor.transform.childCount > 1) {
				float Ly_min=Vy_min;
				float Ly_max=Vy_max;
				for(int i=1;i<Obj_anchor.transform.childCount; i++){
						Ly_min = Obj_anchor.transform.GetChild (i).transform.localPosition.y - Obj_anchor.transform.GetChild (i).GetComponent<UISprite> ().height / 2f;
					Ly_max = Obj_anchor.transform.GetChild (i).transform.localPosition.y + Obj_anchor.transform.GetChild (i).GetComponent<UISprite> ().height / 2f;
					if(Ly_min<Vy_min){
						Vy_min=Ly_min;
					}
					if(Ly_max>Vy_max){
						Vy_max=Ly_max;
					}
				}
			}
				}
			// With the anchor at Vy_anch_min, the top of the content meets the clip top minus the
			// softness (position 0). At Vy_anch_max the content bottom meets the clip bottom plus
			// the softness (position 1). The difference between them is the content height minus
			// the visible height.
			Vy_anch_min = GetComponent<UIPanel> ().baseClipRegion.y + GetComponent<UIPanel> ().baseClipRegion.w / 2 - Vy_max-GetComponent<UIPanel>().clipSoftness.y ;
			Vy_anch_max = GetComponent<UIPanel> ().baseClipRegion.y - GetComponent<UIPanel> ().baseClipRegion.w / 2 - Vy_min+GetComponent<UIPanel>().clipSoftness.y ;
				// Thumb size is the visible share of the content, floored at 0.1. A clip height of
				// 400 with softness 10 shows 380 units, so 760 units of content give 0.5 and 10000
				// give 0.1 instead of 0.038. Content that fits keeps size 1.
				if((Vy_max-Vy_min) > (GetComponent<UIPanel> ().baseClipRegion.w-2*GetComponent<UIPanel>().clipSoftness.y)){
							Slider_y_size=(GetComponent<UIPanel> ().baseClipRegion.w-2*GetComponent<UIPanel>().clipSoftness.y)/(Vy_max-Vy_min);
					if(Slider_y_size<0.1f){
						Slider_y_size=0.1f;
					}
				}
				else{
					Slider_y_size=1;
				}
		}


		// Mirrors the vertical pass using widths and the clip region's x and z, so position 0
		// shows the right end of the content and position 1 the left end.
		if (isX_slide) {
				if(Obj_anchor.transform.childCount==0){
					Vx_min =0;
					Vx_max =0;
				}
				else{
			Vx_min = Obj_anchor.transform.GetChild (0).transform.localPosition.x - Obj_anchor.transform.GetChild (0).GetComponent<UISprite> ().width / 2f;
			Vx_max = Obj_anchor.transform.GetChild (0).transform.localPosition.x + Obj_anchor.transform.GetChild (0).GetComponent<UISprite> ().width / 2f;
			if (Obj_anchor.transform.childCount > 1) {
				float Lx_min=Vx_min;
				float Lx_max=Vx_max;
				for(int i=1;i<Obj_anchor.transform.childCount; i++){
						Lx_min = Obj_anchor.transform.GetChild (i).transform.localPosition.x - Obj_anchor.transform.GetChild (i).GetComponent<UISprite> ().width / 2f;
					Lx_max = Obj_anchor.transform.GetChild (i).transform.localPosition.x + Obj_anchor.transform.GetChild (i).GetComponent<UISprite> ().width / 2f;
					if(Lx_min<Vx_min){
						Vx_min=Lx_min;
					}
					if(Lx_max>Vx_max){
						Vx_max=Lx_max;
					}
				}
			}
				}
			Vx_anch_min = GetComponent<UIPanel> ().baseClipRegion.x + GetComponent<UIPanel> ().baseClipRegion.z / 2 - Vx_max-GetComponent<UIPanel>().clipSoftness.x ;
			Vx_anch_max = GetComponent<UIPanel> ().baseClipRegion.x - GetComponent<UIPanel> ().baseClipRegion.z / 2 - Vx_min+GetComponent<UIPanel>().clipSoftness.x ;
				
				if((Vx_max-Vx_min) > (GetComponent<UIPanel> ().baseClipRegion.z-2*GetComponent<UIPanel>().clipSoftness.x)){
					Slider_x_size=(GetComponent<UIPanel> ().baseClipRegion.z-2*GetComponent<UIPanel>().clipSoftness.x)/(Vx_max-Vx_min);
					if(Slider_x_size<0.1f){
						Slider_x_size=0.1f;
					}
				}
				else{
					Slider_x_size=1;
				}
		}
		if (isToPos) {
			SliderPos (X_pos, Y_pos);
		} else {
			SliderPos(V_slider_x_pos, V_slider_y_pos);
		}

	}

	/// <summary>
	/// Stores both positions and applies them: each thumb is resized from its size ratio before it
	/// is placed, and the anchor moves last.
	/// </summary>
	void SliderPos (float X_pos, float Y_pos) {
		float Vol;

		V_slider_y_pos = Y_pos;
		if (Obj_slider_y != null) {
			Obj_slider_y.transform.GetChild(0).GetComponent<UISprite>().height = (int)(Slider_y_size*Obj_slider_y.GetComponent<UISprite>().height);
			Vol=(Obj_slider_y.GetComponent<UISprite>().height-Obj_slider_y.transform.GetChild(0).GetComponent<UISprite>().height)/2f;
			// Vol is half the free track length, so position 0 puts the thumb at +Vol, position 1
			// at -Vol and 0.5 at the centre; a 200 track with an 80 thumb gives Vol 60.
			Obj_slider_y.transform.GetChild (0).localPosition = new Vector3 (0, Vol-2*Vol*Y_pos, 0);
		}

		V_slider_x_pos = X_pos;
		if (Obj_slider_x != null) {
			Obj_slider_x.transform.GetChild(0).GetComponent<UISprite>().width = (int)(Slider_x_size*Obj_slider_x.GetComponent<UISprite>().width);
			Vol=(Obj_slider_x.GetComponent<UISprite>().width-Obj_slider_x.transform.GetChild(0).GetComponent<UISprite>().width)/2f;
			Obj_slider_x.transform.GetChild (0).localPosition = new Vector3 (Vol-2*Vol*X_pos, 0, 0);
		}


			// Linear interpolation between the ranges from SliderUp; an axis whose slide flag is
			// off keeps whatever range it had, which starts at zero.
			Obj_anchor.transform.localPosition= new Vector3( Vx_anch_min+(Vx_anch_max-Vx_anch_min)*X_pos,Vy_anch_min+(Vy_anch_max-Vy_anch_min)*Y_pos, 0);

	}
	
	/// <summary>
	/// Inverse of the thumb placement in SliderPos: turns a thumb coordinate into a position
	/// clamped to 0..1. With Vol 60, a coordinate of 60 gives 1-120/120 = 0, and -60 gives 1.
	/// </summary>
	public void SliderCoorToPos(float V_x,float V_y){
		
		if (isX_slide && Obj_slider_x != null) {
			Obj_slider_x.transform.GetChild (0).GetComponent<UISprite> ().width = (int)(Slider_x_size * Obj_slider_x.GetComponent<UISprite> ().width);
			float Vol = (Obj_slider_x.GetComponent<UISprite> ().width - Obj_slider_x.transform.GetChild (0).GetComponent<UISprite> ().width) / 2f;


				V_slider_x_pos = 1-(V_x + Vol) / (2 * Vol);
				if (V_slider_x_pos > 1) {
					V_slider_x_pos = 1;
				} else if (V_slider_x_pos < 0) {
					V_slider_x_pos = 0;
				}
			
			
		}
		if (isY_slide && Obj_slider_y != null) {


			Obj_slider_y.transform.GetChild (0).GetComponent<UISprite> ().height = (int)(Slider_y_size * Obj_slider_y.GetComponent<UISprite> ().height);
			float Vol = (Obj_slider_y.GetComponent<UISprite> ().height - Obj_slider_y.transform.GetChild (0).GetComponent<UISprite> ().height) / 2f;
				
			V_slider_y_pos = 1-(V_y + Vol) / (2 * Vol);
				if (V_slider_y_pos > 1) {
					V_slider_y_pos = 1;
				} else if (V_slider_y_pos < 0) {
					V_slider_y_pos = 0;
				}
			
			
		}
		SliderPos(V_slider_x_pos,V_slider_y_pos);
	}
	
	/// <summary>
	/// Turns pointer movement into a position change on the axes whose touch flags are set; moving
	/// by one full anchor range changes the position by 1.
	/// </summary>
	void PositCoorToPos(float V_x,float V_y){
		
		if (isX_slider_tuch==true) {


				// When the content is 400 units wider than the visible area, a 100-unit drag adds
				// 0.25 before clamping.
				V_slider_x_pos +=(V_x) / (Vx_anch_max - Vx_anch_min);
				if (V_slider_x_pos > 1) {
					V_slider_x_pos = 1;
				} else if (V_slider_x_pos < 0) {
					V_slider_x_pos = 0;
				}

		}
		if (isY_slider_tuch==true) {

				V_slider_y_pos +=(V_y) / (Vy_anch_max - Vy_anch_min);
				if (V_slider_y_pos > 1) {
					V_slider_y_pos = 1;
				} else if (V_slider_y_pos < 0) {
					V_slider_y_pos = 0;
				}
		}
		SliderPos(V_slider_x_pos,V_slider_y_pos);
	}
}
