/*
 * Runs one popup object that hosts several message panels: plain message, gem purchase, rating
 * prompt, language change, best score, achievement, costume share and multiplayer exit. Each Show
 * method prepares its widget and calls ShowStandard, which records the type, hides every panel and
 * reveals the one whose list index equals the enum value. OnOk closes any of them and uses the
 * remembered type and rate flag to report dismissals to analytics. The share handlers build
 * localized text with a store link and pass it, together with an image, to the share utility.
 */
using UnityEngine;
using System.Collections.Generic;

public class PanelShowMessage : MonoBehaviour {

    /// <summary>
    /// The order of these values is significant: each value's integer is used as an index into
    /// listPanels.
    /// </summary>
    public enum TypePanel
    {
        ShowMessage,
        BuyMessage,
        Rate,
        ChangeLanguage,
        BestScore,
        Achievement,
        Costumes,
        ExitMultiplayer
    }    

    [Header("SHOW MESSAGE")]
    public UILabel labMessage;

    [Header("BUY GEMS")]
    public ItemShop item1;
    public ItemShop item2;
    public ItemShop item3;

    [Header("WIDGETS")]
    public ChangeLanguage widgetChangeLanguage;
    public ShareCustomImage widgetAchievement;
    public ShareCustomImage widgetCostumes;

    /// <summary>
    /// Must list the panel widgets in TypePanel order, with eight entries from ShowMessage at 0 to
    /// ExitMultiplayer at 7.
    /// </summary>
    public List<UIWidget> listPanels;
    public Texture2D imageBestScore;
    public List<UISprite> listShareIcons;    

    /// <summary>
    /// True while the rating prompt is open, so the dismissal is reported once, either by OnOk or
    /// by OnRate.
    /// </summary>
    bool rateShowed;
    
    /// <summary>
    /// Keeps the last shown type even after Hide, and OnOk reads it to decide whether to report a
    /// share dismissal.
    /// </summary>
    private TypePanel currentType;

    private void ShowStandard(TypePanel type)
    {
        currentType = type;
        this.gameObject.SetActive(true);

        foreach (UIWidget panel in listPanels)
            panel.gameObject.SetActive(false);        

        // The chosen panel is shown after all panels are hidden, so exactly one panel is visible,
        // then given a punch-scale bounce for one second.
        listPanels[(int)type].gameObject.SetActive(true);
        iTween.PunchScale(listPanels[(int)type].gameObject, Vector3.one * 0.5f, 1f   );
    }

