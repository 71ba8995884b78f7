/*
 * Shows or hides three scene objects from string values: only the exact string "yes" activates
 * one, and any other value deactivates it.
 */
using UnityEngine;

public class ControllerLeaves : MonoBehaviour {

	public GameObject viveska;
	public GameObject bird;
	public GameObject clouds;

	private void setviveskaEnable(string value) {
		viveska.SetActive(value == "yes" ? true : false);
	}

	private void setBirdsEnable(string value) {
		bird.SetActive(value == "yes" ? true : false);
	}

	private void setCloudsEnable(string value) {
		clouds.SetActive(value == "yes" ? true : false);
	}
}
