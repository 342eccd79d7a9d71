using UnityEngine;
using UnityEngine.UI;

public class Loading : MonoBehaviour {

	public Image fillImag;
	// Use this for initialization
	void Start () {
		AudioListener.pause = true;
	}
	
	// Update is called once per frame
	void Update () {
		// Fills at half the bar per second, so the bar is full after about two seconds.
		fillImag.fillAmount += 0.5f * Time.deltaTime;
		if (fillImag.fillAmount >= 1) {
			// This runs every frame once the bar is full, until the scene switch takes effect.
			Application.LoadLevel("GamePlay");		
		}
	}
}
