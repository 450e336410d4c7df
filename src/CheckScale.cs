/*
 * Sets this object's local scale at start from the saved MyBus index; only indices 0 to 3 change
 * it.
 */
using UnityEngine;

public class CheckScale : MonoBehaviour
{

	void Start ()
	{
		int b = PlayerPrefs.GetInt ("MyBus");
				if (b == 0) {
						transform.localScale = new Vector3 (0.28f, 1.0f, 0.95f);
				} else if (b == 1) {
						transform.localScale = new Vector3 (0.28f, 1.0f, 0.9f);
				} else if (b == 2) {
						transform.localScale = new Vector3 (0.28f, 1.0f, 0.95f);
				} else if (b == 3) {
						transform.localScale = new Vector3 (0.28f, 1.0f, 0.8f);
				}

	}
}
