/*
 * Runs a level. On Start it reads the saved level number, places the chosen bus at that level's
 * start pose, loads the level's checkpoint prefab from Resources and collects its CheckPoint
 * children. CharacterWalking calls Check_IN_Characters and Check_OUT_Characters as passengers
 * board or leave; once the count is met, the bus is made non-kinematic, its door animation plays
 * in reverse and ShowNextPoint advances. CurrentCheckPoint and CheckCheckpoints are static and
 * outlive a scene, so Start resets them.
 */
using UnityEngine;
using System.Collections.Generic;

public class Level : MonoBehaviour
{

	public Transform LevelCheckPoints;
	public List<Transform> CurrentCP;//Level CheckPoints
	/// <summary>
	/// Start zeroes it before SetParkingPlace builds the checkpoints it indexes.
	/// </summary>
	public static int CurrentCheckPoint = 0;//Can be assigned and referable from other Scripts
	public List<GameObject> Characters;//Capacity for placing game object characters
	public int Char_Num;//Number of passengers counted so far
	public int TotalCharacters;//Total passengers to pick up
	public static List<int> CheckCheckpoints;//List for placing checkpoints numbers
	
	
	void Start ()
	{
		CheckCheckpoints=new List<int>();


			int LevelNo = PlayerPrefs.GetInt ("Level");//Get level number
			CurrentCheckPoint = 0;//Current CheckPoint= 0
			SetParkingPlace (LevelNo);//For setting start parking lot position		
				
		
	}
	
	/// <summary>
	/// A level number without a case places no bus and loads no checkpoints, because
	/// VehiclePosition does both.
	/// </summary>
	void SetParkingPlace (int Level){
		
		switch(Level){
			
			case 1:
			//Level one specified the bus position when game starts
				{ 		
					Vector3 BusPosition = new Vector3 (66.1f, 21.36f, 292.42f);
					// The second argument is the bus yaw in degrees, applied about Y by
					// VehiclePosition.
					VehiclePosition (BusPosition, 90);		
				}
				break;
			
			case 2:
				{
				Vector3 BusPosition = new Vector3 (79.16f, 21.36f, 297.03f);
				VehiclePosition (BusPosition, 270);		
				}
				break;
				
			case 3:
				{
				Vector3 BusPosition = new Vector3 (55.76f, 21.36f, 324.16f);
				VehiclePosition (BusPosition, 000);		
				}
				break;
				
				
			case 4:
				{
				Vector3 BusPosition = new Vector3 (456.39f, 21.36f, 449.99f);
				VehiclePosition (BusPosition, 175);		
				}
				break;
				
				
			case 5:
				{
				Vector3 BusPosition = new Vector3 (438.10f, 21.36f, 309.97f);
				VehiclePosition (BusPosition, 380);		
				}
				break;
				
				
			case 6:			
				{
				Vector3 BusPosition = new Vector3 (404.13f, 90.18f, 58.62f);
				VehiclePosition (BusPosition, 200);		
				}
				break;
				
				
				
			case 7:
				{
				Vector3 BusPosition = new Vector3 (397.2f, 90.18f, 36.6f);
				VehiclePosition (BusPosition, 000);		
				}
				break;
						
			case 8:
				{
				Vector3 BusPosition = new Vector3 (417.60f, 21.28f, 313f);
				VehiclePosition (BusPosition, -96);		
				}
				break;
				
			case 9:
				{
				Vector3 BusPosition = new Vector3 (141.5f, 21.34f, 296.92f);
				VehiclePosition (BusPosition, 270);		
				}
				break;
				
			case 10:
				{
				Vector3 BusPosition = new Vector3 (79.16f, 21.36f, 297.03f);
				VehiclePosition (BusPosition, 270);		
				}
				break;
			
			case 11:
				{
				Vector3 BusPosition = new Vector3 (82.0607f, 55.58f, 167.9205f);
				VehiclePosition (BusPosition, 84);		
				}
				break;
			
		case 12:
				{
				Vector3 BusPosition = new Vector3 (401.3304f, 21.51f, 145.8056f);
				VehiclePosition (BusPosition, -91);		
				}
				break;
				
			case 13:
				{
				Vector3 BusPosition = new Vector3 (159.3100f, 21.33f, 431.4067f);
				VehiclePosition (BusPosition, 180);		
				}
				break;
				
			case 14:
				{
				Vector3 BusPosition = new Vector3 (191.3f, 21.34f, 318.4f);
				VehiclePosition (BusPosition, 270);		
				}
				break;
				
			case 15:
				{
				Vector3 BusPosition = new Vector3 (291.24f, 90.23f, 110.45f);
				VehiclePosition (BusPosition, -30);		
				}
				break;
				
				
			case 16:
				{
				Vector3 BusPosition = new Vector3 (401.3304f, 21.51f, 145.8056f);
				VehiclePosition (BusPosition, -91);		
				}
				break;
				
			case 17:
				{
				Vector3 BusPosition = new Vector3 (191.3f, 21.34f, 318.4f);
				VehiclePosition (BusPosition, 270);		
				}
				break;
				
			case 18:
				{
				Vector3 BusPosition = new Vector3 (404.13f, 90.18f, 58.62f);
				VehiclePosition (BusPosition, 200);		
				}
				break;
				
			case 19:
				{
				Vector3 BusPosition = new Vector3 (79.16f, 21.36f, 297.03f);
				VehiclePosition (BusPosition, 270);		
				}
				break;
				
			case 20:
				{
				Vector3 BusPosition = new Vector3 (401.3304f, 21.51f, 145.8056f);
				VehiclePosition (BusPosition, -91);		
				}
				break;
				
			case 21:
				{
				Vector3 BusPosition = new Vector3 (191.3f, 21.34f, 318.4f);
				VehiclePosition (BusPosition, 270);		
				}
				break;
				
			case 22:
				{
				Vector3 BusPosition = new Vector3 (295.21f, 90.4000f, 114.95f);
				VehiclePosition (BusPosition, -50);		
				}
				break;
			
			case 23:
				{
				Vector3 BusPosition = new Vector3 (79.16f, 21.36f, 297.03f);
				VehiclePosition (BusPosition, 270);		
				}
				break;
				
			case 24:
				{
				Vector3 BusPosition = new Vector3 (401.3304f, 21.51f, 145.8056f);
				VehiclePosition (BusPosition, -91);		
				}
				break;
				
			case 25:
				{
				Vector3 BusPosition = new Vector3 (191.3f, 21.34f, 318.4f);
				VehiclePosition (BusPosition, 270);		
				}
				break;
			
			
			
			
		}
		
		

		
		
		
		
		
	}
	
	
	
