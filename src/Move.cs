/*
 * Sweeps the object from a toward b over 10/speed seconds, lifted by a random integer offset from
 * -100 to 99. After each random delay between delay[0] and delay[1] it redraws the offset and
 * restarts at a; when disabled, it sits at b.
 */
using UnityEngine;

public class Move : MonoBehaviour {

	public bool enabled;

	float t;
	// The restart's vertical offset, kept by the sweep until the next restart.
	float offsetY;
	public Vector3 a;
	public Vector3 b;
	public float speed;
	public float[] delay = new float[2];
	float timer;

	void Update () {

		if (enabled)
		{
			transform.position = Vector3.Lerp (a, b, (Time.time - t) * 0.1f * speed) + Vector3.up * offsetY;	
			timer -= Time.deltaTime;
			if (timer <= 0) { 
				offsetY = Random.Range(-100,100);
				this.transform.position = new Vector3 (this.a.x, this.a.y + offsetY, this.a.z);
				t = Time.time;
				timer = Random.Range(delay[0], delay[1]);
			}
		}
		else {
			this.transform.position = this.b;
		}
	}

}
