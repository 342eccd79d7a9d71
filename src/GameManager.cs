/*
 * Runs a level's flow. It freezes time on Awake, enables the car chosen in Preferences at a random
 * spawn point, and points the camera and waypoint container at that car. It then switches between
 * the gameplay, pause, game-over and level-complete panels. Play code calls GameOver and
 * LevelComplete, and each waits three seconds before freezing time and showing its panel. Button
 * handlers play a click sound and then toggle time and panels, reload a scene or forward to
 * AdCaller.
 */
using UnityEngine;
using System.Collections;



public class GameManager : MonoBehaviour {

    public GameObject[] players;
    public Transform[] playerSpwans;

    public GameObject dailGamePlay;
    public GameObject dailPause;
    public GameObject dailLevelComplete;
    public GameObject dailGameOver;

    public GameObject nextButton;

    public AudioSource audioSource;
    public AudioClip buttonSound;

    public LevelManager levelManager;

    private int randomNumber;
    private bool isCompleted = false;

    void Awake(){
        // Freezing here keeps the scene still before any Start runs; play resumes only when code
        // sets timeScale above zero, such as Story.HidInstructions or BtnResume.
        Time.timeScale = 0f;
    }

	void Start () {
        randomNumber = Random.Range(0, playerSpwans.Length);

        for (int i = 0; i <= players.Length; i++ )
        {
            // PlayerNo is 1-based, so PlayerNo 2 activates and places players[1].
            if (i == (Preferences.Instance.PlayerNo - 1))
            {
                players[i].SetActive(true);
                players[i].transform.position = playerSpwans[randomNumber].transform.position;
                players[i].transform.rotation = playerSpwans[randomNumber].transform.rotation;
                FindObjectOfType<RCC_Camera>().playerCar = players[i].transform;
                FindObjectOfType<RCC_AIWaypointsContainer>().target = players[i].transform;    
            }
        }
        
        dailGamePlay.SetActive(true);
        
        // Sound is stored as 1 for on; any other value pauses all audio through AudioListener.
        if(Preferences.Instance.Sound == 1){
            AudioListener.pause = false;
        }else{
            AudioListener.pause = true;
        }
        
        AdCaller.instance.HideBanner();
        AdCaller.instance.ShowInterestitial();
    }

    #region "Buttons Functions"
    public void BtnPause()
    {
        Time.timeScale = 0f;
        audioSource.PlayOneShot(buttonSound);
        dailGamePlay.SetActive(false);
        dailPause.SetActive(true);
        AdCaller.instance.ShowVideoAd();
        AdCaller.instance.ShowBanner();
    }

    public void BtnResume()
    {
        audioSource.PlayOneShot(buttonSound);
        Time.timeScale = 1f;
        dailGamePlay.SetActive(true);
        dailPause.SetActive(false);
        AdCaller.instance.HideBanner();

    }

    public void BtnMainMenu()
    {
        audioSource.PlayOneShot(buttonSound);
        Time.timeScale = 1f;
        Application.LoadLevel("MainMenu");
    }
    #endregion

    
    
    public void GameOver()
    {
        // Once LevelComplete has set isCompleted, a later crash does not replace the win with a
        // game-over panel.
        if(isCompleted)
            return;

        print("Game Over Function");
        StartCoroutine(WaitInGameOver());
    }
    
    IEnumerator WaitInGameOver(){
        // WaitForSeconds counts scaled time, so slow motion or fast-forward set by Player or Enemy
        // changes how long this wait really takes.
        yield return new WaitForSeconds(3f);
        audioSource.volume = 50;
        Time.timeScale = 0f;
        dailGamePlay.SetActive(false);
        dailGameOver.SetActive(true);
        AdCaller.instance.ShowVideoAd();
        AdCaller.instance.ShowBanner();
    }
    
    public void LevelComplete()
    {
        print("Level Complete Function");
        isCompleted = true;
        StartCoroutine(WaitInLevelComplete());
        // Only finishing the highest unlocked level unlocks another; replaying an earlier level
        // leaves UnlockLevel alone. With LevelNo 10 and UnlockLevel 10, UnlockLevel becomes 11.
        if ((Preferences.Instance.LevelNo == Preferences.Instance.UnlockLevel) && (Preferences.Instance.LevelNo <= 10))
        {
            Preferences.Instance.UnlockLevel++;
        }
        // Level 10 is treated as the last, so its complete panel offers no Next button.
        if (Preferences.Instance.LevelNo == 10)
        {
            nextButton.SetActive(false);
        }
    }
    IEnumerator WaitInLevelComplete(){
        yield return new WaitForSeconds(3f);
        Time.timeScale = 0f;
        dailLevelComplete.SetActive(true);
        dailGamePlay.SetActive(false);
        AdCaller.instance.ShowVideoAd();
        AdCaller.instance.ShowBanner();
    }

    #region "Buttons"

    public void BtnReplay()
    {
        audioSource.PlayOneShot(buttonSound);
        Application.LoadLevel(Application.loadedLevel);
    }
    public void BtnNext()
    {
        audioSource.PlayOneShot(buttonSound);
        // The LevelNo setter saves at once, so the reloaded scene reads the new level in
        // LevelManager and Story.
        Preferences.Instance.LevelNo++;
        Application.LoadLevel(Application.loadedLevel);
    }
    public void BtnMoreGames()
    {
        audioSource.PlayOneShot(buttonSound);
        AdCaller.instance.MoreGames();
    }
    public void BtnRateGame()
    {
        audioSource.PlayOneShot(buttonSound);
        AdCaller.instance.RateUsRUL();
    }
    public void BtnGamil()
    {
        audioSource.PlayOneShot(buttonSound);
        AdCaller.instance.Gmail();
    }
    public void BtnFaceBook()
    {
        audioSource.PlayOneShot(buttonSound);
        AdCaller.instance.FaceBook();
    }
    public void BtnTwitter()
    {
        audioSource.PlayOneShot(buttonSound);
        AdCaller.instance.Twitter();
    }
    #endregion

}
