/*
 * Spawns one random character prefab at this spawner's pose in Idle mode, registers it with the
 * Level on the main camera as a passenger to collect, and disables its TriggerAICharacter child.
 */
using UnityEngine;

public class GenerateCharacters : MonoBehaviour
{
	
	public GameObject[] Characters;

	
	void Start ()
	{
		int ram = Random.Range (0,Characters.Length);
		if(ram==Characters.Length){ram=Characters.Length-1;}
		GameObject Char = (GameObject)Instantiate(Characters[ram]);
		Char.transform.position = transform.position;
		Char.transform.localRotation = transform.rotation;
		// CheckMode is called directly because OnEnable already ran during Instantiate, before
		// Current_Mode was changed.
		Char.GetComponent<CharacterWalking>().Current_Mode = CharacterWalking.Character_Mode.Idle;
		Char.GetComponent<CharacterWalking>().CheckMode(Char.GetComponent<CharacterWalking>().Current_Mode);
	
		
		GameObject Main_GB= GameObject.FindGameObjectWithTag("MainCamera");
		if(Main_GB!=null){
			Level CurrentLevel=Main_GB.GetComponent<Level>();
			if(CurrentLevel!=null){
				CurrentLevel.Characters.Add(Char);
				CurrentLevel.TotalCharacters++;
			}
		}
		
		if(Char.GetComponentInChildren<TriggerAICharacter>()){
		Char.GetComponentInChildren<TriggerAICharacter>().gameObject.SetActive(false);
		}
		
		
	}
}