	/// <summary>
	/// If Passenger Trigger, Get Trigger From ThePlayer
	/// </summary>
	public void Check_IN_Characters (){
		// TotalCharacters grows with each GenerateCharacters spawn, so with 3 spawners the third
		// boarding meets the count; both counters are then zeroed for the next stop.
		Char_Num++;//+1
		if(Char_Num>=TotalCharacters){//If Char_Num >= Total Characters
			Rigidbody ThePlayer=GetComponent<RMCSmoothCamera>().target.GetComponent<Rigidbody>();
			// Non-kinematic lets the bus move again, and the door clip plays from its end at speed
			// -1, that is, in reverse.
			ThePlayer.isKinematic=false; 
			GetComponent<RMCSmoothCamera>().target.GetComponent<CarDriver>().Door["DoorOpen"].speed=-1;
			GetComponent<RMCSmoothCamera>().target.GetComponent<CarDriver>().Door["DoorOpen"].time=GetComponent<RMCSmoothCamera>().target.GetComponent<CarDriver>().Door["DoorOpen"].length;
			GetComponent<RMCSmoothCamera>().target.GetComponent<CarDriver>().Door.Play();
			ShowNextPoint();//Show Next Point
			Char_Num=0;//Reset All Characters
			TotalCharacters=0;
						
		}
		
		
	}
	
	
	/// <summary>
	/// If Drop Passenger, Get Trigger
	/// </summary>
		public void Check_OUT_Characters (){
				Char_Num++;
		// The target is the Out_Passenger value saved by DropPassenger; on the final checkpoint
		// the game is won instead, and Char_Num is not zeroed.
		if(Char_Num>=PlayerPrefs.GetInt("Out_Passenger")){
			// CurrentCheckPoint+1 >= Count means the active checkpoint is the last, e.g. index 4
			// of 5.
			if(CurrentCheckPoint+1>=CurrentCP.Count){//If Last Checkpoint Arrived
				GetComponent<Play_Area>().GameWin();//Win The Game				
			}else{
			Rigidbody ThePlayer=GetComponent<RMCSmoothCamera>().target.GetComponent<Rigidbody>();
			ThePlayer.isKinematic=false; 
			GetComponent<RMCSmoothCamera>().target.GetComponent<CarDriver>().Door["DoorOpen"].speed=-1;
			GetComponent<RMCSmoothCamera>().target.GetComponent<CarDriver>().Door["DoorOpen"].time=GetComponent<RMCSmoothCamera>().target.GetComponent<CarDriver>().Door["DoorOpen"].length;
			GetComponent<RMCSmoothCamera>().target.GetComponent<CarDriver>().Door.Play();				
			ShowNextPoint();
			Char_Num=0;							
			}				
		}
		
		
	}
	
	
	
	
	void VehiclePosition (Vector3 VehiclePos, float RotV_Y){
		
		// UserBus is indexed by the saved MyBus value, the same one CheckScale reads.
		GetComponent<RMCSmoothCamera>().UserBus[PlayerPrefs.GetInt ("MyBus")].transform.position =VehiclePos ;
		
		GetComponent<RMCSmoothCamera>().UserBus[PlayerPrefs.GetInt ("MyBus")].transform.rotation =Quaternion.Euler(0f,RotV_Y,0f) ;
		GetComponent<Play_Area> ().LevelUpCar ();
		GetComponent<RMCSmoothCamera> ().StartM ();
		// The prefab path comes from the level number, e.g. level 3 loads CheckPoints/CheckPoint3.
		string CheckPointLev="CheckPoints/CheckPoint"+PlayerPrefs.GetInt ("Level");

	GameObject LevCheckPoint= Instantiate(Resources.Load(CheckPointLev)) as GameObject;
			LevelCheckPoints=LevCheckPoint.transform;
			
			
			CheckPoints();

		
		
		
	}
	
	
	
	
	
	
	
