/*
 * Keeps game settings and progress in one shared instance backed by PlayerPrefs. Values are loaded
 * when the instance is created, and every property setter stores the new value and then writes all
 * nine keys. Gameplay code reads and updates LevelNo, Score, UnlockLevel, PlayerNo and Sound
 * through Instance.
 */
using UnityEngine;

public class Preferences : MonoBehaviour {
    
    private static Preferences _instance;

    private int _score = 0;

    private int _player1 = 0;
    private int _player2 = 0;
    private int _player3 = 0;
    private int _player4 = 0;

    private int _sound = 1;

    private int _levelNo = 1;
    private int _playerNo = 1;
    private int _unlockLevel = 1;

    /// <summary>
    /// Constructor
    /// </summary>
    private Preferences()
    {
        Load();
    }

    /// <summary>
    /// Global Accessor
    /// </summary>
    public static Preferences Instance
    {
        get
        {
            // The instance is created on first access and reused after that, so stored values are
            // read from PlayerPrefs only then or after Reset.
            if (_instance == null)
            {
                _instance = new Preferences();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Loads all the settings from storage
    /// </summary>
    private void Load()
    {
        // The default for the sound key is 1, meaning on.
        _sound = PlayerPrefs.GetInt("_sound: ", 1);
        // Missing keys fall back to defaults: level, player and unlock level start at 1, and score
        // and the Player1–4 values start at 0.
        _levelNo = PlayerPrefs.GetInt("LevelNo", 1);
        _playerNo = PlayerPrefs.GetInt("PlayerNo", 1);
        _score = PlayerPrefs.GetInt("Score", 0);
        _player1 = PlayerPrefs.GetInt("Player1", 0);
        _player2 = PlayerPrefs.GetInt("Player2", 0);
        _player3 = PlayerPrefs.GetInt("Player3", 0);
        _player4 = PlayerPrefs.GetInt("Player4", 0);
        _unlockLevel = PlayerPrefs.GetInt("UnlockLevel", 1);
    }

    private void Save()
    {
        // These key strings must match those in Load exactly, or saved values would not be read
        // back.
        PlayerPrefs.SetInt("_sound: ", _sound);
        PlayerPrefs.SetInt("LevelNo", _levelNo);
        PlayerPrefs.SetInt("PlayerNo", _playerNo);
        PlayerPrefs.SetInt("Score", _score);
        PlayerPrefs.SetInt("Player1", _player1);
        PlayerPrefs.SetInt("Player2", _player2);
        PlayerPrefs.SetInt("Player3", _player3);
        PlayerPrefs.SetInt("Player4", _player4);
        PlayerPrefs.SetInt("UnlockLevel", _unlockLevel);

    }

    /// <summary>
    /// Deletes all the calue in PlayerPrefs
    /// </summary>
    public void Reset()
    {
        // After storage is cleared, Load reapplies the defaults, so the in-memory values match the
        // empty store: level 1 and score 0.
        PlayerPrefs.DeleteAll();
        PlayerPrefs.Save();
        Load();
    }
    
    public int Sound
    {
        get { return _sound; }
        set { _sound = value; Save(); }
    }

    public int LevelNo
    {
        get { return _levelNo; }
        set { _levelNo = value; Save(); }
    }

    public int PlayerNo
    {
        get { return _playerNo; }
        set { _playerNo = value; Save(); }
    }

    public int Score
    {
        get { return _score; }
        // Score += n reads the value, adds to it and calls this setter, so each point award writes
        // all keys to PlayerPrefs.
        set { _score = value; Save(); }
    }

    public int Player1
    {
        get { return _player1; }
        set { _player1 = value; Save(); }
    }

    public int Player2
    {
        get { return _player2; }
        set { _player2 = value; Save(); }
    }

    public int Player3
    {
        get { return _player3; }
        set { _player3 = value; Save(); }
    }
    
    public int Player4
    {
        get { return _player4; }
        set { _player4 = value; Save(); }
    }

    public int UnlockLevel
    {
        get { return _unlockLevel; }
        set { _unlockLevel = value; Save(); }
    }
}
