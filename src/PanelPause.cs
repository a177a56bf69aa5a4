/*
 * Handles the pause panel's buttons: resume, go home and a sound toggle. Each button plays a touch
 * sound first.
 */
using UnityEngine;
using System.Collections;

public class PanelPause : MonoBehaviour
{
    public UIPanel panel;

    private void OnEnable()
    {
        
    }    

    private IEnumerator _OnPlay()
    {
        // Time scale is restored before waiting because WaitForSeconds runs on scaled time and
        // would never end at a scale of 0. The panel is already hidden by OnPlay when DoPause
        // runs.
        Time.timeScale = 1;
        yield return new WaitForSeconds(0.1f);
        GameManager.Instance.DoPause();
    }

    public void OnHome()
    {
        // Moves the panel to depth 107 on the TransitionNGUI sorting layer before raising the
        // go-home event, then reports the current difficulty, game count and happiness totals to
        // analytics.
        panel.depth = 107;
        panel.sortingLayerName = "TransitionNGUI";
        AudioManager.Instance.soundController.PsUiTouch();
        EventsManager.CastGoHome();
        AnaliticsManager.HomePauseButton(GameManager.Instance.currentDifficultyLevel, GameManager.Instance.gameDirector.NumTotalGames, GameManager.Instance.gameDirector.earnedHappiness, GameManager.Instance.playerDirector.totalHappinessEarned);
    }

    public void OnPlay()
    {
        AudioManager.Instance.soundController.PsUiTouch();
        panel.alpha = 0f;
        StartCoroutine(_OnPlay());
    }

    public void OnSound()
    {
        AudioManager.Instance.soundController.PsUiTouch();
        GameManager.Instance.isSoundOn = !GameManager.Instance.isSoundOn;
        EventsManager.CastChangeSound();
    }

    public void OnMusic()
    {

    }
}
