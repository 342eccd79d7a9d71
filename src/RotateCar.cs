using UnityEngine;

public class RotateCar : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// Turns ten degrees per second about the up axis whatever the frame rate, so one full turn
		// takes 36 seconds.
		transform.Rotate (Vector3.up * 10 * Time.deltaTime);
	}
}
