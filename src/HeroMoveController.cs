/*
 * Moves the hero's Rigidbody from an on-screen joystick plus keyboard axes, and drives scene
 * containers found by name: posCont follows the body, rotateContY and rotateContX carry yaw and
 * pitch, and sitUpCont carries sit/stand height. Each FixedUpdate first advances any sit/stand
 * transition. Then, by the current location's control mode, it either applies input velocity or
 * pins the hero's x/z to the ballista position. deadHero and spawnAgain reposition the hero and
 * reset rotations. sitAndUp starts a height change that upDownCamera finishes over several physics
 * steps, while fastUpState snaps to standing.
 */
using UnityEngine;

public class HeroMoveController : MonoBehaviour {
    
	/// <summary>
	/// Input speed multiplier used after standing up and on respawn; sppeedDownState applies while
	/// sitting.
	/// </summary>
	public float sppeedUpState = 3.0f;
	public float sppeedDownState = 2.5f;

    
	/// <summary>
	/// Pitch limits in Euler degrees for rotateCamera. Angles above 180 are raised to at least
	/// limitUp and angles below 180 are lowered to at most limitDown, so the allowed range wraps
	/// through 0 (300..360 and 0..60 with the defaults).
	/// </summary>
	[SerializeField]
	public float limitUp = 300f;
	public float limitDown = 60f;

	/// <summary>
	/// Stays 0 until sitAndUp or spawnAgain sets it, so input moves nothing before then.
	/// </summary>
	private float speed;

	private GameObject rotateContYGO;
	private GameObject rotateContXGO;

	private GameObject posContGO;
	private GameObject sitUpContGO;


	private Rigidbody heroFpsCapsuleGORigidbody;

	private FixedJoystick moveJoystickScript;

	public GameObject currLocationGO;


	private GameObject mainCameraGO;

	/// <summary>
	/// 0 = idle, 1 = lowering toward bottomPosY, 2 = raising toward topPosY; upDownCamera reads it
	/// every physics step.
	/// </summary>
	private int UpDownDirection;
	public float topPosY = 1.3f;
	public float bottomPosY = 0.7f;
	/// <summary>
	/// With the defaults, lowering from 1.3 goes 1.2, 1.1, 1.0, 0.9, 0.8; at 0.8 it is within 0.15
	/// of 0.7 and snaps there, so the move takes five steps.
	/// </summary>
	private float sitUpStep = 0.1f;

	public CapsuleCollider bottomCollider;
	public Collider topCollider;


	public float topColCenY = 0.4f;
	public float bottomColCenY = -0.05f;

	/// <summary>
	/// The collider deltas need not add up to the full change: five steps move height by 0.75 of
	/// the 0.9 range, and the final snap sets the exact end values.
	/// </summary>
	private float stepColCenY = 0.075f;
    
	public float topColHeight = 1.8f;
	public float bottomColHeight = 0.9f;
	private float stepColHeight = 0.15f;

	/// <summary>
	/// Set by setLestnicaState; switches gravity off and maps forward input to vertical speed in
	/// moveHeroRB.
	/// </summary>
	private bool isLestnicaMove;

	/// <summary>
	/// All lookups are by GameObject.Find name; if an object is absent the field is null and later
	/// calls throw.
	/// </summary>
	void Awake () {
        
		rotateContYGO = GameObject.Find ("rotateContY");
		rotateContXGO = GameObject.Find ("rotateContX");
		posContGO = GameObject.Find ("posCont");
		sitUpContGO = GameObject.Find ("sitUpCont");

		heroFpsCapsuleGORigidbody = this.gameObject.GetComponent<Rigidbody> ();


		moveJoystickScript = GameObject.Find ("moveJoystick").GetComponent<FixedJoystick> ();


		mainCameraGO = GameObject.Find ("MainCameraHero");
        
	}
    

	void Start () {	   
        
	}
    

	/// <summary>
	/// Returns the hero to the current location's heroSpawnPositionGO and zeroes all view
	/// rotations. Unlike spawnAgain, it leaves the joystick and speed untouched.
	/// </summary>
	public void deadHero(){
        
		this.transform.position = currLocationGO.GetComponent<LocationScriptBasic> ().heroSpawnPositionGO.position;

		posContGO.transform.position = this.transform.position;
		rotateContYGO.transform.rotation = Quaternion.Euler (0 , 0, 0);
		rotateContXGO.transform.rotation = Quaternion.Euler (0 ,0, 0);
        
		mainCameraGO.transform.rotation = Quaternion.Euler (0 ,0,0);
        
	}
    
