/*
 * Holds the player's progress, currency and social stats in memory and mirrors each change into
 * PlayerPrefs under a fixed key. Constructing the class runs LoadStats, which reads every key with
 * a default while canSaveFile is false. During that load the setters only fill the backing fields
 * and write nothing back. LoadStats then sets canSaveFile to true, and from then on every property
 * assignment is saved at once. Integer and string values use PlayerPrefs directly, while boolean
 * values go through PlayerPrefsX, and setting totalHappinessEarned after loading also pushes the
 * value to Facebook and a game service leaderboard.
 */
using UnityEngine;

using System;
using SmartLocalization;
using UnityEngine.UI;

/// <summary>
/// Marked [Serializable] so the backing fields can be serialized, while canSaveFile is excluded
/// with [NonSerialized] below.
/// </summary>
[System.Serializable]
public class PlayerDirector
{
    /// <summary>
    /// Backing fields for the properties below; each is paired with one PlayerPrefs key, and
    /// getters return the field without ever reading PlayerPrefs again.
    /// </summary>
    private string _userName;
    private int _gems;
    private int _happiness;
    private int _freeGifts;
    private int _gamesPlayed;

    /// <summary>
    /// Highest level reached per difficulty; maxLevelEasy and maxLevelMedium feed the unlock checks
    /// in modeMediumUnlocked and modeHardUnlocked.
    /// </summary>
    private int _maxLevelEasy;
    private int _maxLevelMedium;
    private int _maxLevelHard;

    /// <summary>
    /// Last level per difficulty, kept in fields and keys of their own, apart from the maximum
    /// values above.
    /// </summary>
    private int _lastLevelMedium;
    private int _lastLevelEasy;
    private int _lastLevelHard;

    private int _minigamesUnlocked;
    private int _totalHappinessEarned;
    private int _totalHappinessSpent;
    private int _minigamesPlayed;

    private int _totalGemsSpent;
    private int _totalGemsEarned;

    private int _maxStrek;

    private int _avatarsUnlocked;
    private int _itemsUnlocked;
    private int _accesoriesUnlocked;
    private int _scenesUnlocked;
    private int _partysCompleted;

    private bool _facebookConnected;
    private bool _facebookFollow;
    private bool _twitterFollow;
    private int _shareInvitations;
    private int _profilesCreated;

    private bool _doExplorer;

    private int _beachItems;

    private int _ramMinigames;
    private int _bitMinigames;
    private int _lightMinigames;

    /// <summary>
    /// Gate for every setter: while false, an assignment changes only the backing field and nothing
    /// is written to PlayerPrefs, and no scores are submitted.
    /// </summary>
    [NonSerialized]
    public bool canSaveFile;



    /// <summary>
    /// Loading happens in the constructor, so a new instance reflects the saved data and leaves
    /// canSaveFile true.
    /// </summary>
    public PlayerDirector()
    {
        LoadStats();
    }

    #region propiedades
    public string userName
    {
        get
        {
            return _userName;
        }

        // Updates the field first and writes to PlayerPrefs only when canSaveFile is true; every
        // setter below follows this order, so the in-memory value is current even when nothing is
        // saved.
        set
        {
            _userName = value;
            if (canSaveFile)
                PlayerPrefs.SetString("PLAYER_USERNAME", value);
        }
    }

    /// <summary>
    /// Current gem balance; ProcessPurchase in PurchaseDirector adds to it together with
    /// totalGemsEarned, and the setter applies no bounds, so any value given is stored as is.
    /// </summary>
    public int gems
    {
        get
        {
            return _gems;
        }

        set
        {
            _gems = value;
            if (canSaveFile)
                PlayerPrefs.SetInt("PLAYER_GEMS", value);
        }
    }

    public int happiness
    {
        get
        {
            return _happiness;
        }

        set
        {
            _happiness = value;
            if (canSaveFile)
                PlayerPrefs.SetInt("PLAYER_HAPPINESS", value);
        }
    }

