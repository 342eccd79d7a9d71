/*
 * Shows the current level's story text in a panel that slides in while time is frozen, and resumes
 * time once the panel slides out. In levels 4 and 8 it also runs a countdown from 02:59 that ticks
 * once per second and calls GameManager.LevelComplete when it runs out.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class Story : MonoBehaviour {
		
	public string[] stories;

	public GameObject instructionsPanel;
	public GameObject instructionsChild;
	public Text txtStory;

    public Text minuts;
    public Text seconds;
    public GameObject timer;

    private int minutsCounter;
    private int secondsCounter;
	
	void Start(){
		ShowInstructions ();

        if ((Preferences.Instance.LevelNo == 4) || (Preferences.Instance.LevelNo == 8))
        {
			timer.SetActive (true);
			minutsCounter = 2;
            minuts.text = "0" + minutsCounter.ToString();
			secondsCounter = 59;
			seconds.text = secondsCounter.ToString();
			InvokeRepeating ("StartTimer", 0.0f, 1.00f);
		}
	}

    public void ShowInstructions()
    {
        Time.timeScale = 0f;
        instructionsPanel.SetActive(true);
        txtStory.text = stories[Preferences.Instance.LevelNo-1];
        print(stories[Preferences.Instance.LevelNo-1]);
        // SetUpdate(true) runs the tween on unscaled time, so it still animates while timeScale is
        // 0.
        instructionsChild.transform.DOLocalMoveX(0, 0.5f).SetEase(Ease.OutBounce).SetUpdate(true);
    }

    public void HidInstructions()
    {
        instructionsChild.transform.DOLocalMoveX(-900, 0.5f).SetUpdate(true).OnComplete(()=>
                                                                            {
                                                                                instructionsPanel.SetActive(false);
                                                                                Time.timeScale = 1f;
        });
    }
	
	
	
	public void StartTimer(){
		secondsCounter--;
		
		// Pads to two digits, so 9 shows as 09.
		if (secondsCounter < 10){
			seconds.text = "0" + secondsCounter.ToString();
		}else {
			seconds.text = secondsCounter.ToString();
		}
		
		// Past 0, the seconds reset to 59 and the minutes drop by one, so each minute lasts 60
		// ticks.
		if (secondsCounter < 0){
			secondsCounter = 59;
			seconds.text = secondsCounter.ToString();
			
			minutsCounter--;
            minuts.text = "0" + minutsCounter.ToString();
			
			// Minutes drop below zero on the 180th tick from 02:59: 60 ticks each for the minute
			// counter values 2, 1 and 0.
			if (minutsCounter < 0){
				timer.SetActive (false);
				CancelInvoke("StartTimer");
				FindObjectOfType<GameManager>().LevelComplete();
			}
		}
	}
}
