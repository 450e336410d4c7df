/*
 * Saves Out_PassengerNo at start as the drop-off count Level reads.
 */
using UnityEngine;

public class DropPassenger : MonoBehaviour
{
	public int Out_PassengerNo;

	
	void Start (){
	PlayerPrefs.SetInt ("Out_Passenger",Out_PassengerNo);
	}
}
