/*
 * Plays a splash sequence when the scene starts. Four UI parts slide in one after another with a
 * bouncing ease, and two images appear partway through. Then a legacy animation plays, and after
 * five seconds the MainMenu scene loads. Each tween starts from the previous tween's completion
 * callback, so the steps run strictly in order.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class Animations : MonoBehaviour {

	public GameObject part1;
	public GameObject part2;
	public GameObject part3;
	public GameObject part4;
	public GameObject img1;
	public GameObject img2;
	public Animation myAnim;
	// Use this for initialization
	void Start () {
		MovingParts ();
	}

	void MovingParts()
	{
		// Targets are local X positions and each move lasts one second, so the four slide-ins take
		// about four seconds before the text animation starts.
		part1.GetComponent<RectTransform> ().DOLocalMoveX (150, 1).SetEase (Ease.OutBounce).OnComplete (() => {
			part2.GetComponent<RectTransform> ().DOLocalMoveX (54, 1).SetEase (Ease.OutBounce).OnComplete (() => {
				img1.SetActive(true);
				part3.GetComponent<RectTransform> ().DOLocalMoveX (-30, 1).SetEase (Ease.OutBounce).OnComplete (() => {
					part4.GetComponent<RectTransform> ().DOLocalMoveX (-127, 1).SetEase (Ease.OutBounce).OnComplete (() => {
						img2.SetActive(true);
						myAnim.Play("ShowTextAnim");
						StartCoroutine (WaitToLoadMainMenu ());
					});
				});
			});
		});
	}

	IEnumerator WaitToLoadMainMenu()
	{
		yield return new WaitForSeconds (5f);
		Application.LoadLevel ("MainMenu");
		print ("Load Now");
	}
}
