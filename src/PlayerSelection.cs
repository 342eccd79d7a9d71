/*
 * Runs the car-selection panel. Next and Previous step a zero-based index through the car objects.
 * Common then shows the matching car and offers either Buy with a price or Select, depending on
 * whether that car is owned. BuyCar spends the saved Score to mark a car owned. PressPlayer stores
 * the chosen car and opens the loading panel. Money and ownership flags live in the Preferences
 * singleton, so a purchase outlasts this panel.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


public class PlayerSelection : MonoBehaviour {


	public GameObject dailPlayerSelection;
	public GameObject dailLevelSelection;
	public GameObject loading;
	public GameObject[] players;
	public Button buttonNext;
	public Button buttonPrevious;
	public Button buttonBuy;
	public Button buttonSelect;
	public Text txtPrice;
	public Text message;
	public GameObject priceObj;
	public AudioSource audioSouce;
	public AudioClip buttonSound;
	/// <summary>
	/// Index of the car on show, starting at 0. Next hides its own button once this reaches 4, and
	/// Previous hides its own button once it reaches 0.
	/// </summary>
	private int count;
	// Use this for initialization
	void Start () {
	
	}
	
	public void PressPlayer()
	{
		dailPlayerSelection.SetActive (false);
		loading.SetActive (true);
		// PlayerNo is one-based, so the first car, index 0, is stored as 1.
		Preferences.Instance.PlayerNo = count + 1;
		audioSouce.PlayOneShot (buttonSound);
	}

	public void Next()
	{
		buttonPrevious.gameObject.SetActive (true);
		count = count + 1;
		Common ();
		// Index 4 is the last car that Common and BuyCar handle, so the Next arrow is hidden
		// there. Previous shows it again.
		if (count >= 4) {
			buttonNext.gameObject.SetActive (false);	
		}
		else
		{
			buttonNext.gameObject.SetActive (true);	
		}


	}

	public void Previous()
	{
		buttonNext.gameObject.SetActive (true);
		count = count - 1;
		Common ();
		if (count <= 0) {
			buttonPrevious.gameObject.SetActive (false);
		}
		else
		{
			buttonPrevious.gameObject.SetActive (true);
		}
	}

	void Common()
	{
		audioSouce.PlayOneShot (buttonSound);
		// Only the car whose array position equals count stays active, and every other car is
		// hidden.
		for (int i = 0; i < players.Length; i++) {
			if(count == i)
			{
				players[i].SetActive(true);			
			}
			else
			{
				players[i].SetActive(false);
			}
		}

		// Index 0 is always offered as Select. Indexes 1 to 4 show Buy with a price of 1000 times
		// the index until their PlayerN flag is nonzero.
		switch(count)
		{
		case 0:
			buttonBuy.gameObject.SetActive(false);
			buttonSelect.gameObject.SetActive(true);
			priceObj.SetActive(false);
			break;
		case 1:
			if(Preferences.Instance.Player1 == 0)
			{
				buttonBuy.gameObject.SetActive(true);
				buttonSelect.gameObject.SetActive(false);
				priceObj.SetActive(true);
				txtPrice.text = "1000";
			}
			else
			{
				buttonBuy.gameObject.SetActive(false);
				buttonSelect.gameObject.SetActive(true);
				priceObj.SetActive(false);
			}
			break;
		case 2:
			if(Preferences.Instance.Player2 == 0)
			{
				buttonBuy.gameObject.SetActive(true);
				buttonSelect.gameObject.SetActive(false);
				priceObj.SetActive(true);
				txtPrice.text = "2000";
			}
			else
			{
				buttonBuy.gameObject.SetActive(false);
				buttonSelect.gameObject.SetActive(true);
				priceObj.SetActive(false);
			}
			break;
		case 3:
			if(Preferences.Instance.Player3 == 0)
			{
				buttonBuy.gameObject.SetActive(true);
				buttonSelect.gameObject.SetActive(false);
				priceObj.SetActive(true);
				txtPrice.text = "3000";
			}
			else
			{
				buttonBuy.gameObject.SetActive(false);
				buttonSelect.gameObject.SetActive(true);
				priceObj.SetActive(false);
			}
			break;
		case 4:
			if(Preferences.Instance.Player4 == 0)
			{
				buttonBuy.gameObject.SetActive(true);
				buttonSelect.gameObject.SetActive(false);
				priceObj.SetActive(true);
				txtPrice.text = "4000";
			}
			else
			{
				buttonBuy.gameObject.SetActive(false);
				buttonSelect.gameObject.SetActive(true);
				priceObj.SetActive(false);
			}
			break;
		}
	}

	/// <summary>
	/// Returns to level selection without storing a car.
	/// </summary>
	public void Back()
	{
		dailPlayerSelection.SetActive (false);
		dailLevelSelection.SetActive (true);
		audioSouce.PlayOneShot (buttonSound);
	}

	public void BuyCar()
	{
		audioSouce.PlayOneShot (buttonSound);
		switch (count) {
			case 1:
				// Buying needs enough Score and the car not yet owned. On success the price comes
				// off Score and the flag goes from 0 to 1, which is what Common checks on later
				// visits.
				if(Preferences.Instance.Score >=1000 && Preferences.Instance.Player1 == 0)
			{
					Preferences.Instance.Score -= 1000;
					Preferences.Instance.Player1 += 1;
					priceObj.SetActive(false);
					buttonBuy.gameObject.SetActive(false);
					buttonSelect.gameObject.SetActive(true);
				}
				else
				{
					message.text = "Your current money (" + Preferences.Instance.Score + ") is less than the price";
					message.gameObject.SetActive(true);
					StartCoroutine(WaitToHideMessage());
				}
				break;
			case 2:
				if(Preferences.Instance.Score >=2000 && Preferences.Instance.Player2 == 0)
			{
					Preferences.Instance.Score -= 2000;
					Preferences.Instance.Player2 += 1;
					priceObj.SetActive(false);
					buttonBuy.gameObject.SetActive(false);
					buttonSelect.gameObject.SetActive(true);
				}
				else
				{
					message.text = "Your current money (" + Preferences.Instance.Score + ") is less than the price";
					message.gameObject.SetActive(true);
					StartCoroutine(WaitToHideMessage());
				}
				break;
			case 3:
				if(Preferences.Instance.Score >=3000 && Preferences.Instance.Player3 == 0)
			{
					Preferences.Instance.Score -= 3000;
					Preferences.Instance.Player3 += 1;
					priceObj.SetActive(false);
					buttonBuy.gameObject.SetActive(false);
					buttonSelect.gameObject.SetActive(true);
				}
				else
				{
					message.text = "Your current money (" + Preferences.Instance.Score + ") is less than the price";
					message.gameObject.SetActive(true);
					StartCoroutine(WaitToHideMessage());
				}
				break;
			case 4:
				if(Preferences.Instance.Score >=4000 && Preferences.Instance.Player4 == 0)
			{
					Preferences.Instance.Score -= 4000;
					Preferences.Instance.Player4 += 1;
					priceObj.SetActive(false);
					buttonBuy.gameObject.SetActive(false);
					buttonSelect.gameObject.SetActive(true);
				}
				else
				{
					message.text = "Your current money (" + Preferences.Instance.Score + ") is less than the price";
					message.gameObject.SetActive(true);
					StartCoroutine(WaitToHideMessage());
				}
				break;
		}
	}

	/// <summary>
	/// Hides the message two seconds after it was shown, and each failed purchase starts its own
	/// timer.
	/// </summary>
	IEnumerator WaitToHideMessage()
	{
		yield return new WaitForSeconds (2f);
		message.gameObject.SetActive (false);
	}
}