    public int freeGifts
    {
        get
        {
            return _freeGifts;
        }

        set
        {
            _freeGifts = value;
            if (canSaveFile)
                PlayerPrefs.SetInt("PLAYER_FREEGIFTS", value);
        }
    }

    public int gamesPlayed
    {
        get
        {
            return _gamesPlayed;
        }

        set
        {
            _gamesPlayed = value;
            if (canSaveFile)
                PlayerPrefs.SetInt("PLAYER_GAMES_PLAYED", value);
        }
    }

    public int maxLevelEasy
    {
        get
        {
            return _maxLevelEasy;
        }

        set
        {
            _maxLevelEasy = value;
            if (canSaveFile)
                PlayerPrefs.SetInt("PLAYER_MAXLEVEL_EASY", value);
        }
    }

    public int maxLevelMedium
    {
        get
        {
            return _maxLevelMedium;
        }

        set
        {
            _maxLevelMedium = value;
            if (canSaveFile)
                PlayerPrefs.SetInt("PLAYER_MAXLEVEL_MEDIUM", value);
        }
    }

    public int maxLevelHard
    {
        get
        {
            return _maxLevelHard;
        }

        set
        {
            _maxLevelHard = value;
            if (canSaveFile)
                PlayerPrefs.SetInt("PLAYER_MAXLEVEL_HARD", value);
        }
    }

    /// <summary>
    /// Derived, not stored: true once maxLevelEasy reaches BalanceManager.maxLevelEasyUnlockMedium.
    /// Because the test is &gt;=, a maxLevelEasy equal to the threshold already unlocks, e.g. 12
    /// against a threshold of 12 gives true.
    /// </summary>
    public bool modeMediumUnlocked
    {
        get
        {
            return maxLevelEasy >= BalanceManager.maxLevelEasyUnlockMedium;
        }
    }

    /// <summary>
    /// Same rule for hard mode, but compared against maxLevelMedium, so hard only unlocks through
    /// progress in medium.
    /// </summary>
    public bool modeHardUnlocked
    {
        get
        {
            return maxLevelMedium >= BalanceManager.maxLevelMediumUnlockHard;
        }
    }



    public int lastLevelMedium
    {
        get
        {
            return _lastLevelMedium;
        }

        set
        {
            _lastLevelMedium = value;
            if (canSaveFile)
                PlayerPrefs.SetInt("PLAYER_LASTLEVEL_MEDIUM", value);
        }
    }

    public int lastLevelEasy
    {
        get
        {
            return _lastLevelEasy;
        }

        set
        {
            _lastLevelEasy = value;
            if (canSaveFile)
                PlayerPrefs.SetInt("PLAYER_LASTLEVEL_EASY", value);
        }
    }

    public int lastLevelHard
    {
        get
        {
            return _lastLevelHard;
        }

        set
        {
            _lastLevelHard = value;
            if (canSaveFile)
                PlayerPrefs.SetInt("PLAYER_LASTLEVEL_HARD", value);
        }
    }

    public int minigamesUnlocked
    {
        get
        {
            return _minigamesUnlocked;
        }

        set
        {
            _minigamesUnlocked = value;
            if (canSaveFile)
                PlayerPrefs.SetInt("PLAYER_MINIGAMES_UNLOCKED", value);
        }
    }

    public int totalHappinessEarned
    {
        get
        {
            return _totalHappinessEarned;
        }

        // When saving is on, each assignment writes the key, then submits the new total to
        // Facebook through GameManager.Instance.facebookDirector and to the "HappinessEarned"
        // leaderboard of UM_GameServiceManager. LoadStats assigns this while canSaveFile is false,
        // so loading never submits scores. Any later assignment does, even with an unchanged
        // value, and it needs GameManager.Instance.facebookDirector to be set by then.
        set
        {
            _totalHappinessEarned = value;
            if (canSaveFile)
            {
                PlayerPrefs.SetInt("PLAYER_HAPPINESS_EARNED", value);

                GameManager.Instance.facebookDirector.SubmitBestScoreFacebook(value);
                SA.Common.Pattern.Singleton<UM_GameServiceManager>.Instance.SubmitScore("HappinessEarned", value);
            }
        }
    }

