/*
 * Swings the object about the z axis between its starting angle minus min and plus max degrees, at
 * speed degrees per second. It reverses once it is within 0.02 degrees of a limit. With
 * WaitMinRotate or WaitMaxRotate set, it holds at that limit for waitTime seconds before turning
 * back.
 */
using UnityEngine;

public class ObjectRotation : MonoBehaviour {

	public float min = 3f;
	public float max = 3f;
	public float speed = 1f;
	public bool directionToMin = true;
	public float waitTime = 5f;
	private bool playRotate = true;

	public bool WaitMinRotate;
	public bool WaitMaxRotate;

	Quaternion minQuaternion;
	Quaternion maxQuaternion;
	bool wait;
	float cooldown;

	void Start () {
		// Both limits are built from the z angle alone, so any x or y tilt is rotated away as the
		// object swings.
		maxQuaternion = Quaternion.AngleAxis(transform.eulerAngles.z + max, Vector3.forward);
		minQuaternion = Quaternion.AngleAxis(transform.eulerAngles.z - min, Vector3.forward);
		cooldown = waitTime;
	}
	
	void Update () {
		if (directionToMin && playRotate) {
			transform.rotation = Quaternion.RotateTowards(transform.rotation, minQuaternion, Time.deltaTime * speed);
			if (Quaternion.Angle(transform.rotation, minQuaternion) < 0.02) {
				if (WaitMinRotate)
				{
					playRotate = false;
					wait = true;
				}
				else
				{
					directionToMin = !directionToMin;
				}
			}
		}
		
		if (directionToMin == false && playRotate) {
			transform.rotation = Quaternion.RotateTowards(transform.rotation, maxQuaternion, Time.deltaTime * speed);
			if (Quaternion.Angle(transform.rotation, maxQuaternion) < 0.02) {
				if (WaitMaxRotate)
				{
					playRotate = true;
					wait = true;
				}
				else
				{
					directionToMin = !directionToMin;
				}
			}
		}
		
		// The countdown runs only while the object is held at a limit. When it expires, the swing
		// reverses and the countdown refills from waitTime.
		if (wait)
		{
			cooldown -= Time.deltaTime;
			if (cooldown <= 0)
			{
				cooldown = waitTime;
				playRotate = true;
				directionToMin = !directionToMin;
				wait = false;
				Debug.Log("directionToMin:" + directionToMin);
			}
		}
	}
}
