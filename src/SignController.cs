/*
 * Keeps this object in a box around the main camera each frame by clamping its starting position
 * to within 3.85 units horizontally and 2.2 units vertically of the camera; inside the box, it
 * stays at that position.
 */
using UnityEngine;

public class SignController : MonoBehaviour {


	Vector3 Org_Pos, checkPos;
	bool isChanged = false;
	// Use this for initialization

	Vector3 org_camera_pos;
	void Start () {
		Org_Pos = this.transform.position;
		org_camera_pos = Camera.main.transform.position;
	}

	void  Update (){

		// Each frame starts again from Org_Pos, so the object returns to its placed spot once the
		// camera brings it back inside the box.
		checkPos = Org_Pos;

		if (checkPos.x > Camera.main.transform.position.x + 3.85f) {
			checkPos.x = Camera.main.transform.position.x + 3.85f;
			isChanged = true;
		} else if ( checkPos.x < Camera.main.transform.position.x -3.85f ) {
			isChanged = true;
			checkPos.x = Camera.main.transform.position.x - 3.85f;
		}
		
		if (checkPos.y > Camera.main.transform.position.y + 2.2f) {
			isChanged = true;
			checkPos.y = Camera.main.transform.position.y + 2.2f;

		} else if (  checkPos.y < Camera.main.transform.position.y -2.2f ){
			isChanged = true;
			checkPos.y = Camera.main.transform.position.y -2.2f;
		}
		
		if (isChanged) {
			isChanged = false;
			this.transform.position = checkPos;
		} else {
			this.transform.position = Org_Pos;
		}
	
	}

}