	/// <summary>
	/// Same reset as deadHero but to the given position, and it also resets the joystick and
	/// restores standing speed.
	/// </summary>
	public void spawnAgain(Vector3 spawnPosition){
        
		this.transform.position = spawnPosition;

		posContGO.transform.position = this.transform.position;
		rotateContYGO.transform.rotation = Quaternion.Euler (0 , 0, 0);
		rotateContXGO.transform.rotation = Quaternion.Euler (0 ,0, 0);

		moveJoystickScript.reset ();

		speed = sppeedUpState;

		mainCameraGO.transform.rotation = Quaternion.Euler (0 ,0,0);
	}

	public void FixedUpdate () {	   
        
        
		// Runs in every control mode, so a sit/stand transition keeps progressing in ballista
		// mode.
		upDownCamera ();
		if (currLocationGO.GetComponent<LocationScriptBasic>().currControlMode == (int)LocationScriptBasic.ControlTypeLoc.hero) {// если нормальное управление
			moveHeroRB();
		} else if (currLocationGO.GetComponent<LocationScriptBasic>().currControlMode == (int)LocationScriptBasic.ControlTypeLoc.balista) {//если баллиста
            
			// Only x and z follow heroPosContBalistaGO; y keeps the hero's own height.
			Vector3 newHeroPosition = currLocationGO.GetComponent<LocationScriptBasic>().heroPosContBalistaGO.position;
            
			this.transform.position = new Vector3(newHeroPosition.x, this.transform.position.y, newHeroPosition.z);
            
			posContGO.transform.position = this.transform.position;
		}
        
	}
    
    
    
	/// <summary>
	/// Adds newCoord.x to the current pitch and newCoord.y to the current yaw, clamps the pitch,
	/// then eases both containers toward the target by Time.deltaTime*20. Example: pitch 50 plus
	/// input 20 gives 70, which is below 180 and above limitDown 60, so it becomes 60.
	/// </summary>
	public void rotateCamera(Vector2 newCoord){
		Vector2 normalXY = new Vector2(rotateContXGO.transform.rotation.eulerAngles.x + newCoord.x, rotateContYGO.transform.rotation.eulerAngles.y + newCoord.y);

		if(normalXY.x > 180 && normalXY.x < limitUp){
			normalXY.x = limitUp;
		}
		if(normalXY.x < 180 && normalXY.x > limitDown){
			normalXY.x  = limitDown;
		}

		rotateContYGO.transform.rotation = Quaternion.Lerp(rotateContYGO.transform.rotation, Quaternion.Euler(0 , normalXY.y, 0 ), Time.deltaTime*20);
		// Uses the yaw container's current yaw so the pitch applies around the already-turned
		// heading.
		rotateContXGO.transform.rotation = Quaternion.Lerp(rotateContXGO.transform.rotation, Quaternion.Euler(normalXY.x, rotateContYGO.transform.rotation.eulerAngles.y,0),Time.deltaTime *20);
	}
    
    
	/// <summary>
	/// Ignores newCoord and copies the ballista's angles from the location: yaw is
	/// balistaRotationY.y minus 90, and pitch is balistaRotationZ.z.
	/// </summary>
	public void rotateCameraBalistaMode(Vector2 newCoord){
        
		rotateContYGO.transform.rotation = Quaternion.Euler(0 , currLocationGO.GetComponent<LocationScriptBasic>().balistaRotationY.y - 90, 0 );
		rotateContXGO.transform.rotation = Quaternion.Euler(currLocationGO.GetComponent<LocationScriptBasic>().balistaRotationZ.z, 0,0);
        
	}
    
    
	/// <summary>
	/// Only sets the direction and speed; upDownCamera changes the height step by step.
	/// </summary>
	public void sitAndUp(bool state){
		if (state) {   // up
			UpDownDirection = 2;
			speed = sppeedUpState;
		} else {  //down
			UpDownDirection = 1;
			speed = sppeedDownState;
		}
	}


	public void setLestnicaState(bool state){
		isLestnicaMove = state;
		// Gravity is off on a ladder, so the vertical velocity set in moveHeroRB is not pulled
		// down.
		heroFpsCapsuleGORigidbody.useGravity = !isLestnicaMove;
	}





