using UnityEngine;

/// <summary>
/// Drives along the children of path in order; past the last one it starts over at the first,
/// but only while Reset is true.
/// </summary>
public class AI_Car : MonoBehaviour
{

	public bool Reset = true;
	public Transform path;
	public float speed;

	int current;

	void Update ()
	{
		if (current >= path.childCount) {
			if (!Reset)
				return;
			transform.position = path.GetChild (0).position;
			current = 1;
			return;
		}

		Transform point = path.GetChild (current);
		float distance = Vector3.Distance (transform.position, point.position);
		if (distance < 0.1f) {
			current++;
			return;
		}
		transform.LookAt (point);
		transform.Translate (Vector3.forward * Mathf.Min (speed * Time.deltaTime, distance));
	}
}