	/// <summary>
	/// Keeps only transforms named exactly CheckPoint, in hierarchy order, and hides them all. It
	/// then shows the current one tagged CheckPoint and the next one Untagged, so the goal and the
	/// one after it are both visible.
	/// </summary>
	void CheckPoints (){
		
		Transform[] LvlCp = LevelCheckPoints.GetComponentsInChildren<Transform>();
		CurrentCP = new List<Transform>();
		
		for(int c=0;c<LvlCp.Length;c++){
			
			if(LvlCp[c].name=="CheckPoint"){
				
				CurrentCP.Add(LvlCp[c]);
				
			}
	
		}
	
		for(int c=0;c<CurrentCP.Count;c++){
			
			if(CurrentCP[c].CompareTag("TakePassenger")){
				// Records the index of each pickup or drop-off checkpoint.
				CheckCheckpoints.Add(c);
			
			}else if(CurrentCP[c].CompareTag("OutPassenger")){
				
				CheckCheckpoints.Add(c);	
				
			}
			CurrentCP[c].gameObject.SetActive(false);
			
		}
	
	
		
		Debug.Log (CurrentCheckPoint);
		// Index CurrentCheckPoint+1 is read as well, so the level needs at least two checkpoints.
		CurrentCP[CurrentCheckPoint].gameObject.SetActive(true);
		CurrentCP[CurrentCheckPoint].gameObject.tag="CheckPoint";	
		CurrentCP[CurrentCheckPoint+1].gameObject.SetActive(true);
		CurrentCP[CurrentCheckPoint+1].gameObject.tag="Untagged";
		



		
		
		
	}
	
	
	/// <summary>
	/// Hides the finished checkpoint, promotes the visible next one to the CheckPoint tag, and
	/// reveals the one after it Untagged. With 5 checkpoints at index 3: 3 is hidden, 4 is tagged,
	/// CurrentCheckPoint becomes 4, and nothing more is revealed.
	/// </summary>
	public void ShowNextPoint(){	
		
		CurrentCP[CurrentCheckPoint].gameObject.SetActive(false);//Disable First CheckPoint		
		
		 if(CurrentCheckPoint+1<CurrentCP.Count){//Next CheckPoint
			CurrentCP[CurrentCheckPoint+1].gameObject.tag="CheckPoint";
		}
		
		CurrentCheckPoint++;
		
		if(CurrentCheckPoint+1<CurrentCP.Count){
			
		CurrentCP[CurrentCheckPoint+1].gameObject.SetActive(true);
		CurrentCP[CurrentCheckPoint+1].gameObject.tag="Untagged";

		
		}
	}
	
	
	
}