    /// <summary>
    /// Returns the localized join line, a newline and the store page link, which every share
    /// message appends.
    /// </summary>
    private string CreateJoinText()
    {
        string txt = SmartLocalization.LanguageManager.Instance.GetTextValue("MShare_Join") + "\n";
        txt += "https://play.google.com/store/apps/details?id=com.example.partygame";
        return txt;
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

    public void ShowMessage(string msg)
    {
        labMessage.text = msg;
        ShowStandard(TypePanel.ShowMessage);
    }

    public void ShowBuyGems()
    {
        item1.Setup();
        item2.Setup();
        item3.Setup();        
        ShowStandard(TypePanel.BuyMessage);
    }

    public void ShowRate()
    {
        // The flag defaults to true when unset, so the prompt keeps appearing until OnRate stores
        // false.
        if (PlayerPrefsX.GetBool("SHOW_RATE", true))
        {
            Debug.Log("Show Rate");
            rateShowed = true;            
            ShowStandard(TypePanel.Rate);
        }
    }

    public void ShowChangeLanguage()
    {
        ShowStandard(TypePanel.ChangeLanguage);
    }

    public void OnOk()
    {
        AudioManager.Instance.soundController.PsUiTouch();
        Hide();
        // Clearing the flag here keeps a later OnOk on another panel from reporting the rating
        // prompt again.
        if(rateShowed)
        {
            rateShowed = false;
            AnaliticsManager.RateUsPanel(false);
        }  
        
        // Only the three share panels report a dismissal, using the enum name as the panel label.
        if(currentType == TypePanel.Achievement || currentType == TypePanel.BestScore || currentType == TypePanel.Costumes )
        {
            AnaliticsManager.SharePanel(currentType.ToString(), false);
        }
    }

    public void OnRate()
    {
        AudioManager.Instance.soundController.PsUiTouch();
        // Stores false so ShowRate never opens the prompt again on this device.
        PlayerPrefsX.SetBool("SHOW_RATE", false);        
        AnaliticsManager.RateUsPanel(true);
        // Cleared before OnOk so that OnOk does not also report a dismissal after the acceptance
        // was logged.
        rateShowed = false;
        OnOk();
        AndroidNativeUtility.OpenAppRatingPage("market://details?id=com.example.partygame");
    }

    public void ShowBestScore()
    {
        ShowStandard(TypePanel.BestScore);
    }

    public void ShowAchievement(string idAchievement)
    {
        widgetAchievement.Setup("AvatarsAchievements", idAchievement);
        ShowStandard(TypePanel.Achievement);
    }

    public void ShowCostumes(string idCostumes)
    {
        widgetCostumes.Setup("CostumesItems", idCostumes);
        ShowStandard(TypePanel.Costumes);
    }    

    public void ShowExitMultiplayer()
    {
        ShowStandard(TypePanel.ExitMultiplayer);
    }

    /// <summary>
    /// OnOk hides the popup first, then the go-home event fires and the round panel transitions to
    /// the main menu.
    /// </summary>
    public void OnExitMultiplayer()
    {        
        AudioManager.Instance.soundController.PsUiTouch();
        OnOk();
        EventsManager.CastGoHome();
        TransitionManager.Instance.ShowTranstion(GameManager.Instance.multiGameDirector.panelMultiGameScene.panelMultiInfoRound.panel, GameManager.Instance.menuDirector.panelMainMenu.panel, TransitionManager.TypeTransition.SlideNormal, 0f);
    }

    public void OnShareBestScore()
    {
        AudioManager.Instance.soundController.PsUiTouch();
        AnaliticsManager.SharePanel(TypePanel.BestScore.ToString(), true);
        string txt = string.Empty;

        // If the difficulty matches none of the three, txt stays empty and the message ends with
        // "()".
        if (GameManager.Instance.difficultyMode == Structs.DifficultyMode.Easy)
            txt = SmartLocalization.LanguageManager.Instance.GetTextValue("MMain_Easy");
        else if (GameManager.Instance.difficultyMode == Structs.DifficultyMode.Medium)
            txt = SmartLocalization.LanguageManager.Instance.GetTextValue("MMain_Medium");
        else if (GameManager.Instance.difficultyMode == Structs.DifficultyMode.Hard)
            txt = SmartLocalization.LanguageManager.Instance.GetTextValue("MMain_Hard");

        // Example: with 12 total games on Easy this builds the localized best label, ": 12 (", the
        // easy text and ")", followed by the join text on the next line.
        string msg = SmartLocalization.LanguageManager.Instance.GetTextValue("MProgressbar_Best") + ": " + GameManager.Instance.gameDirector.NumTotalGames + " (" + txt + ")";
        msg += "\n" + CreateJoinText();
        
        UM_ShareUtility.ShareMedia(SmartLocalization.LanguageManager.Instance.GetTextValue("MShare_Score"), msg, imageBestScore);        
    }

    public void OnShareAchievement()
    {
        AudioManager.Instance.soundController.PsUiTouch();
        AnaliticsManager.SharePanel(TypePanel.Achievement.ToString(), true);
        string txt = SmartLocalization.LanguageManager.Instance.GetTextValue("MAchiev_Completed");
        txt += "\n" + CreateJoinText();
        UM_ShareUtility.ShareMedia(SmartLocalization.LanguageManager.Instance.GetTextValue("MShare_Achievement"), txt, widgetAchievement.imageShareFinal);
    }

    public void OnShareCostumes()
    {
        AudioManager.Instance.soundController.PsUiTouch();
        AnaliticsManager.SharePanel(TypePanel.Costumes.ToString(), true);
        string txt = SmartLocalization.LanguageManager.Instance.GetTextValue("Tutorial_Accesories_1");
        txt += "\n" + CreateJoinText();
        UM_ShareUtility.ShareMedia(SmartLocalization.LanguageManager.Instance.GetTextValue("MShare_Achievement"), txt, widgetCostumes.imageShareFinal);
    }
}
