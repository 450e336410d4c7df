/*
 * Forwards enter and exit events from cars, the player or other characters to the parent
 * CharacterWalking, which pauses and resumes its walk.
 */
using UnityEngine;

public class TriggerAICharacter : MonoBehaviour
{
	
	private CharacterWalking AICharcter;
	
	
	void Start (){
		
		AICharcter=GetComponentInParent<CharacterWalking>();
		
	}
	
	
	void OnTriggerEnter (Collider other){
		
		if(other.gameObject.tag=="AI_Car" || other.gameObject.tag=="Player" || other.gameObject.tag=="Character"){
			
			AICharcter.TriggerEnter();
		}
		
	}
	void OnTriggerExit (Collider other){
		
		if(other.gameObject.tag=="AI_Car" || other.gameObject.tag=="Player" || other.gameObject.tag=="Character"){
			
			AICharcter.TriggerExit();
		}
		
	}
	
	
}
