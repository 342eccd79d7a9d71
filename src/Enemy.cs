/*
 * Tracks an enemy car's health; once damage brings it to zero or below, it adds 100 points in
 * levels 5 and 9 or 50 otherwise, spawns a wreck removed after five seconds, destroys itself,
 * reports the kill to Player.EnemiesCounter and runs the game at four times speed.
 */
using UnityEngine;
using System.Collections;

public class Enemy : MonoBehaviour {
	public GameObject destroyBody;
	public float health = 100f;
	public bool playerDestroyed = false;
	
	public void DamageEnemy(float damage) {

		health -= damage;

		if (health <= 0){
            if (Preferences.Instance.LevelNo == 5 || Preferences.Instance.LevelNo == 9)
			{
				Preferences.Instance.Score += 100;
			}
			else
			{
				Preferences.Instance.Score += 50;
			}
            FindObjectOfType<Player>().txtScore.text = Preferences.Instance.Score.ToString();

			GameObject body = Instantiate (destroyBody, gameObject.transform.position, Quaternion.identity)as GameObject;
			Destroy(body, 5f);

			Destroy(gameObject);
			
			FindObjectOfType<Player>().EnemiesCounter();

            Time.timeScale = 4f;
            StartCoroutine(WaitToTimeScale());
		}
	}

    IEnumerator WaitToTimeScale(){
        yield return new WaitForSeconds(2f);
        Time.timeScale = 1;
    }
}
