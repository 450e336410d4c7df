/*
 * Moves a pedestrian or passenger character and handles its deaths, resets and bus stops. Awake
 * builds a waypoint list from pathGroup's hierarchy, and OnEnable applies Current_Mode through
 * CheckMode, which sets the Walk flag, animations, rigidbody constraints and briefcase. Update
 * steers along the waypoints while Walk is true and walks toward a Take or Drop target when one is
 * set. A Player collision calls Call_Death; the character then stays down until the player is far
 * away and AfterDeathReset restores it. Reaching a drop or pickup trigger hides the character and
 * reports to the Level on the main camera.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// This is for passenger Characters
/// </summary>
public class CharacterWalking : MonoBehaviour
{
		/// <summary>
		/// Selects the setup CheckMode applies: Idle and Reaction freeze in place, the Walk and Run
		/// variants follow the waypoint path, and the two bus modes head for a tagged target in
		/// Update instead.
		/// </summary>
		public enum Character_Mode{
	
		Idle,
		Walk,
		Walk_Briefcase,
		Run,
		Reaction,
		Run_Briefcase,
		Walk_From_Bus,
		Walk_into_Bus,
	}
	/// <summary>
	/// Radius within which a waypoint counts as reached; GetSteer then moves on to the next one.
	/// </summary>
	public float distance;
	/// <summary>
	/// Waypoints from pathGroup's hierarchy; it stays null without a pathGroup, and GetSteer reads
	/// it whenever Walk is true.
	/// </summary>
	private List<Transform> path;
	public Transform pathGroup;
	/// <summary>
	/// Index into path of the waypoint being steered toward; it wraps to 0 past the end.
	/// </summary>
	public int curentObj;
	public float speed = 2f;
	public bool Walk = true;
	private Vector3 MyLastPosition;
	private Vector3 MyStartPosition;
	private Quaternion MyStartRotation;
	/// <summary>
	/// Seconds between AccidentCheck's tests for a character that has not moved.
	/// </summary>
	private float ResetTime = 10f;
	/// <summary>
	/// True while a Player collision can still kill this character; it is cleared on death and by
	/// the bus modes, and set again by AfterDeathReset.
	/// </summary>
	private bool Reset = true;
	/// <summary>
	/// Set by Call_Death; while it is set, Update polls the player distance to decide when to
	/// revive.
	/// </summary>
	private bool death;
	public Character_Mode Current_Mode;
	public GameObject Briefcase;
	public Animation Child_Anim;
	/// <summary>
	/// Local position of the child animation, taken when Walk mode starts and restored by
	/// AfterDeathReset.
	/// </summary>
	private Vector3 ChildPos;
	/// <summary>
	/// Marks that TriggerEnter made the pause, so TriggerExit resumes only that pause.
	/// </summary>
	private bool WalkStop;
	/// <summary>
	/// Target that Update walks toward; reaching the Charac_Point trigger clears it.
	/// </summary>
	public GameObject Take;
	/// <summary>
	/// Drop point that Update walks toward; reaching any 1P, 2P or 3P trigger clears it.
	/// </summary>
	public GameObject Drop;
	public bool Male;
	
	/// <summary>
	/// The path is built here, before OnEnable runs CheckMode, so a walking mode has waypoints by
	/// its first Update.
	/// </summary>
	void Awake (){
		if(pathGroup!=null){
			GetPath();
		}
	}

	void OnEnable ()
	{
	CheckMode (Current_Mode);
	}

	
	public void CheckMode (Character_Mode CM)
	{
		if (CM == Character_Mode.Idle) {
			Walk=false;
			GetComponent<Animation>().CrossFade ("Idle");
			GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
			if (Briefcase) {
				Briefcase.SetActive(false);
			}
		} else if (CM == Character_Mode.Reaction) {
			Walk=false;
			GetComponent<Animation>().CrossFade ("Reaction");
			GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
			if (Briefcase) {
				Briefcase.SetActive(false);
			}
			
		} else if (CM == Character_Mode.Walk) {
			Walk=true;	
			GetComponent<Animation>().CrossFade ("Walk");
			GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
			// Freezing every rotation and X position keeps the character upright and stops
			// sideways drift, while Y stays free for gravity and Z for movement.
			GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ | RigidbodyConstraints.FreezePositionX;
			// The start pose taken here is where ResetMe returns the character.
			MyStartPosition = transform.position;
			MyStartRotation = transform.rotation;
			MyLastPosition = transform.position;
			// AccidentCheck returns the character to the pose captured above if it has not moved
			// for ResetTime seconds.
			StartCoroutine ("AccidentCheck");
			if (Briefcase) {
				Briefcase.SetActive(false);
			}
			if(Child_Anim){
				Child_Anim.CrossFade("Walk");
				ChildPos=Child_Anim.transform.localPosition;
			}
		} else if (CM == Character_Mode.Walk_Briefcase) {
			Walk=true;	
			GetComponent<Animation>().CrossFade ("Briefcase");
			GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;	
			GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ | RigidbodyConstraints.FreezePositionX;
			MyStartPosition = transform.position;
			MyStartRotation = transform.rotation;
			MyLastPosition = transform.position;
			StartCoroutine ("AccidentCheck");
			if (Briefcase) {
				Briefcase.SetActive(true);
				Briefcase.GetComponent<Animation>().Play();
			}
						
		} else if (CM == Character_Mode.Run) {
			Walk=true;	
			// Run modes raise speed to 3 units per second, from the default of 2.
			speed=3f;
			GetComponent<Animation>().CrossFade ("Run");
			GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;	
			GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ | RigidbodyConstraints.FreezePositionX;
			MyStartPosition = transform.position;
			MyStartRotation = transform.rotation;
			MyLastPosition = transform.position;
			StartCoroutine ("AccidentCheck");
			if (Briefcase) {
				Briefcase.SetActive(false);
			}
		} else if (CM == Character_Mode.Run_Briefcase) {
			Walk=true;	
			speed=3f;
			GetComponent<Animation>().CrossFade ("Run");
			GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;	
			GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ | RigidbodyConstraints.FreezePositionX;
			MyStartPosition = transform.position;
			MyStartRotation = transform.rotation;
			MyLastPosition = transform.position;
			StartCoroutine ("AccidentCheck");
			if (Briefcase) {
				Briefcase.SetActive(true);
				Briefcase.GetComponent<Animation>().Play();
			}
		
		}else if (CM == Character_Mode.Walk_From_Bus) {
			// Bus modes switch off path steering and clear Reset, so a collision cannot kill the
			// character; Update moves it toward Drop at 0.5 units per second.
			Walk=false;	Reset=false;
			speed=0.5f;
			GetComponent<Animation>().CrossFade ("Walk");
			GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;	
			// This mode also freezes Y position, which the boarding mode leaves free.
			GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotationZ;
			if (Briefcase) {
				Briefcase.SetActive(true);
				Briefcase.GetComponent<Animation>().Play();
			}
			
			
			
			
			// Integer Random.Range excludes its upper bound, so the value is 0, 1 or 2, choosing
			// one of the three tagged drop points.
			int rand = Random.Range (0, 3);
			
			if (rand == 0) {
			
				Drop = GameObject.FindGameObjectWithTag ("1P");
			
			} else if (rand == 1) {
			
				Drop = GameObject.FindGameObjectWithTag ("2P");
			
			} else if (rand == 2 || rand == 3) {
			
				Drop = GameObject.FindGameObjectWithTag ("3P");
			}
			

			
			
			
			
			
		}else if (CM == Character_Mode.Walk_into_Bus) {
			Walk=false;	Reset=false;
			speed=0.5f;
			GetComponent<Animation>().CrossFade ("Walk");
			GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;	
			GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ | RigidbodyConstraints.FreezePositionX;
			if (Briefcase) {
				Briefcase.SetActive(true);
				Briefcase.GetComponent<Animation>().Play();
			}
	
			// Update walks the character toward this object until OnTriggerEnter meets the
			// Charac_Point trigger.
			Take = GameObject.FindGameObjectWithTag ("Charac_Point");
				
			
		
			
			
			
			
		}



	}




	/// <summary>
	/// GetComponentsInChildren includes pathGroup's own transform, so it becomes path[0]; only this
	/// character's transform is skipped, and the order follows the hierarchy.
	/// </summary>
	void GetPath ()
	{

		Transform[] pathTransforms = pathGroup.GetComponentsInChildren<Transform>();
		path=new List<Transform>();

		foreach (Transform path_Object in pathTransforms)
		{
				if(path_Object!=transform ){
					path.Add(path_Object);
				}
		}
		
	}
	/// <summary>
	/// Advances at most one waypoint per frame, then wraps: with 4 waypoints, reaching index 3
	/// makes curentObj 4, which resets to 0, so the route loops.
	/// </summary>
	void GetSteer ()
	{
		float dist= Vector3.Distance(transform.position, path[curentObj].position);
		if(dist<distance){
			curentObj++;
		}
		if(curentObj>=path.Count){
			curentObj=0;
		}
	}

	void Update (){
			
			if (Walk) {
					GetSteer ();
					// LookAt faces the waypoint and Translate moves along local forward, e.g. at
					// speed 2 a 0.02 s frame moves 0.04 units.
					transform.LookAt (path [curentObj]);
					transform.Translate ((Vector3.forward * Time.deltaTime) * speed);
			}
			
			
			
			
			// A dead character stays down until the Player object is more than 30 units away, then
			// returns to its start pose and walks again.
			if(death){
				GameObject PlayerCar = GameObject.FindGameObjectWithTag("Player");
				float dist= Vector3.Distance(transform.position, PlayerCar.transform.position);
				if(dist>30){
					ResetMe();
					AfterDeathReset();
					death=false;
				}
			}
			
		
		 // Take wins over Drop when both are set; this runs in every mode, whatever Walk is.
		 if (Take) {
				transform.LookAt (Take.transform);
				transform.Translate ((Vector3.forward * Time.deltaTime) * speed);

		}else if(Drop){
				transform.LookAt (Drop.transform);
				transform.Translate ((Vector3.forward * Time.deltaTime) * speed);
		
		}
		
	}
	
	
	/// <summary>
	/// Disables the Trigger child so nearby traffic no longer pauses the body, freezes the
	/// rigidbody and turns off the capsule so no more collisions arrive, and stops AccidentCheck so
	/// the body is not moved back to its start pose.
	/// </summary>
	public void Call_Death (){
		Walk = false;
		death = true;
		Transform Trig = transform.FindChild ("Trigger");
		if (Trig != null) {
			Trig.gameObject.SetActive (false);
		}
		
		GetComponent<Animation>().CrossFade ("Death");
		GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
		GetComponent<CapsuleCollider>().enabled = false;
		
		StopCoroutine ("AccidentCheck");
		if (Briefcase) {
			Briefcase.GetComponent<Animation>().Stop();
		}
		
		if(Child_Anim){
				Child_Anim.CrossFade("Death");
		}
	
	}
	
	
	
	
	
	/// <summary>
	/// Reverses Call_Death and restores walking; Reset becomes true again, so a later Player
	/// collision can kill the character once more.
	/// </summary>
	public void AfterDeathReset (){
		Transform Trig = transform.FindChild ("Trigger");
		if (Trig != null) {
			Trig.gameObject.SetActive (true);
		}
		StartCoroutine ("AccidentCheck");
		Walk = true;
		Reset = true;
		if (Briefcase) {
			Briefcase.GetComponent<Animation>().Play();
			GetComponent<Animation>().CrossFade ("Briefcase");
		}else{
			GetComponent<Animation>().CrossFade ("Walk");
		}
	
		
		if(Child_Anim){
			Child_Anim.CrossFade("Walk");
			Child_Anim.transform.localPosition=ChildPos;
		}
	
		
		GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
		GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ | RigidbodyConstraints.FreezePositionX;
		GetComponent<CapsuleCollider>().enabled = true;

		// The tag is set again from Male.
		if (Male) {
			transform.tag = "Character_Male";
		} else {
			transform.tag = "Character_FeMale";
		}

	}
	
	
	
	
	
	
	/// <summary>
	/// Returns to the pose CheckMode captured and restarts at the first waypoint; Walk is left
	/// unchanged.
	/// </summary>
	public void ResetMe (){
		transform.position = MyStartPosition;
		transform.rotation = MyStartRotation;
		
		curentObj = 0;
		GetComponent<Animation>().CrossFade ("Walk");
		if (Briefcase) {
			Briefcase.GetComponent<Animation>().Play();
		}
		
		if(Child_Anim){
			Child_Anim.CrossFade("Walk");
		}
	
		
		GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
		GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ | RigidbodyConstraints.FreezePositionX;

	}

	/// <summary>
	/// Every ResetTime seconds compares the position with the previous sample, and only an exactly
	/// unchanged position calls ResetMe; it loops until stopped by name.
	/// </summary>
	IEnumerator AccidentCheck ()
	{
		while (true) {
			yield return new WaitForSeconds (ResetTime);
			if (MyLastPosition == this.transform.position) {
				ResetMe ();			
			}		
			MyLastPosition = this.transform.position;
		}
		
		
		
		
	}
	
	
	
	
	
	
	void OnCollisionEnter(Collision other){
		// Reset makes one crash cause one death: it is cleared here, and only AfterDeathReset sets
		// it again.
		if (Reset) {
			if (other.collider.CompareTag ("Player")) {
				Call_Death ();
				Reset = false;

			}
		}
	}
	


	void OnTriggerEnter (Collider other){
		
		// Drop is checked before Take; the object is deactivated first and the Level count then
		// decides whether the stop is finished.
		if(Drop!=null){
			
			if(other.CompareTag("1P") || other.CompareTag("2P") || other.CompareTag("3P")){
				Drop =null;
				gameObject.SetActive(false);
			
			
				GameObject Main_Obj= GameObject.FindGameObjectWithTag("MainCamera");
				if(Main_Obj!=null){
					Level Level_OBJ = Main_Obj.GetComponent<Level>();
				
					// Counts this passenger against the Out_Passenger value saved by
					// DropPassenger.
					Level_OBJ.Check_OUT_Characters();
				}
			}
			
		}else if(Take!=null){
				if (other.CompareTag ("Charac_Point")) {
					Take =null;
					gameObject.SetActive (false);			
					GameObject Main_Obj = GameObject.FindGameObjectWithTag ("MainCamera");
					if (Main_Obj != null) {
							Level Level_OBJ = Main_Obj.GetComponent<Level> ();
				
							Level_OBJ.Check_IN_Characters ();
					}
				}
			
		}
	}

	
	
	
	
	
	/// <summary>
	/// Called by the child TriggerAICharacter when a car, the player or another character enters
	/// its trigger.
	/// </summary>
	public void TriggerEnter(){
		// Only walking pedestrians still able to die pause; WalkStop records that this pause, not
		// another mode, stopped the walk.
		if(Reset && Walk){
			Walk=false;		
			WalkStop=true;		
			GetComponent<Animation>().CrossFade ("Idle");
			GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
			StopCoroutine ("AccidentCheck");
			if (Briefcase) {
				Briefcase.GetComponent<Animation>().Stop();
			}
			
			if(Child_Anim){
				Child_Anim.CrossFade("Idle");
			}
		}
	}
	/// <summary>
	/// Resumes only a pause made by TriggerEnter, restarting AccidentCheck and the walk animations.
	/// </summary>
	public void TriggerExit(){
		if(WalkStop){
			Walk=true;	
			WalkStop=false;
			GetComponent<Animation>().CrossFade ("Walk");
			GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
			StartCoroutine ("AccidentCheck");
			if (Briefcase) {
				Briefcase.GetComponent<Animation>().Play();
			}
			
			if(Child_Anim){
				Child_Anim.CrossFade("Walk");
			}
		}	
	}
	
	
	
	
		
	
}
