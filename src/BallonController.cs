/*
 * Steers a two-part balloon rig: a top rigidbody is pulled toward touch or pointer points, the
 * bottom is turned to face it, and line renderers are drawn between matching rope anchors. Update
 * checks whether the pointer is over the pause or back button, then, outside tutorial mode, tracks
 * one spawned effect object per touch and feeds its position to manForce2. All three force methods
 * share mouseCharge, which ramps from 0 to 1 while they keep being called, so a held touch pulls
 * harder over time. Start must run before the force methods, since it resolves gameController,
 * UICam, impact and drag. The remaining public methods switch ropes, scale and constant force for
 * death, revival and reset.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;

public class BallonController : MonoBehaviour {
	public Constants.ShipType shipType;
	public Rigidbody balloon_top;
	public GameObject lampLight;
	public GameObject lamp;
	public GameObject lightCurtain;
	public Transform balloon_bottom_rb;
	public Transform balloon_bottom;
	public Transform[] top_ropes;
	public Transform[] bottom_ropes;
	public LineRenderer[] line_renderers;
	/// <summary>
	/// Each force-method call adds the frame time and clamps to 0..1, so continuous input reaches
	/// full strength after about one second of frames; cleanManForce takes one frame's worth back
	/// off.
	/// </summary>
	private float mouseCharge = 0;
	public GameObject screenCurtain;
	public GameObject ballonLamp;
	public GameController gameController;
	public GameObject BallonTop;
	public GameObject BallonBottom;
	private tk2dSprite BallonTopSprite;
	public tk2dSpriteAnimator animationtk2d;
	private Vector3 targetSize;
	private Vector3 objectTargetCF;
	private GUIText debug;
	public bool fingerStampStatus = false;
	private GameObject fingerGizmo;
	public float drag;
	public float impact;
	public bool theme2mode = false;
	public float curtainSize = 1.0f;
	public float fingerInpact = 2.0f;
	/// <summary>
	/// Captured in Start; BallonToNormal restores it and BallonToBig scales from it.
	/// </summary>
	Vector3 ballonStartupScale = new Vector3();
	/// <summary>
	/// Rewritten every Update by the raycast; while false, manForce2 applies no force.
	/// </summary>
	private bool fingerEffectStatus = true;
	private GameObject ballonTopPoint;
	private GameObject ballonBottomPoint;
	private GameObject aracollider;
	public GameObject gxmo;
	public GameObject fingersContainer;
	/// <summary>
	/// Live touch effects keyed by fingerId: added on Began, moved on Moved or Stationary,
	/// destroyed on Ended or Canceled, or all at once by clearFingers.
	/// </summary>
	private Dictionary<int, GameObject> fingers = new Dictionary<int, GameObject>();
	private Dictionary<int, GameObject> fingerStamps = new Dictionary<int, GameObject>();
	public Camera UICam;
	public bool isSticking = false;
	public float stickStartTime;
	public float stickBreakTime=4.0f;
	public bool ropeStatus= true;
	public MeshToJelly stickerObject;
	private List<Vector3> forcePoses = new List<Vector3>();
	private string fin = "";
	public GameObject left_rope;
	public GameObject right_rope;

	public void activeLight(){
	}
	public void increaseLightCurtain(){
	}
	public void decreaseLightCurtain(){
	}
	void Start () {


		ballonTopPoint = BallonTop.transform.gameObject;
		ballonBottomPoint = BallonBottom;
	// Any inspector value is replaced with a fresh empty object at the origin.
	fingersContainer = new GameObject();
		fingersContainer.transform.localPosition = new Vector3(0,0,0);
		ballonStartupScale = BallonTop.transform.localScale;
		if(Application.loadedLevelName.StartsWith("theme02")){
			theme2mode = true;
			float y1 = 4.5f;
			float y2 = 2.5f;
			// The level number is whatever follows "theme02_level" in the scene name; float.Parse
			// throws if that remainder is not numeric.
			float x = float.Parse(Application.loadedLevelName.Replace("theme02_level",string.Empty));
			// Linear from 4.5 at level 0 down to 2.5 at level 25, e.g. level 10 gives 4.5 - 0.08 *
			// 10 = 3.7.
			float curtainScale = y1 - ((y1-y2)/25) * x;

			if(x<10){
				// Levels below 10 get a larger curtain, e.g. level 5: 4.1 / 0.85 ≈ 4.82.
				curtainScale  = curtainScale / 0.85f;
			}
			screenCurtain.SetActiveRecursively(true);
			ballonLamp.SetActiveRecursively(true);
			if(curtainScale < y2 && curtainScale > y1){
				curtainScale = y1;
			}
			screenCurtain.transform.localScale = new Vector3(curtainScale,curtainScale,curtainScale);
		}
		if(fingerStampStatus){
			fingerGizmo = GameObject.Find("GasLeak");
		}
		gameController = GameObject.Find ("GameController").GetComponent<GameController>();
		// Keeps rope anchor points from colliding with the balloon top.
		Physics.IgnoreLayerCollision(LayerMask.NameToLayer("ballonTop"),LayerMask.NameToLayer("rope_points"),true);
		
		// Per-ship multipliers used by every force method: impact scales the pull, drag is written
		// to the bottom body on each push.
		impact = Constants.getShipImpact(shipType);
		drag = Constants.getShipDrag(shipType);
		UICam = GameObject.Find("Camera").transform.GetComponent<Camera>();
	}
	/// <summary>
	/// fingerGizmo is only looked up in Start when fingerStampStatus is true, so this needs that
	/// flag set.
	/// </summary>
	public void cleanManForce(){
		fingerGizmo.transform.GetComponent<FingerStampController>().disableGizmo();
		fingerGizmo.SetActiveRecursively(false);
		mouseCharge -= Time.deltaTime;
		mouseCharge = Mathf.Clamp(mouseCharge, 0, 1);
	}
	/// <summary>
	/// Force is fingerInpact * impact * mouseCharge * deltaTime along the flattened direction, e.g.
	/// 2 * 100 * 0.5 * 0.02 = 2; applied only while the game runs and the pointer is off the pause
	/// and back buttons.
	/// </summary>
	public void manForce2(Vector3 windPosition){
		if(gameController.gameStatus && fingerEffectStatus){
					mouseCharge += Time.deltaTime;
					mouseCharge = Mathf.Clamp(mouseCharge, 0, 1);
					// Matching z keeps the pull inside the balloon's plane.
					windPosition.z = balloon_top.position.z;
					Vector3 direction = Vector3.Normalize(windPosition - balloon_top.position);
					float strength = fingerInpact * impact * mouseCharge;
					balloon_top.AddForce(direction * strength * Time.deltaTime);
					balloon_bottom_rb.rigidbody.drag = drag; 
				}
	}
	/// <summary>
	/// Ungated variant with strength divided by 2.7; it also parks the finger gizmo at z -2 aimed
	/// at the balloon.
	/// </summary>
	public void manForceTutorial(Vector3 windPosition){
		mouseCharge += Time.deltaTime;
		mouseCharge = Mathf.Clamp(mouseCharge, 0, 1);
		windPosition.z = balloon_top.position.z;
		Vector3 direction = Vector3.Normalize(windPosition - balloon_top.position);
		
		float strength = fingerInpact * impact * mouseCharge / 2.7f;
		balloon_top.AddForce(direction * strength * Time.deltaTime);
		balloon_bottom_rb.rigidbody.drag = drag;
		
		if(fingerStampStatus){
			Vector3 setPos = windPosition;
			setPos.z = -2;
			fingerGizmo.transform.position = setPos;
			// atan2(dx, dy) * -180 / π turns the gizmo's up axis toward the balloon top: balloon
			// straight above gives 0°, balloon directly to the right gives -90°.
			fingerGizmo.transform.eulerAngles = new Vector3(0, 0.0f, (Mathf.Atan2(balloon_top.transform.position.x - fingerGizmo.transform.position.x, balloon_top.transform.position.y - fingerGizmo.transform.position.y) * -180) / Mathf.PI);
		}
	}
	/// <summary>
	/// Same as manForceTutorial but divides strength by 2.8 and puts the gizmo at the balloon's own
	/// z.
	/// </summary>
	public void manForce(Vector3 windPosition){
		print("manForcing");
		mouseCharge += Time.deltaTime;
		mouseCharge = Mathf.Clamp(mouseCharge, 0, 1);
		windPosition.z = balloon_top.position.z;
		Vector3 direction = Vector3.Normalize(windPosition - balloon_top.position);
		
		float strength = fingerInpact * impact * mouseCharge / 2.8f;
		balloon_top.AddForce(direction * strength * Time.deltaTime);
		balloon_bottom_rb.rigidbody.drag = drag;
		
		if(fingerStampStatus){
			Vector3 setPos = windPosition;
			setPos.z = balloon_top.position.z;
			fingerGizmo.transform.position = setPos;
			fingerGizmo.transform.eulerAngles = new Vector3(0, 0.0f, (Mathf.Atan2(balloon_top.transform.position.x - fingerGizmo.transform.position.x, balloon_top.transform.position.y - fingerGizmo.transform.position.y) * -180) / Mathf.PI);
		}
	}
	// Update is called once per frame
	void Update () {
		
		RaycastHit hit;
		// Each frame, a ray from the UI camera through the pointer finds out whether the pause or
		// back button lies under the pointer.
		Ray ray = UICam.ScreenPointToRay(Input.mousePosition);

		if (Physics.Raycast(ray, out hit)) {
			if(hit.transform.name.Equals("Button_Pause") || hit.transform.name.Equals("Button_Back")){
				fingerEffectStatus = false;
			}
			else {
				fingerEffectStatus = true;
			}
		
		}
		else {
			fingerEffectStatus = true;
		}
		// MOBILE NEW FINGER EFFECT MANAGER
		if(!gameController.tutorialMode){
		if(Input.touchCount > 0 && gameController.gameStatus){
			
			for(int i =0;i < Input.touchCount;i++){
				#region dokunma
				Touch _t = Input.GetTouch(i);
				// A new effect is spawned only for a touch that begins while fewer than four
				// touches are down; z 8 is the distance in front of the main camera used for the
				// conversion.
				if(_t.phase == TouchPhase.Began && Input.touchCount < 4){
					
					Vector3 fingerPosition = _t.position;
					fingerPosition.z = 8f;
					Vector3 fingerV3 = Camera.main.ScreenToWorldPoint(fingerPosition);
					GameObject gasLeak = Instantiate(Resources.Load("GasLeak"), new Vector3(fingerV3.x,fingerV3.y, -2), Quaternion.identity) as GameObject;
					// Only the first object per fingerId is stored.
					if(!fingers.ContainsKey(_t.fingerId)){
						fingers.Add(_t.fingerId,gasLeak);
					}
					gameController.soundManager.soundFingerEffectActive();
				}
				#endregion
				#region dokunu
			if(_t.phase == TouchPhase.Moved || _t.phase == TouchPhase.Stationary){
					Debug.Break();
					if(fingers.ContainsKey(_t.fingerId)){
						Vector3 fingerPos2 = _t.position;
						Vector3 fingerV32 = Camera.main.ScreenToWorldPoint(fingerPos2);
						fingerV32.z=-5;
						fingers[_t.fingerId].transform.position = new Vector3(fingerV32.x,fingerV32.y,-2);
						fingers[_t.fingerId].transform.eulerAngles = new Vector3(0, 0.0f, (Mathf.Atan2(balloon_top.transform.position.x - fingers[_t.fingerId].transform.position.x, balloon_top.transform.position.y - fingers[_t.fingerId].transform.position.y) * -180) / Mathf.PI);
						// The effect was just placed at the same x and y, so the lerp changes only
						// z, which manForce2 overwrites; the pull therefore aims at the touch
						// point.
						manForce2(Vector3.Lerp(fingers[_t.fingerId].transform.position,new Vector3(fingerV32.x,fingerV32.y,0),25*Time.deltaTime));
					}
				}
				#endregion
				#region dokunu birak
			if(_t.phase == TouchPhase.Ended || _t.phase == TouchPhase.Canceled){
					if(fingers.ContainsKey(_t.fingerId)){
					Destroy(fingers[_t.fingerId].transform.gameObject);
					fingers.Remove(_t.fingerId);
					}
				}
				
				// Checked for each touch, so the effect sound stops as soon as no tracked finger
				// remains.
				if(fingers.Count == 0){
					gameController.soundManager.soundFingerEffectDeActive();
				}
				
				#endregion
			}
		}
		}
		
		// Unsigned angle (0..180) between the -x axis and the bottom-to-top vector; top straight
		// above gives 90 and z 0, top up and to the left at 45° gives z 45, top up and to the
		// right gives z -45.
		float bottomAngle = Vector2.Angle(new Vector2(-1,0), new Vector2(balloon_top.transform.position.x - balloon_bottom.position.x,balloon_top.transform.position.y - balloon_bottom.position.y));
		balloon_bottom.localEulerAngles = new Vector3(0,0,-bottomAngle+90);
		
		// Needs top_ropes and bottom_ropes to hold at least as many entries as line_renderers;
		// each line is pushed one unit back in z.
		for(int i = 0; i < line_renderers.Length; i++) {
			Vector3 posa = top_ropes[i].position;
			Vector3 posb = bottom_ropes[i].position;
			posa.z += 1;
			posb.z += 1;
			line_renderers[i].SetPosition(0, posa);
			line_renderers[i].SetPosition(1, posb);
		}
	}
	
	/// <summary>
	/// Undoes BallonDie: reactivates the ropes and rope sprites, then shows the eye and the top
	/// renderer again.
	/// </summary>
	public void BallonRouse(){
		for(int i = 0; i < bottom_ropes.Length; i++) {
			bottom_ropes[i].gameObject.SetActiveRecursively(true);
		}		
		for(int i = 0; i < top_ropes.Length; i++) {
			top_ropes[i].gameObject.SetActiveRecursively(true);
		}
		// Gives back the normal force in place of the downward one that BallonDie set.
		balloon_top.constantForce.force = Constants.ballonDefaultCF;
		left_rope.transform.gameObject.SetActiveRecursively(true);
		right_rope.transform.gameObject.SetActiveRecursively(true);
		
		BallonTop.GetComponent<BallonTopController>().eye.transform.gameObject.SetActiveRecursively(true);
		BallonTop.transform.renderer.enabled = true;
		
	}

	/// <summary>
	/// Stops the effect sound even when no fingers are tracked.
	/// </summary>
	public void clearFingers(){
		gameController.soundManager.soundFingerEffectDeActive();
		if(fingers.Keys.Count > 0){
			foreach(KeyValuePair<int,GameObject> entry in fingers){
				Destroy(entry.Value.transform.gameObject);
			}
			fingers.Clear();
		}
	}
	
	public void BallonToBig(){
		float cu = 1.25f;
		// Scaled from the startup size, not the current one, so repeated calls don't compound: a
		// startup scale of (1,1,1) becomes (1.25,1.25,1.25).
		BallonTop.transform.localScale = new Vector3(ballonStartupScale.x * cu,ballonStartupScale.y * cu,ballonStartupScale.z * cu);
	}
	public void BallonToNormal(){
		BallonTop.transform.localScale = ballonStartupScale;
	}
	public void ropesEnable(){
		for(int i = 0; i < bottom_ropes.Length; i++) {
			bottom_ropes[i].gameObject.SetActiveRecursively(true);
		}		
		for(int i = 0; i < top_ropes.Length; i++) {
			top_ropes[i].gameObject.SetActiveRecursively(true);
		}
		
	}
	public void ropesDisable(){
		for(int i = 0; i < bottom_ropes.Length; i++) {
			bottom_ropes[i].gameObject.SetActiveRecursively(false);
		}		
		for(int i = 0; i < top_ropes.Length; i++) {
			top_ropes[i].gameObject.SetActiveRecursively(false);
		}
	}
	/// <summary>
	/// Hides every rope and swaps the top's constant force for 20 units downward, so the top falls
	/// until BallonRouse or ResetBallon restores it.
	/// </summary>
	public void BallonDie(){
		for(int i = 0; i < bottom_ropes.Length; i++) {
			bottom_ropes[i].gameObject.SetActiveRecursively(false);
		}		
		for(int i = 0; i < top_ropes.Length; i++) {
			top_ropes[i].gameObject.SetActiveRecursively(false);
		}
		balloon_top.constantForce.force = new Vector3(0,-20f,0);
		left_rope.transform.gameObject.SetActiveRecursively(false);
		right_rope.transform.gameObject.SetActiveRecursively(false);
	}
	
	/// <summary>
	/// Stretches the left and right rope sprites between rope pairs 0 and 2: each sprite goes to
	/// the pair's midpoint, its y scale becomes the pair's distance, and it is rotated with the
	/// same atan2 formula as the gizmo. This needs at least three entries in each rope array.
	/// </summary>
	void dFixedUpdate()
	{
		// Ayakları BallonBottom'a uyarla.
		Vector3 middlePos = (top_ropes[0].transform.position - bottom_ropes[0].transform.position) * 0.5f + bottom_ropes[0].transform.position;
		// uzaklık
		float yvalue = Vector3.Distance(top_ropes[0].transform.position, bottom_ropes[0].transform.position);
		// rota
		float angle = (Mathf.Atan2(top_ropes[0].transform.position.x - bottom_ropes[0].transform.position.x, top_ropes[0].transform.position.y - bottom_ropes[0].transform.position.y) * -180) / Mathf.PI;
		
		left_rope.transform.eulerAngles = new Vector3(0, 0.0f, angle);
		left_rope.transform.position = middlePos;
		left_rope.transform.localScale = new Vector3(left_rope.transform.localScale.x, yvalue, left_rope.transform.localScale.z);
		
		// Ayakları BallonBottom'a uyarla.
		middlePos = (top_ropes[2].transform.position - bottom_ropes[2].transform.position) * 0.5f + bottom_ropes[2].transform.position;
		// uzaklık
		yvalue = Vector3.Distance(top_ropes[2].transform.position, bottom_ropes[2].transform.position);
		// rota
		angle = (Mathf.Atan2(top_ropes[2].transform.position.x - bottom_ropes[2].transform.position.x, top_ropes[2].transform.position.y - bottom_ropes[2].transform.position.y) * -180) / Mathf.PI;
		
		right_rope.transform.eulerAngles = new Vector3(0, 0.0f, angle);
		right_rope.transform.position = middlePos;
		right_rope.transform.localScale = new Vector3(right_rope.transform.localScale.x, yvalue, right_rope.transform.localScale.z);
	}
	
	/// <summary>
	/// The message must hold a float under "strength" and a Vector3 under "vector"; unboxing any
	/// other type throws InvalidCastException.
	/// </summary>
	public void forceChange(Dictionary<string,object> message){
		float strength = ((float)message["strength"]);
		Vector3 target = ((Vector3) message["vector"]);
		BallonTop.rigidbody.AddForce(Vector3.Normalize(target - BallonTop.transform.position) * strength * Time.deltaTime);
		
	}
	public void playFaceAnimation(string a){
		BallonTop.GetComponent<BallonTopController>().playFaceAnimation(a);
		
	}
	public void setMimic(string ani){
		BallonTop.GetComponent<BallonTopController>().setMimic(ani);
	}
	public void mimicDeactive(){
		BallonTop.GetComponent<BallonTopController>().mimicDeactive();
	}
	/// <summary>
	/// Freezes both bodies, then places the top and bottom at fixed offsets from the new root
	/// position.
	/// </summary>
	public void setPosition(Vector3 vec){
		BallonTop.transform.rigidbody.isKinematic = true;
		BallonBottom.transform.rigidbody.isKinematic = true;
		transform.position = vec;
		BallonTop.transform.position = new Vector3(transform.position.x + 0.1376964f,transform.position.y,transform.position.z -1);
		BallonBottom.transform.position = new Vector3(transform.position.x + 0.0978168f,transform.position.y - 2.112232f,transform.position.z - 1f);
	// activeBallons is called by name after 1.9 s, so renaming it breaks the thaw.
	Invoke("activeBallons",1.9f);
	}
	void activeBallons(){
		BallonTop.transform.rigidbody.isKinematic = false;
		BallonBottom.transform.rigidbody.isKinematic = false;
		
	}
	/// <summary>
	/// Besides the face and the force, this resumes time and game status, so it also ends a pause
	/// or a death.
	/// </summary>
	public void ResetBallon(){
		Time.timeScale = 1;
		gameController.gameStatus = true;
		BallonTop.GetComponent<BallonTopController>().faceAnimation.Play("idle");
		BallonTop.transform.localScale = Constants.ballonDefaultSize;
		BallonTop.rigidbody.constantForce.force = Constants.ballonDefaultCF;
		if(theme2mode){
			ballonLamp.SetActiveRecursively(true);
		}
	}
	/// <summary>
	/// Also runs in the editor, refreshing gameController whenever a GameController object exists.
	/// </summary>
	void OnDrawGizmos() {
		if(GameObject.Find("GameController") != null){
			gameController = GameObject.Find ("GameController").GetComponent<GameController>();
		}
	}
}
