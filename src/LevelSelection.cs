/*
 * Drives the level-selection panel. On start it locks every level button past the saved unlock
 * count. A level press stores the chosen level number and swaps this panel for the
 * player-selection panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelection : MonoBehaviour {

	public GameObject dailLevelSelection;
	public GameObject dailPlayerSelection;
	public GameObject mainMenu;
	public Button[] level;
	public AudioSource audioSource;
	public AudioClip buttonSound;
	public Sprite lockSprite;
	// Use this for initialization
	void Start () {
	
		for (int i = 0; i < level.Length; i++) {
			// Buttons are indexed from zero while UnlockLevel counts levels. With UnlockLevel 3,
			// buttons 0 to 2 stay enabled and the rest are disabled and get the lock sprite.
			if (i <= Preferences.Instance.UnlockLevel-1) {
				level[i].enabled = true;			

			}
			else
			{
				level[i].enabled = false;
				level[i].gameObject.GetComponent<Image>().sprite = lockSprite;
			}
		}
	}

	public void PressLevel(int levelNo)
	{
		dailLevelSelection.SetActive (false);
		dailPlayerSelection.SetActive (true);
		Preferences.Instance.LevelNo = levelNo;
		audioSource.PlayOneShot (buttonSound);
	}

	public void Back()
	{
		mainMenu.SetActive (true);
		dailLevelSelection.SetActive (false);
		audioSource.PlayOneShot (buttonSound);
	}
}