    public int totalHappinessSpent
    {
        get
        {
            return _totalHappinessSpent;
        }

        set
        {
            _totalHappinessSpent = value;
            if (canSaveFile)
                PlayerPrefs.SetInt("PLAYER_HAPPINESS_SPENT", value);
        }
    }

    public int minigamesPlayed
    {
        get
        {
            return _minigamesPlayed;
        }

        set
        {
            _minigamesPlayed = value;
            if (canSaveFile)
                PlayerPrefs.SetInt("PLAYER_MINIGAMES_PLAYED", value);
        }
    }

    /// <summary>
    /// Gemas gastadas en total
    /// </summary>
    public int totalGemsSpent
    {
        get
        {
            return _totalGemsSpent;
        }

        set
        {
            _totalGemsSpent = value;
            // The key is spelled PLAYER_GEMS_SPENTS here and in LoadStats; both must change
            // together, or the saved total reads back as the default 0.
            if (canSaveFile)
                PlayerPrefs.SetInt("PLAYER_GEMS_SPENTS", value);
        }
    }

    public int totalGemsEarned
    {
        get
        {
            return _totalGemsEarned;
        }

        set
        {
            _totalGemsEarned = value;
            if (canSaveFile)
                PlayerPrefs.SetInt("PLAYER_GEMS_EARNED", value);
        }
    }

    public int maxStrek
    {
        get
        {
            return _maxStrek;
        }

        set
        {
            _maxStrek = value;
            // The key PLAYER_MAXSTREAK is spelled differently from the property name; LoadStats
            // reads the same key, so keep the two in step.
            if (canSaveFile)
                PlayerPrefs.SetInt("PLAYER_MAXSTREAK", value);
        }
    }

    public int avatarsUnlocked
    {
        get
        {
            return _avatarsUnlocked;
        }

        set
        {
            _avatarsUnlocked = value;
            if (canSaveFile)
                PlayerPrefs.SetInt("PLAYER_AVATARS_UNLOCKED", value);
        }
    }

    public int itemsUnlocked
    {
        get
        {
            return _itemsUnlocked;
        }

        set
        {
            _itemsUnlocked = value;
            if (canSaveFile)
                PlayerPrefs.SetInt("PLAYER_ITEMS_UNLOCKED", value);
        }
    }

    public int accesoriesUnlocked
    {
        get
        {
            return _accesoriesUnlocked;
        }

        set
        {
            _accesoriesUnlocked = value;
            if (canSaveFile)
                PlayerPrefs.SetInt("PLAYER_ACCESORIES_UNLOCKED", value);
        }
    }

    public int scenesUnlocked
    {
        get
        {
            return _scenesUnlocked;
        }

        set
        {
            _scenesUnlocked = value;
            if (canSaveFile)
                PlayerPrefs.SetInt("PLAYER_SCENES_UNLOCKED", value);
        }
    }

    public int partysCompleted
    {
        get
        {
            return _partysCompleted;
        }

        set
        {
            _partysCompleted = value;
            if (canSaveFile)
                PlayerPrefs.SetInt("PLAYER_PARTIES_COMPLETED", value);
        }
    }

    /// <summary>
    /// The boolean properties store through PlayerPrefsX.SetBool and are read back with
    /// PlayerPrefsX.GetBool in LoadStats, so both sides of a key stay on PlayerPrefsX.
    /// </summary>
    public bool facebookConnected
    {
        get
        {
            return _facebookConnected;
        }
        set
        {
            _facebookConnected = value;
            if (canSaveFile)
                PlayerPrefsX.SetBool("PLAYER_FACEBOOK_CONNECTED", value);
        }
    }

    public bool facebookFollow
    {
        get
        {
            return _facebookFollow;
        }
        set
        {
            _facebookFollow = value;
            if (canSaveFile)
                PlayerPrefsX.SetBool("PLAYER_FACEBOOK_FOLLOW", value);
        }
    }

