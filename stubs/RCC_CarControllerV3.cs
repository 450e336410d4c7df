// Stand-in for Realistic Car Controller's RCC_CarControllerV3: speed from the Rigidbody, capped at maxspeed.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
	public float speed;
	public float maxspeed;
	public float brakeTorque;
	public float steerAngle;

	void Update()
	{
		Rigidbody body = GetComponent<Rigidbody>();
		float kmh = body.velocity.magnitude * 3.6f;
		if (kmh > maxspeed)
		{
			body.velocity = body.velocity * (maxspeed / kmh);
			kmh = maxspeed;
		}
		speed = kmh;
	}
}
