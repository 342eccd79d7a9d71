using UnityEngine;

public class Coin : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}


	void Update () {

        // Spins 100 degrees per second about local forward; it stops while timeScale is zero.
        gameObject.transform.Rotate(Vector3.forward * 100 * Time.deltaTime);
    }
}