    public bool twitterFollow
    {
        get
        {
            return _twitterFollow;
        }
        set
        {
            _twitterFollow = value;
            if (canSaveFile)
                PlayerPrefsX.SetBool("PLAYER_TWITTER_FOLLOW", value);
        }
    }

    public int shareInvitations
    {
        get
        {
            return _shareInvitations;
        }
        set
        {
            _shareInvitations = value;
            if (canSaveFile)
                PlayerPrefs.SetInt("PLAYER_SHARE_INVITATIONS", value);
        }
    }

    public int profilesCreated
    {
        get
        {
            return _profilesCreated;
        }
        set
        {
            _profilesCreated = value;
            if (canSaveFile)
                PlayerPrefs.SetInt("PLAYER_PROFILES_CREATED", value);
        }
    }

    public bool doExplorer
    {
        get
        {
            return _doExplorer;
        }

        set
        {
            _doExplorer = value;
            if (canSaveFile)
                PlayerPrefsX.SetBool("PLAYER_DO_EXPLORER", value);
        }
    }

    public int beachItems
    {
        get
        {
            return _beachItems;
        }

        set
        {
            _beachItems = value;
            if (canSaveFile)
                PlayerPrefs.SetInt("PLAYER_BEACH_ITEMS", value);
        }
    }

    /// <summary>
    /// Per-group minigame counts; a fresh save starts ram and bit at 5 and light at 0, the defaults
    /// passed in LoadStats.
    /// </summary>
    public int ramMinigames
    {
        get
        {
            return _ramMinigames;
        }

        set
        {
            _ramMinigames = value;
            if (canSaveFile)
                PlayerPrefs.SetInt("PLAYER_RAM_MINIGAMES", value);
        }
    }

    public int bitMinigames
    {
        get
        {
            return _bitMinigames;
        }

        set
        {
            _bitMinigames = value;
            if (canSaveFile)
                PlayerPrefs.SetInt("PLAYER_BIT_MINIGAMES", value);
        }
    }

    public int lightMinigames
    {
        get
        {
            return _lightMinigames;
        }

        set
        {
            _lightMinigames = value;
            if (canSaveFile)
                PlayerPrefs.SetInt("PLAYER_LIGHT_MINIGAMES", value);
        }
    }
    #endregion

