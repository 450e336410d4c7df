/*
 * Keeps the camera distance behind its target and height above it. Each frame it eases toward the
 * target's heading and height, and nothing moves until StartM picks the bus in MyBus.
 */
using UnityEngine;

/// <summary>
/// Follows the chosen bus from behind once StartM has picked it.
/// </summary>
public class RMCSmoothCamera : MonoBehaviour
{

	public GameObject[] UserBus;
	public Transform target;
	public float distance = 10f;
	public float height = 4f;
	public float heightDamping = 2f;
	public float rotationDamping = 3f;

	public void StartM ()
	{
		target = UserBus [PlayerPrefs.GetInt ("MyBus")].transform;
	}

	void LateUpdate ()
	{
		if (!target)
			return;

		float currentAngle = Mathf.LerpAngle (transform.eulerAngles.y, target.eulerAngles.y, rotationDamping * Time.deltaTime);
		float currentHeight = Mathf.Lerp (transform.position.y, target.position.y + height, heightDamping * Time.deltaTime);

		// The camera sits behind along the eased heading rather than the bus's own.
		Vector3 pos = target.position - Quaternion.Euler (0f, currentAngle, 0f) * Vector3.forward * distance;
		pos.y = currentHeight;
		transform.position = pos;
		transform.LookAt (target);
	}
}