	private void upDownCamera(){
		if (UpDownDirection == 1) {
			sitUpContGO.transform.localPosition = new Vector3(sitUpContGO.transform.localPosition.x, sitUpContGO.transform.localPosition.y - sitUpStep, sitUpContGO.transform.localPosition.z);

			//change collider

			bottomCollider.height -= stepColHeight;
			bottomCollider.center = new Vector3(bottomCollider.center.x,bottomCollider.center.y - stepColCenY,bottomCollider.center.z);

			// Snaps to exact end values once within 0.15 of the target, which also absorbs float
			// drift from repeated 0.1 steps.
			if(Mathf.Abs(sitUpContGO.transform.localPosition.y - bottomPosY) < 0.15){
				bottomCollider.height = bottomColHeight;
				bottomCollider.center = new Vector3(bottomCollider.center.x, bottomColCenY , bottomCollider.center.z);
				sitUpContGO.transform.localPosition = new Vector3(sitUpContGO.transform.localPosition.x, bottomPosY, sitUpContGO.transform.localPosition.z);
				UpDownDirection = 0;
			}
		}
        
		if (UpDownDirection == 2) {
			sitUpContGO.transform.localPosition = new Vector3(sitUpContGO.transform.localPosition.x, sitUpContGO.transform.localPosition.y + sitUpStep, sitUpContGO.transform.localPosition.z);

			//change collider

			bottomCollider.height += stepColHeight;
			bottomCollider.center = new Vector3(bottomCollider.center.x,bottomCollider.center.y + stepColCenY,bottomCollider.center.z);


			if(Mathf.Abs(sitUpContGO.transform.localPosition.y - topPosY) < 0.15){
                
				bottomCollider.height = topColHeight;
				bottomCollider.center = new Vector3(bottomCollider.center.x, topColCenY , bottomCollider.center.z);
				sitUpContGO.transform.localPosition = new Vector3(sitUpContGO.transform.localPosition.x, topPosY, sitUpContGO.transform.localPosition.z);
				UpDownDirection = 0;
			}
		}
	}
    
	/// <summary>
	/// Jumps straight to the standing height and collider, cancelling any transition in progress;
	/// speed is left unchanged.
	/// </summary>
	public void fastUpState(){

		//change collider

		bottomCollider.height = topColHeight;
		bottomCollider.center = new Vector3(bottomCollider.center.x, topColCenY , bottomCollider.center.z);
		sitUpContGO.transform.localPosition = new Vector3(sitUpContGO.transform.localPosition.x, topPosY, sitUpContGO.transform.localPosition.z);
		UpDownDirection = 0;

	}

	/// <summary>
	/// Keeps posCont on the body and turns the body to the yaw container. It then builds a
	/// local-space velocity from joystick plus keyboard axes scaled by speed.
	/// </summary>
	private void moveHeroRB(){

		posContGO.transform.position = this.transform.position;
		heroFpsCapsuleGORigidbody.rotation = rotateContYGO.transform.rotation;
        
		Vector3 moveDir;
    
        
		if (!isLestnicaMove) {
			// Reads the local velocity first so the component not driven by input carries over.
			moveDir = heroFpsCapsuleGORigidbody.transform.InverseTransformDirection (heroFpsCapsuleGORigidbody.velocity);

			moveDir.x =  moveJoystickScript.Horizontal * speed + Input.GetAxis("Horizontal")* speed;
			// Keeps the current vertical speed, so falling continues while input sets only
			// horizontal motion.
			moveDir.y = heroFpsCapsuleGORigidbody.velocity.y;
			moveDir.z =  moveJoystickScript.Vertical * speed + Input.GetAxis("Vertical")* speed; 
		} else {
			// On a ladder forward input drives vertical speed, and the z part keeps the local z
			// velocity.
			moveDir = heroFpsCapsuleGORigidbody.transform.InverseTransformDirection (heroFpsCapsuleGORigidbody.velocity);
			
			moveDir.x =  moveJoystickScript.Horizontal * speed + Input.GetAxis("Horizontal")* speed;
			moveDir.y =  moveJoystickScript.Vertical * speed + Input.GetAxis("Vertical")* speed;
			moveDir.z = heroFpsCapsuleGORigidbody.transform.InverseTransformDirection (heroFpsCapsuleGORigidbody.velocity).z; 
		}

		// Velocity is written only while grounded; in the air the body keeps its previous velocity
		// and input has no effect.
		if (this.gameObject.GetComponent <HeroScript> ().isGrounded) {
			heroFpsCapsuleGORigidbody.velocity = heroFpsCapsuleGORigidbody.transform.TransformDirection (moveDir);
		}
	}


	/// <summary>
	/// Includes vertical speed, since it is the magnitude of the full world velocity.
	/// </summary>
	public float getVelocitiMagnitude(){
		return heroFpsCapsuleGORigidbody.velocity.magnitude;
	}



    
    
	void OnTriggerEnter(Collider other){
        
	}
    
	void OnTriggerExit(Collider other){
        
    
	}

	void Update () {

	}
}
