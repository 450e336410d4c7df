/*
 * Each click handler writes its unlock flags to PlayerPrefs only when InAppStore.Buy returns true,
 * and writes them before asking Choose_Bus to refresh.
 */
using UnityEngine;

/// <summary>
/// Bus purchases through the in-app store; a paid purchase unlocks the bus and refreshes Choose_Bus.
/// </summary>
public class JalrolixInApp : MonoBehaviour
{

	public void Car1UnlockClick ()
	{
		if (InAppStore.Buy ("bus1")) {
			PlayerPrefs.SetInt ("1UnLock", 1);
			Bus_Select ();
		}
	}

	public void Car2UnlockClick ()
	{
		if (InAppStore.Buy ("bus2")) {
			PlayerPrefs.SetInt ("2UnLock", 1);
			Bus_Select ();
		}
	}

	public void Car3UnlockClick ()
	{
		if (InAppStore.Buy ("bus3")) {
			PlayerPrefs.SetInt ("3UnLock", 1);
			Bus_Select ();
		}
	}

	public void CarUnlockAllClick ()
	{
		// Sets the same three keys that the single-bus handlers use.
		if (InAppStore.Buy ("allbuses")) {
			PlayerPrefs.SetInt ("1UnLock", 1);
			PlayerPrefs.SetInt ("2UnLock", 1);
			PlayerPrefs.SetInt ("3UnLock", 1);
			Bus_Select ();
		}
	}

	void Bus_Select ()
	{
		GameObject mainCamera = GameObject.FindGameObjectWithTag ("MainCamera");
		// If no object is tagged MainCamera or it has no Choose_Bus, the refresh is skipped but
		// the flags stay saved.
		if (mainCamera) {
			Choose_Bus chooseBus = mainCamera.GetComponent<Choose_Bus> ();
			if (chooseBus) {
				chooseBus.Bus_Select ();
			}
		}
	}
}
