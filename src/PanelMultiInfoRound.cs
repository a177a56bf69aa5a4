/*
 * Drives the between-rounds ranking screen of a multiplayer party. On the first Setup it binds one
 * ranking row to each profile and hides the spare rows. On later Setups it shows each row's earned
 * points and re-sorts the rows by total game points, sliding them to fixed slot positions. Every
 * Setup also updates the round title and locks the continue button behind a three-second
 * countdown. OnContinue either ends the party or clears round points and hands control back to the
 * player-info panel by changing the director's phase.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PanelMultiInfoRound : MonoBehaviour {

    public UIPanel panel;
    /// <summary>
    /// Pool of row widgets. It must hold at least as many entries as there are profiles, since rows
    /// are taken by profile index.
    /// </summary>
    public List<RankingPlayer> listRankingAllPlayers;
    public List<Transform> listPosition;
    public UIButton buttonContinue;
    public UILabel labContinue;
    public UILabel labRound;

    /// <summary>
    /// Selects between initial setup and re-ranking in Setup. It is cleared on first use, so it has
    /// to be set again before a new party starts.
    /// </summary>
    public bool firstTimeEnter;
    
    /// <summary>
    /// Rows bound to actual profiles, kept in current rank order after each OrderRankin pass.
    /// </summary>
    public List<RankingPlayer> listRankingRealPlayers;

    public void Setup()
    {
        // Example: with CurrentIdTurn 0 and TotalTurns 5 this shows the localized round word plus
        // "1 / 5". Once CurrentIdTurn reaches TotalTurns - 1, it shows either the party-end or the
        // last-round text instead.
        if (GameManager.Instance.multiGameDirector.CurrentIdTurn < GameManager.Instance.multiGameDirector.TotalTurns - 1)
            labRound.text = SmartLocalization.LanguageManager.Instance.GetTextValue("MParty_Round") + " " + (GameManager.Instance.multiGameDirector.CurrentIdTurn + 1) + 
                " / " + GameManager.Instance.multiGameDirector.TotalTurns;
        else
        {
            if (GameManager.Instance.multiGameDirector.CheckEndParty())
                labRound.text = SmartLocalization.LanguageManager.Instance.GetTextValue("MParty_PartyEnd");
            else
                labRound.text = SmartLocalization.LanguageManager.Instance.GetTextValue("MParty_LastRound");
        }

        // Row i is bound to profile i and starts at position i + 1, so the initial order is simply
        // profile order.
        if (firstTimeEnter)
        {
            firstTimeEnter = false;

            listRankingRealPlayers = new List<RankingPlayer>();
            for (int i = 0; i < GameManager.Instance.multiGameDirector.listProfilesPlayers.Count; i++)
            {
                listRankingAllPlayers[i].Setup(i);
                listRankingAllPlayers[i].SetPosition(i + 1);
                listRankingRealPlayers.Add(listRankingAllPlayers[i]);
            }
            // Rows beyond the profile count are disabled, for example rows 2 and 3 when only two
            // profiles exist.
            for (int i = GameManager.Instance.multiGameDirector.listProfilesPlayers.Count; i < listRankingAllPlayers.Count; i++)
            {
                listRankingAllPlayers[i].Disable();
            }

            StartCoroutine(ShowUpPlayers());
        }
        else
        {
            StartCoroutine(OrderRankin());
        }

        // The button stays disabled until ShowContinue finishes, so players cannot skip the
        // ranking animations.
        buttonContinue.SetState(UIButtonColor.State.Disabled, true);
        buttonContinue.isEnabled = false;
        labContinue.text = string.Empty;
        StartCoroutine(ShowContinue());
    }

    /// <summary>
    /// Counts 3, 2, 1 with one second each, then enables the button with the localized continue
    /// text, about three seconds after Setup.
    /// </summary>
    private IEnumerator ShowContinue()
    {
        int counter = 3;
        while (counter > 0)
        {
            labContinue.text = counter.ToString();
            yield return new WaitForSeconds(1f);
            counter--;
        }

        buttonContinue.SetState(UIButtonColor.State.Normal, false);
        buttonContinue.isEnabled = true;
        labContinue.text = SmartLocalization.LanguageManager.Instance.GetTextValue("MMain_ContinueButton");
    }

    public void OnHome()
    {
        AudioManager.Instance.soundController.PsTouchReverse();
        GameManager.Instance.menuDirector.panelShowMessage.ShowExitMultiplayer();
    }

    /// <summary>
    /// CheckEndParty decides the outcome here, the same test Setup uses for the title.
    /// </summary>
    public void OnContinue()
    {
        if (GameManager.Instance.multiGameDirector.CheckEndParty())
        {
            GameManager.Instance.multiGameDirector.SetupEndParty();
        }
        else
        {
            // Per-round points are zeroed only when another round follows, while
            // currentGamePoints, which drive the ranking, are left as they are.
            foreach (ProfileSerializable profile in GameManager.Instance.multiGameDirector.listProfilesPlayers)
                profile.currentRoundGamePoints = 0;
            AudioManager.Instance.soundController.PsTouch();
            TransitionManager.Instance.ShowTranstion(panel, GameManager.Instance.multiGameDirector.panelMultiGameScene.panelMultiInfoPlayers.panel, TransitionManager.TypeTransition.SlideNormal, 0f);
            GameManager.Instance.multiGameDirector.phaseGame = MultiGameDirector.PhaseGame.InfoPlayers;
        }
    }

    /// <summary>
    /// Only active rows appear, staggered by 0.2 s each.
    /// </summary>
    private IEnumerator ShowUpPlayers()
    {
        foreach (RankingPlayer rank in listRankingRealPlayers)
        {
            if (rank.isActive)
            {
                rank.ShowUp();
                yield return new WaitForSeconds(0.2f);
            }
        }
    }    

    /// <summary>
    /// Shows earned points, waits 2 s, then reorders rows by descending currentGamePoints and moves
    /// each row to listPosition at its new index. listPosition must therefore have an entry for
    /// every real row.
    /// </summary>
    private IEnumerator OrderRankin()
    {
        foreach (RankingPlayer r in listRankingRealPlayers)
            r.ShowPointsEarn();

        yield return new WaitForSeconds(2f);

        //Ordenar los rankings        
        List<RankingPlayer> listTemporal = new List<RankingPlayer>();

        // Selection sort: each pass moves the highest-scoring remaining row into listTemporal. For
        // points [5, 8, 8], the first pass takes the first 8, the second takes the other 8, and
        // the last takes 5.
        while (listRankingRealPlayers.Count > 0)
        {
            int maxPoints = GameManager.Instance.multiGameDirector.listProfilesPlayers[listRankingRealPlayers[0].idProfile].currentGamePoints;
            int idTemp = 0;
            for (int i = 0; i < listRankingRealPlayers.Count; i++)
            {
                // The strict > means ties keep the earlier row ahead, so equal scores preserve the
                // previous order.
                if (GameManager.Instance.multiGameDirector.listProfilesPlayers[listRankingRealPlayers[i].idProfile].currentGamePoints > maxPoints)
                {
                    maxPoints = GameManager.Instance.multiGameDirector.listProfilesPlayers[listRankingRealPlayers[i].idProfile].currentGamePoints;
                    idTemp = i;
                }
            }
            listTemporal.Add(listRankingRealPlayers[idTemp]);
            listRankingRealPlayers.RemoveAt(idTemp);
        }

        listRankingRealPlayers = listTemporal;

        // Positions are renumbered 1..n after sorting, and each row eases to its slot over one
        // second.
        for (int i = 0; i < listRankingRealPlayers.Count; i++)
        {
            listRankingRealPlayers[i].SetPosition(i + 1);
            iTween.MoveTo(listRankingRealPlayers[i].gameObject, iTween.Hash("position", listPosition[i].localPosition, "time", 1f, "islocal", true, "easetype", iTween.EaseType.easeInBack));
        }
    }
}
