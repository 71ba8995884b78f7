/*
 * Eases the camera sideways toward an offset factor each LateUpdate and steps that factor between
 * three stops when it gets swipe strings. It also switches ObjectRotation on or off for the
 * children of four groups and loads a scene for the time of day. Start fills the child lists, so
 * the enable methods need it to have run first. SendRotationChanged gates both the easing and the
 * swiping through swipeEnable.
 */
using UnityEngine;
using System.Collections;
using System.Globalization;

public class HomeSwitch : MonoBehaviour {

	public float scaleFactor = 4f;
	private Vector3 newPosition;
	/// <summary>
	/// Range is 0..1 with 0.5 as centre. LateUpdate maps it to x = (factor - 0.5) * scaleFactor, so
	/// with scaleFactor 4 the stops 0, 0.5 and 1 give x = -2, 0 and 2.
	/// </summary>
	private float camOffsetFactor = 0.5f;
	public float camSpeed = 0.1f;
	private bool swipeEnable = true;

	public GameObject stora;
	private ArrayList storaList;
	public GameObject rukaR;
	private ArrayList rukaRList;
	public GameObject rukaG;
	private ArrayList rukaGList;
	public GameObject golova;
	private ArrayList golovaList;

	private Vector3 startPos;

	void Start(){
		startPos = this.transform.position;

		storaList = new ArrayList();
		foreach (Transform item in stora.transform) {
			storaList.Add(item);
		}
		rukaRList = new ArrayList();
		foreach (Transform item in rukaR.transform) {
			rukaRList.Add(item);
		}
		rukaGList = new ArrayList();
		foreach (Transform item in rukaG.transform) {
			rukaGList.Add(item);
		}
		golovaList = new ArrayList();
		foreach (Transform item in golova.transform) {
			golovaList.Add(item);
		}
	}

	void LateUpdate () {
		if (swipeEnable == false)
			return;

		this.newPosition = new Vector3((this.camOffsetFactor - 0.5f) * scaleFactor, transform.position.y, transform.position.z);
		// Each frame covers camSpeed of the remaining gap, 10% by default, so the camera slows
		// near the target and its pace follows the frame rate.
		transform.position = Vector3.Lerp(transform.position, this.newPosition, this.camSpeed); 
	}


	public void SetCamOffset(string offset) {
		// Offsets come dot-formatted whatever the device's locale. On a parse failure TryParse writes
		// 0, so a bad string sends the camera to the left edge.
		float.TryParse(offset, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out this.camOffsetFactor);
	}

	public void SetSimulateCamOffset(string swipe) {
		if (swipeEnable == false)
			return;

		// RIGHT steps toward 0 and LEFT toward 1, with 0.49..0.51 counting as centre. A factor
		// already on the side it heads toward stays where it is.
		if (swipe == "RIGHT") {
			if (camOffsetFactor > 0.49f && camOffsetFactor < 0.51f) {
				SetCamOffset("0.0");
			}
			if (camOffsetFactor >= 0.51f && camOffsetFactor <= 1.0f) {
				SetCamOffset("0.5");
			}
		}else if (swipe == "LEFT") {
			if (camOffsetFactor > 0.49f && camOffsetFactor < 0.51f) {
				SetCamOffset("1.0");
			}
			if (camOffsetFactor >= 0.0f && camOffsetFactor <= 0.49f) {
				SetCamOffset("0.5");
			}
		}
	}

	public void enablestoraAnimation(string value) {
		bool isenable = (value == "yes" ? true : false);
		foreach (Transform item in storaList) {
			// Every child needs an ObjectRotation, or this line throws.
			item.GetComponent<ObjectRotation>().enabled = isenable;
		}
	}

	public void enablerukaRAnimation(string value) {
		bool isenable = (value == "yes" ? true : false);
		foreach (Transform item in rukaRList) {
			item.GetComponent<ObjectRotation>().enabled = isenable;
		}
	}

	public void enablerukaGAnimation(string value) {
		bool isenable = (value == "yes" ? true : false);
		foreach (Transform item in rukaGList) {
			item.GetComponent<ObjectRotation>().enabled = isenable;
		}
	}

	public void enablegolovaAnimation(string value) {
		bool isenable = (value == "yes" ? true : false);
		foreach (Transform item in golovaList) {
			item.GetComponent<ObjectRotation>().enabled = isenable;
		}
	}


	public void setBackground(string value) {
		switch (value) {
		case "day":
			// A scene that is already loaded is not reloaded, and unknown values do nothing.
			if (Application.loadedLevelName == "1Day")
				return;
			Debug.Log ("____UNITY 1Day");
			Application.LoadLevel("1Day");
			break;
		case "evening":
			if (Application.loadedLevelName == "2Evening")
				return;
			Debug.Log ("____UNITY 2Evening");
			Application.LoadLevel("2Evening");
			break;
		case "night":
			if (Application.loadedLevelName == "3Night")
				return;
			Debug.Log ("____UNITY 3Night");
			Application.LoadLevel("3Night");
			break;
		}
	}

	public void SendRotationChanged(string value) {
		if (value == "Landscape") {
			this.swipeEnable = false;
			// Snapping back to the Start position leaves camOffsetFactor unchanged, so turning
			// back to portrait eases toward that offset again.
			this.transform.position = startPos;
		} else {
			this.swipeEnable = true;
		}
	}


}
