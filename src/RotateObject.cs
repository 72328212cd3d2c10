using UnityEngine;

public class RotateObject : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Turns a fixed -0.4 about local Z each frame, so spin speed follows frame rate.
		this.gameObject.transform.RotateAroundLocal(new Vector3( 0,0,1), -.4f);
	}
}
