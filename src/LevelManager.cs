/*
 * Enables the level object for the 1-based level number from Preferences. When testing is on, it
 * uses testLevel instead and also saves that number as LevelNo, so later reads of LevelNo see it.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour {

    public GameObject[] levels;

    [Header("Only for testing leves")]
    public bool testing = false;
    public int testLevel = 1;
    private int curLevel = 1;

    void Start () {
        
        if (testing)
        {
            curLevel = testLevel;
            levels[curLevel - 1].SetActive(true);
            Preferences.Instance.LevelNo = curLevel;
        }
        else
        {
            curLevel = Preferences.Instance.LevelNo;
            levels[curLevel-1].SetActive(true);
        }
    }
}
