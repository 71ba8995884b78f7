/*
 * Moves the object in one of eight directions until it is moveDist from its start. It then waits
 * spawnTimer seconds, returns to the start x and z with a random vertical offset between MinY and
 * MaxY, and moves again. The move flag, shared by Update and the Respawn coroutine, halts movement
 * during the wait and makes sure only one coroutine starts per trip. Distance is always measured
 * from the position recorded in Start.
 */
using UnityEngine;
using System.Collections;

public class MoveObj : MonoBehaviour {

	public MoveDir moveDir;
	public float moveSpeed;
	public float MinY;
	public float MaxY;

	Vector3 startPos;
	bool isVisible = true;
	public float spawnTimer = 3f;
	public float moveDist = 20f;
	bool move = true;

	// Use this for initialization
	void Start () {
		startPos = this.transform.position;
	}

	// Update is called once per frame
	void Update () {
		// Past moveDist the object stops, and one Respawn starts on the frame that stops it.
		float dist = Vector3.Distance(startPos, this.transform.position);
		if (dist <= moveDist && move) {
			Move (moveDir);
		} else if (move) {
			move = false;
			StartCoroutine(Respawn(spawnTimer));
		}
	}

	IEnumerator Respawn(float sec) {
		yield return new WaitForSeconds(sec);
		if (move == false)
		{
			if (this.transform.position.y < MaxY || this.transform.position.y > MinY) {
				float randVal = Random.Range(MinY, MaxY);
				Debug.Log("RandVal:" + randVal);
				// The start position stays fixed, so if the random offset alone exceeds moveDist,
				// the next frame ends the trip at once and another wait begins.
				this.transform.position = new Vector3(startPos.x, startPos.y + randVal, startPos.z);
			}
		}
		// This is reset only after repositioning, so Update resumes movement from the new place.
		move = true;
	}

	void Move(MoveDir dir) {
		if (dir == MoveDir.Left) {
			this.transform.Translate(Vector3.left * this.moveSpeed * Time.deltaTime, Space.World);
		}else if (dir == MoveDir.Right) {
			this.transform.Translate(Vector3.right * this.moveSpeed * Time.deltaTime, Space.World);
		}else if (dir == MoveDir.Up) {
			this.transform.Translate(Vector3.up * this.moveSpeed * Time.deltaTime, Space.World);
		}else if (dir == MoveDir.Down) {
			this.transform.Translate(Vector3.down * this.moveSpeed * Time.deltaTime, Space.World);

		}else if (dir == MoveDir.UpAndLeft) {
			// Diagonal cases apply two full-speed steps, so the combined speed is about 1.41 times
			// moveSpeed.
			this.transform.Translate(Vector3.up * this.moveSpeed * Time.deltaTime, Space.World);
			this.transform.Translate(Vector3.left * this.moveSpeed * Time.deltaTime, Space.World);

		}else if (dir == MoveDir.UpAndRight) {
			this.transform.Translate(Vector3.up * this.moveSpeed * Time.deltaTime, Space.World);
			this.transform.Translate(Vector3.right * this.moveSpeed * Time.deltaTime, Space.World);

		}else if (dir == MoveDir.DownAndLeft) {
			this.transform.Translate(Vector3.down * this.moveSpeed * Time.deltaTime, Space.World);
			this.transform.Translate(Vector3.left * this.moveSpeed * Time.deltaTime, Space.World);

		}else if (dir == MoveDir.DownAndRight) {
			this.transform.Translate(Vector3.down * this.moveSpeed * Time.deltaTime, Space.World);
			this.transform.Translate(Vector3.right * this.moveSpeed * Time.deltaTime, Space.World);
		}
	}

	public enum MoveDir {
		Up, Down, Left, Right, UpAndRight, UpAndLeft, DownAndRight, DownAndLeft
	}

}
