/*
 * Handles the player car's collisions, health and scoring. A crash with an Enemy-tagged car
 * compares the two RCC speeds. If the player is as fast or faster, it damages the enemy and earns
 * points with one second of slow motion; otherwise the player loses health. At zero health it sets
 * every enemy's AI to waypoint following, spawns a wreck, destroys itself and calls
 * GameManager.GameOver. Enemy calls EnemiesCounter on each kill, and the last kill triggers
 * LevelComplete. Coins add 50 points.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Player : MonoBehaviour {
	
	public Slider healthSlider;
	public GameObject destroyBody;
	public GameObject sparking;
    public GameManager GM;
    
    public Text txtScore;

	public float health = 100f;

	private float mySpeed;
	private float enemySpeed;
	
	private GameObject[] enemies;
	private int enemyCount;
	
	// Use this for initialization
	void Start () {
		
        txtScore.text = Preferences.Instance.Score.ToString();

		// The count is taken once at start and only goes down through EnemiesCounter.
		enemyCount = GameObject.FindGameObjectsWithTag("Enemy").Length;
		
		healthSlider.maxValue = health;
	}
	
	void OnCollisionEnter (Collision other) {
		
		ContactPoint contact = other.contacts[0];
		
		// Spawn a explosion where the players collision with other object happens.
		GameObject spark = Instantiate (sparking, contact.point, Quaternion.identity) as GameObject;
		Destroy (spark, 1f);
		
		
		if ((other.gameObject.tag == "Enemy")){
			
            // In levels 4 and 8 any enemy hit is fatal, and the countdown is stopped so it cannot
            // also complete the level; the wrecked car deals no damage and takes no more.
            if (Preferences.Instance.LevelNo == 4 || Preferences.Instance.LevelNo == 8)
			{
				health = 0;
				DamagePlayer(100f);
				Story story = FindObjectOfType<Story>();
				if (story != null)
					story.CancelInvoke("StartTimer");
				return;
			}
            else if (Preferences.Instance.LevelNo == 5 || Preferences.Instance.LevelNo == 9)
			{
				other.gameObject.GetComponent<RCC_CarControllerV3>().canControl = true;
				other.gameObject.isStatic = false;
			}
			
			mySpeed = gameObject.GetComponent<RCC_CarControllerV3>().speed;
			enemySpeed = other.gameObject.GetComponent<RCC_CarControllerV3>().speed;
			
			// Ties go to the player. At 30 against 20 the player is in the 5–50 band, so the enemy
			// takes 20 damage and the score rises by 5; at 60 the player is outside the band, so
			// the enemy takes 10 and the score rises by 4.
			if (mySpeed >= enemySpeed){
				if( mySpeed >= 5 && mySpeed <= 50){
					other.gameObject.GetComponent<Enemy>().DamageEnemy (20f);
					Preferences.Instance.Score += 5;
                    txtScore.text = Preferences.Instance.Score.ToString();
					Time.timeScale = 0.4f;
					StartCoroutine (FinishSlowMotion ());
				}else{
					other.gameObject.GetComponent<Enemy>().DamageEnemy (10f);
					Preferences.Instance.Score += 4;
					txtScore.text = Preferences.Instance.Score.ToString();
					Time.timeScale = 0.4f;
					StartCoroutine (FinishSlowMotion ());
				}
				
			}else{
				// The player is hurt only when strictly slower: 5 damage if the enemy's speed is
				// within 5–50, else 3.
				if(enemySpeed >= 5 && enemySpeed <= 50){
					DamagePlayer (5f);
				}else{
					DamagePlayer (3f);
				}
			}

            print("Time Scla: " + Time.timeScale);

		}
	}
	IEnumerator FinishSlowMotion(){
		yield return new WaitForSeconds (1f);
		Time.timeScale = 1;
	}
	
	public void DamagePlayer(float damage){
		
		health -= damage;
		healthSlider.value = health;
		// Health may already be zero, as in levels 4 and 8, and any further damage still takes
		// this game-over path.
		if (health <= 0) {
			
			enemies = GameObject.FindGameObjectsWithTag("Enemy");
			
			foreach (GameObject enemy in enemies) {
				enemy.GetComponent<RCC_AICarController>()._AIType = RCC_AICarController.AIType.FollowWaypoints;
			}

            Instantiate (destroyBody, gameObject.transform.position, Quaternion.identity);
			Destroy (gameObject);
			GM.GameOver();
		}
	}
	
	public void EnemiesCounter(){
        enemyCount--;
        if (enemyCount <= 0)
            GM.LevelComplete();

    }
	
	void OnTriggerEnter (Collider other) {
		
		if(other.gameObject.tag == "Coin"){
			other.gameObject.SetActive(false);
			Preferences.Instance.Score += 50;
			txtScore.text = Preferences.Instance.Score.ToString();
			// The coin is deactivated rather than destroyed, so this coroutine can re-enable the
			// same object three seconds later.
			StartCoroutine(WaitToActiveCoin(other.gameObject));
		}
	}
	
	IEnumerator WaitToActiveCoin(GameObject other){
		yield return new WaitForSeconds (3f);
		other.SetActive (true);
	}
}