    #region Load & Save
    /// <summary>
    /// Inizializa los datos del jugador o recupera sus datos de la memoria
    /// </summary>
    private void LoadStats()
    {
        // Logs the persistent data folder each time a PlayerDirector is constructed.
        Debug.Log(Application.persistentDataPath);
        //Al inicio se establece en false, para asignarle inmediantamente unos valores por defecto, y evitar que tenga valores null
        canSaveFile = false;

        //CREACION DE STATS DE JUGADOR POR DEFECTO
        userName = PlayerPrefs.GetString("PLAYER_USERNAME", "UserName");
        // Each read passes a default that is used when the key is absent, so a fresh install
        // starts with 0 gems, happiness and gifts; with saving off, these defaults are not written
        // back yet.
        gems = PlayerPrefs.GetInt("PLAYER_GEMS", 0);
        happiness = PlayerPrefs.GetInt("PLAYER_HAPPINESS", 0);
        freeGifts = PlayerPrefs.GetInt("PLAYER_FREEGIFTS", 0);
        gamesPlayed = PlayerPrefs.GetInt("PLAYER_GAMES_PLAYED", 0);

        maxLevelEasy = PlayerPrefs.GetInt("PLAYER_MAXLEVEL_EASY", 0);
        maxLevelMedium = PlayerPrefs.GetInt("PLAYER_MAXLEVEL_MEDIUM", 0);
        maxLevelHard = PlayerPrefs.GetInt("PLAYER_MAXLEVEL_HARD", 0);

        lastLevelMedium = PlayerPrefs.GetInt("PLAYER_LASTLEVEL_MEDIUM", 0);
        lastLevelEasy = PlayerPrefs.GetInt("PLAYER_LASTLEVEL_EASY", 0);
        lastLevelHard = PlayerPrefs.GetInt("PLAYER_LASTLEVEL_HARD", 0);

        // minigamesUnlocked defaults to 10 and scenesUnlocked (below) to 1, so a new player starts
        // with those counts rather than zero.
        minigamesUnlocked = PlayerPrefs.GetInt("PLAYER_MINIGAMES_UNLOCKED", 10);

        totalHappinessEarned = PlayerPrefs.GetInt("PLAYER_HAPPINESS_EARNED", 0);
        totalHappinessSpent = PlayerPrefs.GetInt("PLAYER_HAPPINESS_SPENT", 0);
        minigamesPlayed = PlayerPrefs.GetInt("PLAYER_MINIGAMES_PLAYED", 0);

        totalGemsSpent = PlayerPrefs.GetInt("PLAYER_GEMS_SPENTS", 0);
        totalGemsEarned = PlayerPrefs.GetInt("PLAYER_GEMS_EARNED", 0);

        maxStrek = PlayerPrefs.GetInt("PLAYER_MAXSTREAK", 0);

        avatarsUnlocked = PlayerPrefs.GetInt("PLAYER_AVATARS_UNLOCKED", 0);
        itemsUnlocked = PlayerPrefs.GetInt("PLAYER_ITEMS_UNLOCKED", 0);
        accesoriesUnlocked = PlayerPrefs.GetInt("PLAYER_ACCESORIES_UNLOCKED", 0);
        scenesUnlocked = PlayerPrefs.GetInt("PLAYER_SCENES_UNLOCKED", 1);
        partysCompleted = PlayerPrefs.GetInt("PLAYER_PARTIES_COMPLETED", 0);

        // Booleans are read with PlayerPrefsX.GetBool to match the PlayerPrefsX.SetBool calls in
        // their setters.
        facebookConnected = PlayerPrefsX.GetBool("PLAYER_FACEBOOK_CONNECTED", false);
        facebookFollow = PlayerPrefsX.GetBool("PLAYER_FACEBOOK_FOLLOW", false);
        twitterFollow = PlayerPrefsX.GetBool("PLAYER_TWITTER_FOLLOW", false);
        shareInvitations = PlayerPrefs.GetInt("PLAYER_SHARE_INVITATIONS", 0);
        profilesCreated = PlayerPrefs.GetInt("PLAYER_PROFILES_CREATED", 0);

        doExplorer = PlayerPrefsX.GetBool("PLAYER_DO_EXPLORER", false);

        beachItems = PlayerPrefs.GetInt("PLAYER_BEACH_ITEMS", 0);

        ramMinigames = PlayerPrefs.GetInt("PLAYER_RAM_MINIGAMES", 5);
        bitMinigames = PlayerPrefs.GetInt("PLAYER_BIT_MINIGAMES", 5);
        lightMinigames = PlayerPrefs.GetInt("PLAYER_LIGHT_MINIGAMES", 0);


        // Raised only after every field is filled, so from here on each property assignment
        // persists immediately.
        canSaveFile = true;

        // These unlock flags are written as true on every construction, whatever was saved before;
        // their keys have no fields in this class.
        PlayerPrefsX.SetBool("R2Single_UNLOCKED", true);
        PlayerPrefsX.SetBool("R4Single_UNLOCKED", true);
        PlayerPrefsX.SetBool("R7Single_UNLOCKED", true);
        PlayerPrefsX.SetBool("B2Single_UNLOCKED", true);
        PlayerPrefsX.SetBool("B3Single_UNLOCKED", true);
        PlayerPrefsX.SetBool("B5Single_UNLOCKED", true);
        PlayerPrefsX.SetBool("B3Versus_UNLOCKED", true);
        PlayerPrefsX.SetBool("B1Cooperative_UNLOCKED", true);


    }

    #endregion
}
