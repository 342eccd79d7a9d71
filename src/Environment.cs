/*
 * At start, one random index picks both the ground material and the fence object to enable, so the
 * two arrays must line up.
 */
using UnityEngine;

public class Environment : MonoBehaviour {
	public Material[] groundMaterials;
	public MeshRenderer myGround;
	public GameObject[] fences;

	private int randomNumber;
	
	void Start () {
        
        randomNumber = Random.Range(0, groundMaterials.Length);
		myGround.material = groundMaterials[randomNumber];
		fences[randomNumber].SetActive(true);
	}
}
