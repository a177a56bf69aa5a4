/*
 * Runs five scripted tutorials from one MonoBehaviour: a long first-run sequence plus gems,
 * achievements, accessory and medium-difficulty walkthroughs. Each tutorial has its own enum
 * phase, and every assignment to a phase is saved to PlayerPrefs. Each step is a coroutine that
 * drives panelTutorial (background alpha, ShowChar/ChangeText boxes, skeFinger, highlight buttons)
 * and calls menu and game objects through GameManager.Instance. A track's Select method maps the
 * current phase to one coroutine, and NextPhase increments whichever track is running and
 * dispatches again. Start restores saved progress, moves interrupted tracks to a restart point,
 * and launches only the first tutorial.
 */
using System.Collections;
using SmartLocalization;
using Spine.Unity;
using UnityEngine;

public class TutorialDirector : MonoBehaviour
{
    /// <summary>
    /// Every visual element the steps touch is reached through this reference. It must be assigned
    /// before Start, which calls HideTutorial on it first.
    /// </summary>
    public PanelTutorial panelTutorial;

    private void Awake()
    {
        // Registering in Awake makes this director reachable through GameManager.Instance before
        // any Start runs. SkipTutorial reads its own phase back through this same reference.
        GameManager.Instance.tutorialDirector = this;
    }

    [Header("FIRST TUTORIAL MANAGER")]
    public TutorialPhase _phase;

    public TutorialPhase phase
    {
        get { return _phase; }
        // Every assignment is written at once, including those made by Start and NextPhase, so
        // progress is saved step by step. The stored int is the enum's position, so inserting or
        // reordering enum members changes the meaning of values already saved on devices.
        set
        {
            _phase = value;
            PlayerPrefs.SetInt("CURRENT_TUTORIAL_PHASE", (int)_phase);
        }
    }

    /// <summary>
    /// True for every value except CanPlay, including Phase1, which is what a fresh install loads,
    /// since the PlayerPrefs default 0 is Phase1.
    /// </summary>
    public bool isRunningFirst { get {  return phase != TutorialPhase.CanPlay; } }

    /// <summary>
    /// Used as the coin amount shown by the Phase22 reward. It is also assigned, not added, to
    /// happiness and totalHappinessEarned in Phase23 and in SkipTutorial.
    /// </summary>
    public int happinessTutorial;
    /// <summary>
    /// Written as 9, 12 and then 1 just before each OnEasy call in phases 9, 15 and 19. This class
    /// never reads it.
    /// </summary>
    public int idMinigameTutorial;

    [Header("GEMS TUTORIAL MANAGER")]
    public TutorialGemsPhase _phaseGems;

    public TutorialGemsPhase phaseGems
    {
        get { return _phaseGems; }
        set
        {
            // Same write-through pattern as phase, with one PlayerPrefs key per track. The
            // achievement, accessory and medium setters follow it too.
            _phaseGems = value;
            PlayerPrefs.SetInt("CURRENT_TUTORIAL_GEMS_PHASE", (int)_phaseGems);
        }
    }

    /// <summary>
    /// CanPlay (not started) and Finished both count as not running, so NextPhase passes this track
    /// by in either state.
    /// </summary>
    public bool isRunningGems { get { return phaseGems != TutorialGemsPhase.CanPlay && phaseGems != TutorialGemsPhase.Finished; } }
    public bool isFinishedGems { get { return phaseGems == TutorialGemsPhase.Finished; } }

    /// <summary>
    /// CanPlay is 0, the PlayerPrefs default, so a player with no saved value has not started this
    /// track. Phase8 + 1 is Finished, which NextPhase relies on to end it.
    /// </summary>
    public enum TutorialGemsPhase
    {
        CanPlay,
        Phase1,
        Phase2,
        Phase3,
        Phase4,
        Phase5,
        Phase6,
        Phase7,
        Phase8,
        Finished
    }

    [Header("ACHIEVEMENTS TUTORIAL MANAGER")]
    public TutorialAchievPhase _phaseAchiev;

    public TutorialAchievPhase phaseAchiev
    {
        get { return _phaseAchiev; }
        set
        {
            _phaseAchiev = value;
            PlayerPrefs.SetInt("CURRENT_TUTORIAL_ACHIEV_PHASE", (int)_phaseAchiev);
        }
    }

    public bool isRunningAchiev { get { return phaseAchiev != TutorialAchievPhase.CanPlay && phaseAchiev != TutorialAchievPhase.Finished; } }
    public bool isFinishedAchiev { get { return phaseAchiev == TutorialAchievPhase.Finished; } }

    /// <summary>
    /// Same layout as the gems enum, with twelve steps: Phase12 + 1 lands on Finished.
    /// </summary>
    public enum TutorialAchievPhase
    {
        CanPlay,
        Phase1,
        Phase2,
        Phase3,
        Phase4,
        Phase5,
        Phase6,
        Phase7,
        Phase8,
        Phase9,
        Phase10,
        Phase11,
        Phase12,
        Finished
    }

    [Header("ACCESORY TUTORIAL MANAGER")]
    public TutorialAccPhase _phaseAcc;

    public TutorialAccPhase phaseAcc
    {
        get { return _phaseAcc; }
        set
        {
            _phaseAcc = value;
            PlayerPrefs.SetInt("CURRENT_TUTORIAL_ACC_PHASE", (int)_phaseAcc);
        }
    }

    public bool isRunningAcc { get { return phaseAcc != TutorialAccPhase.CanPlay && phaseAcc != TutorialAccPhase.Finished; } }
    public bool isFinishedAcc { get { return phaseAcc == TutorialAccPhase.Finished; } }

    /// <summary>
    /// Nine steps between CanPlay (0) and Finished. Start's cutoff for this track is Phase6, not
    /// the last step.
    /// </summary>
    public enum TutorialAccPhase
    {
        CanPlay,
        Phase1,
        Phase2,
        Phase3,
        Phase4,
        Phase5,
        Phase6,
        Phase7,
        Phase8,
        Phase9,
        Finished
    }

    [Header("MEDIUM LEVEL TUTORIAL MANAGER")]
    public TutorialMediumPhase _phaseMedium;

    public TutorialMediumPhase phaseMedium
    {
        get { return _phaseMedium; }
        set
        {
            _phaseMedium = value;
            PlayerPrefs.SetInt("CURRENT_TUTORIAL_MEDIUM_PHASE", (int)_phaseMedium);
        }
    }

    public bool isRunningMedium { get { return phaseMedium != TutorialMediumPhase.CanPlay && phaseMedium != TutorialMediumPhase.Finished; } }
    public bool isFinishedMedium { get { return phaseMedium == TutorialMediumPhase.Finished; } }

    /// <summary>
    /// Seven steps between CanPlay (0) and Finished. Phase7 + 1 lands on Finished.
    /// </summary>
    public enum TutorialMediumPhase
    {
        CanPlay,
        Phase1,
        Phase2,
        Phase3,
        Phase4,
        Phase5,
        Phase6,
        Phase7,
        Finished
    }

    [Header("PHASE ELEMENTS")]
    public bool canTap;
    /// <summary>
    /// Used only by the DoPhase3 camera pan, which moves this transform along local x between the
    /// two background positions and back to 0.
    /// </summary>
    public Transform cameraStage;
    public Transform leftBackground;
    public Transform rightBackground;

    private void Start()
    {
        // The panel starts hidden. Each track's first coroutine turns on the pieces it needs.
        panelTutorial.HideTutorial();
        // Default 0 means Phase1 for the first tutorial but CanPlay for the other four enums. So a
        // fresh install starts the first tutorial and leaves the rest idle.
        phase = (TutorialPhase)PlayerPrefs.GetInt("CURRENT_TUTORIAL_PHASE", 0);
        phaseGems = (TutorialGemsPhase)PlayerPrefs.GetInt("CURRENT_TUTORIAL_GEMS_PHASE", 0);
        phaseAchiev = (TutorialAchievPhase)PlayerPrefs.GetInt("CURRENT_TUTORIAL_ACHIEV_PHASE", 0);
        phaseAcc = (TutorialAccPhase)PlayerPrefs.GetInt("CURRENT_TUTORIAL_ACC_PHASE", 0);
        phaseMedium = (TutorialMediumPhase)PlayerPrefs.GetInt("CURRENT_TUTORIAL_MEDIUM_PHASE", 0);

        canTap = false;

        //First
        if (phase < TutorialPhase.Phase23)
        { phase = TutorialPhase.Phase1; }
        else if (phase < TutorialPhase.Phase35)
        {
            // Saved Phase23 to Phase34 resume at Phase23, which rebuilds menu state itself.
            // Anything earlier restarts at Phase1, and Phase35 or later counts as done. Example: a
            // saved 30 (Phase31) lands here, a saved 34 (Phase35) becomes CanPlay, and a saved 5
            // becomes Phase1.
            phase = TutorialPhase.Phase23;
        }
        else { phase = TutorialPhase.CanPlay; }

        //Gems
        if (phaseGems <= TutorialGemsPhase.Phase8)
        { phaseGems = TutorialGemsPhase.CanPlay; }
        else
        {
            // Unfinished gems progress (Phase1 to Phase8) drops back to CanPlay, so an interrupted
            // run has to start over through StartTutorialGems. Only Finished survives a restart.
            phaseGems = TutorialGemsPhase.Finished;
        }

        //Achiev
        if (phaseAchiev <= TutorialAchievPhase.Phase12)
        { phaseAchiev = TutorialAchievPhase.CanPlay; }
        else
        {
            // Same rule as gems: Phase1 to Phase12 return to CanPlay and only Finished is kept.
            phaseAchiev = TutorialAchievPhase.Finished;
        }

        //Acc
        if (phaseAcc <= TutorialAccPhase.Phase6)
        { phaseAcc = TutorialAccPhase.CanPlay; }
        else
        {
            // Here the cutoff is Phase6, not the last step. A saved Phase7, Phase8 or Phase9
            // becomes Finished, so once DoPhaseAcc7 has begun, a restart treats the track as
            // complete.
            phaseAcc = TutorialAccPhase.Finished;
        }

        //Medium
        if (phaseMedium <= TutorialMediumPhase.Phase6)
        { phaseMedium = TutorialMediumPhase.CanPlay; }
        else
        {
            // A saved Phase7 (the final hide step) or Finished becomes Finished. Phase1 to Phase6
            // return to CanPlay.
            phaseMedium = TutorialMediumPhase.Finished;
        }

        // Only the first tutorial is dispatched here. The other four phases can now only be
        // CanPlay or Finished, and they stay idle until their StartTutorial method runs.
        SelectPhase();
    }

    private void Update()
    {
    }

    void SelectPhase()
    {
        // One branch per enum member. Each PhaseN starts DoPhaseN as a coroutine, while CanPlay
        // runs DoPhaseCanPlay synchronously. CanPlay is reached both from Start and from NextPhase
        // after Phase40 (39 + 1 = 40).
        if (phase == TutorialPhase.Phase1) { StartCoroutine(DoPhase1()); }
        else if (phase == TutorialPhase.Phase2) { StartCoroutine(DoPhase2()); }
        else if (phase == TutorialPhase.Phase3) { StartCoroutine(DoPhase3()); }
        else if (phase == TutorialPhase.Phase4) { StartCoroutine(DoPhase4()); }
        else if (phase == TutorialPhase.Phase5) { StartCoroutine(DoPhase5()); }
        else if (phase == TutorialPhase.Phase6) { StartCoroutine(DoPhase6()); }
        else if (phase == TutorialPhase.Phase7) { StartCoroutine(DoPhase7()); }
        else if (phase == TutorialPhase.Phase8) { StartCoroutine(DoPhase8()); }
        else if (phase == TutorialPhase.Phase9) { StartCoroutine(DoPhase9()); }
        else if (phase == TutorialPhase.Phase10) { StartCoroutine(DoPhase10()); }
        else if (phase == TutorialPhase.Phase11) { StartCoroutine(DoPhase11()); }
        else if (phase == TutorialPhase.Phase12) { StartCoroutine(DoPhase12()); }
        else if (phase == TutorialPhase.Phase13) { StartCoroutine(DoPhase13()); }
        else if (phase == TutorialPhase.Phase14) { StartCoroutine(DoPhase14()); }
        else if (phase == TutorialPhase.Phase15) { StartCoroutine(DoPhase15()); }
        else if (phase == TutorialPhase.Phase16) { StartCoroutine(DoPhase16()); }
        else if (phase == TutorialPhase.Phase17) { StartCoroutine(DoPhase17()); }
        else if (phase == TutorialPhase.Phase18) { StartCoroutine(DoPhase18()); }
        else if (phase == TutorialPhase.Phase19) { StartCoroutine(DoPhase19()); }
        else if (phase == TutorialPhase.Phase20) { StartCoroutine(DoPhase20()); }
        else if (phase == TutorialPhase.Phase21) { StartCoroutine(DoPhase21()); }
        else if (phase == TutorialPhase.Phase22) { StartCoroutine(DoPhase22()); }
        else if (phase == TutorialPhase.Phase23) { StartCoroutine(DoPhase23()); }
        else if (phase == TutorialPhase.Phase24) { StartCoroutine(DoPhase24()); }
        else if (phase == TutorialPhase.Phase25) { StartCoroutine(DoPhase25()); }
        else if (phase == TutorialPhase.Phase26) { StartCoroutine(DoPhase26()); }
        else if (phase == TutorialPhase.Phase27) { StartCoroutine(DoPhase27()); }
        else if (phase == TutorialPhase.Phase28) { StartCoroutine(DoPhase28()); }
        else if (phase == TutorialPhase.Phase29) { StartCoroutine(DoPhase29()); }
        else if (phase == TutorialPhase.Phase30) { StartCoroutine(DoPhase30()); }
        else if (phase == TutorialPhase.Phase31) { StartCoroutine(DoPhase31()); }
        else if (phase == TutorialPhase.Phase32) { StartCoroutine(DoPhase32()); }
        else if (phase == TutorialPhase.Phase33) { StartCoroutine(DoPhase33()); }
        else if (phase == TutorialPhase.Phase34) { StartCoroutine(DoPhase34()); }
        else if (phase == TutorialPhase.Phase35) { StartCoroutine(DoPhase35()); }
        else if (phase == TutorialPhase.Phase36) { StartCoroutine(DoPhase36()); }
        else if (phase == TutorialPhase.Phase37) { StartCoroutine(DoPhase37()); }
        else if (phase == TutorialPhase.Phase38) { StartCoroutine(DoPhase38()); }
        else if (phase == TutorialPhase.Phase39) { StartCoroutine(DoPhase39()); }
        else if (phase == TutorialPhase.Phase40) { StartCoroutine(DoPhase40()); }
        else if (phase == TutorialPhase.CanPlay) { DoPhaseCanPlay(); }
    }

    /// <summary>
    /// The background begins fully opaque black, so the stage is mounted and the characters are
    /// hidden out of view. It then fades to 0.5 alpha over 2 s. Taps open only after 0.2 + 0.3 + 1
    /// + 0.4 + 0.8 = 2.7 s, once the voice has played and the animation has switched to "Custom1".
    /// </summary>
    IEnumerator DoPhase1()
    {
        AnaliticsManager.TutorialStarted("first");
        panelTutorial.buttonSkip.gameObject.SetActive(true);
        panelTutorial.mainCollider.SetActive(true);
        panelTutorial.background.color = Color.black;
        panelTutorial.background.alpha = 1;
        canTap = false;
        yield return new WaitForSeconds(0.2f);
        // Runs 0.2 s in, while the black background still covers the screen.
        GameManager.Instance.menuDirector.panelMainMenu.panelMainMenuButtons.MountStage();
        foreach (CharacterMainMenu m in GameManager.Instance.characterDirector.listCharacters)
        {
            m.gameObject.SetActive(false);
        }
        yield return new WaitForSeconds(0.3f);
        TweenAlpha.Begin(panelTutorial.background.gameObject, 2, 0.5f, 0);
        yield return new WaitForSeconds(1);
        StartCoroutine(panelTutorial.ShowChar(LanguageManager.Instance.GetTextValue("Tutorial_First_1"), 450, "Single1", false));
        yield return new WaitForSeconds(0.4f);
        AudioManager.Instance.soundController.PsCharVoice(0, true);
        yield return new WaitForSeconds(0.8f);
        panelTutorial.ChangeAnim("Custom1", true);
        canTap = true;
        panelTutorial.mainCollider.SetActive(true);
    }

    /// <summary>
    /// Text-only step: it swaps the text in the box already open instead of reopening it. canTap
    /// stays false for BalanceManager.timeTextTutorial seconds. Later ChangeText steps in every
    /// track repeat this pattern, varying only the key and width.
    /// </summary>
    IEnumerator DoPhase2()
    {
        canTap = false;
        panelTutorial.ChangeText(LanguageManager.Instance.GetTextValue("Tutorial_First_2"), 450);
        panelTutorial.ChangeAnim("Loose1", false);
        AudioManager.Instance.soundController.PsCharVoice(0, false);
        yield return new WaitForSeconds(BalanceManager.timeTextTutorial);
        canTap = true;
    }

    /// <summary>
    /// Hides the character, pans the stage camera across both backgrounds, then dims the background
    /// to 0.5 and reopens the character.
    /// </summary>
    IEnumerator DoPhase3()
    {
        canTap = false;
        TweenAlpha.Begin(panelTutorial.background.gameObject, 0.5f, 0, 0);
        StartCoroutine(panelTutorial.HideChar());
        yield return new WaitForSeconds(1.3f);
        // Moves to leftBackground in 0.5 s, to rightBackground in 1 s, then back to 0 in 0.5 s.
        // Each following wait (1, 1.5 and 0.5 s) is at least as long as its tween, so no two moves
        // overlap.
        iTween.MoveTo(cameraStage.gameObject, iTween.Hash("x", leftBackground.localPosition.x, "islocal", true, "time", 0.5f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(1);
        iTween.MoveTo(cameraStage.gameObject, iTween.Hash("x", rightBackground.localPosition.x, "islocal", true, "time", 1f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(1.5f);
        iTween.MoveTo(cameraStage.gameObject, iTween.Hash("x", 0, "islocal", true, "time", 0.5f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.5f);
        TweenAlpha.Begin(panelTutorial.background.gameObject, 0.5f, 0.5f, 0);
        yield return new WaitForSeconds(0.5f);
        StartCoroutine(panelTutorial.ShowChar(LanguageManager.Instance.GetTextValue("Tutorial_First_3"), 450, "Custom1", true));
        yield return new WaitForSeconds(BalanceManager.timeTextTutorial);
        canTap = true;
    }

    IEnumerator DoPhase4()
    {
        canTap = false;
        panelTutorial.ChangeText(LanguageManager.Instance.GetTextValue("Tutorial_First_4"), 325);
        yield return new WaitForSeconds(BalanceManager.timeTextTutorial);
        canTap = true;
    }

    /// <summary>
    /// Ends on the highlighted buttonHome rather than on a tap: canTap stays false and skeFinger is
    /// placed at (-10, -860). Initialize(true) re-initializes the Spine skeleton each time the
    /// finger is shown.
    /// </summary>
    IEnumerator DoPhase5() //HIDE CHAR PHASE
    {
        canTap = false;
        TweenAlpha.Begin(panelTutorial.background.gameObject, 0.5f, 0.0f, 0);
        StartCoroutine(panelTutorial.HideChar());
        yield return new WaitForSeconds(1.3f);
        panelTutorial.skeFinger.transform.localPosition = new Vector3(-10, -860, 0);
        panelTutorial.skeFinger.gameObject.SetActive(true);
        panelTutorial.skeFinger.Initialize(true);
        panelTutorial.buttonHome.SetActive(true);
    }

    /// <summary>
    /// Hides the finger and the previous button and calls OnMain directly. After 1 s it points at
    /// buttonParty. Phases 7 and 8 repeat this hide, call, wait, point sequence with OnPlay and
    /// OnPlayer1.
    /// </summary>
    IEnumerator DoPhase6()
    {
        canTap = false;
        panelTutorial.skeFinger.gameObject.SetActive(false);
        panelTutorial.buttonHome.SetActive(false);
        GameManager.Instance.menuDirector.panelMainMenu.panelMainMenuButtons.OnMain();
        yield return new WaitForSeconds(1);
        panelTutorial.skeFinger.transform.localPosition = new Vector3(140, -580, 0);
        panelTutorial.skeFinger.gameObject.SetActive(true);
        panelTutorial.skeFinger.Initialize(true);
        panelTutorial.buttonParty.SetActive(true);
    }

    IEnumerator DoPhase7()
    {
        canTap = false;
        panelTutorial.skeFinger.gameObject.SetActive(false);
        panelTutorial.buttonParty.SetActive(false);
        GameManager.Instance.menuDirector.panelMainMenu.panelMainMenuButtons.mainScreen.OnPlay();
        yield return new WaitForSeconds(1);
        panelTutorial.skeFinger.transform.localPosition = new Vector3(300, -550, 0);
        panelTutorial.skeFinger.gameObject.SetActive(true);
        panelTutorial.skeFinger.Initialize(true);
        panelTutorial.button1Player.SetActive(true);
    }

    IEnumerator DoPhase8()
    {
        canTap = false;
        panelTutorial.skeFinger.gameObject.SetActive(false);
        panelTutorial.button1Player.SetActive(false);
        GameManager.Instance.menuDirector.panelMainMenu.panelMainMenuButtons.mainScreen.OnPlayer1();
        yield return new WaitForSeconds(1);
        panelTutorial.skeFinger.transform.localPosition = new Vector3(-98, -540, 0);
        panelTutorial.skeFinger.gameObject.SetActive(true);
        panelTutorial.skeFinger.Initialize(true);
        panelTutorial.buttonEasy.SetActive(true);
    }

    /// <summary>
    /// First tutorial minigame: idMinigameTutorial is set to 9 before OnEasy, and the character
    /// opens over it 2.7 s later.
    /// </summary>
    IEnumerator DoPhase9()
    {
        canTap = false;
        panelTutorial.skeFinger.gameObject.SetActive(false);
        panelTutorial.buttonEasy.SetActive(false);
        idMinigameTutorial = 9;
        GameManager.Instance.menuDirector.panelMainMenu.panelMainMenuButtons.mainScreen.OnEasy();
        yield return new WaitForSeconds(2.7f);
        StartCoroutine(panelTutorial.ShowChar(LanguageManager.Instance.GetTextValue("Tutorial_First_5"), 450, "Custom1", true));
        yield return new WaitForSeconds(BalanceManager.timeTextTutorial);
        canTap = true;
    }

    IEnumerator DoPhase10()
    {
        canTap = false;
        panelTutorial.ChangeText(LanguageManager.Instance.GetTextValue("Tutorial_First_6"), 325);
        yield return new WaitForSeconds(BalanceManager.timeTextTutorial);
        canTap = true;
    }

    /// <summary>
    /// Turns off mainCollider and sets gameRuning so the minigame plays. Nothing in this method
    /// sets canTap or calls NextPhase, so Phase12 has to be started from outside.
    /// </summary>
    IEnumerator DoPhase11()
    {
        canTap = false;
        StartCoroutine(panelTutorial.HideChar());
        yield return new WaitForSeconds(0.5f);
        panelTutorial.mainCollider.SetActive(false);
        GameManager.Instance.gameRuning = true;
    }

    /// <summary>
    /// Stops play and covers the minigame: the background takes the minigame's colorFinish and
    /// fades to full alpha over 1 s. DestroyMinigame runs only after the text delay. The current
    /// minigame must carry a B2FindBit component, or GetComponent returns null and reading
    /// colorFinish throws.
    /// </summary>
    IEnumerator DoPhase12() //HAPPY
    {
        canTap = false;
        panelTutorial.mainCollider.SetActive(true);
        GameManager.Instance.gameRuning = false;

        StartCoroutine(panelTutorial.ShowChar(LanguageManager.Instance.GetTextValue("Tutorial_First_7"), 300, "Custom1", true));
        panelTutorial.background.color = GameManager.Instance.gameDirector.currentMiniGame.GetComponent<B2FindBit>().colorFinish;
        TweenAlpha.Begin(panelTutorial.background.gameObject, 1f, 1f, 0);
        yield return new WaitForSeconds(BalanceManager.timeTextTutorial);

        GameManager.Instance.gameDirector.DestroyMinigame();
        canTap = true;
    }

    IEnumerator DoPhase13()
    {
        canTap = false;
        panelTutorial.ChangeText(LanguageManager.Instance.GetTextValue("Tutorial_First_8"), 450);
        yield return new WaitForSeconds(BalanceManager.timeTextTutorial);
        canTap = true;
    }

    IEnumerator DoPhase14()
    {
        canTap = false;
        panelTutorial.ChangeText(LanguageManager.Instance.GetTextValue("Tutorial_First_9"), 450);
        yield return new WaitForSeconds(BalanceManager.timeTextTutorial);
        canTap = true;
    }

    /// <summary>
    /// Second minigame (id 12). It fades out, starts through OnEasy, and 2.7 s later releases the
    /// collider and sets gameRuning. As in Phase11, nothing here advances to Phase16.
    /// </summary>
    IEnumerator DoPhase15()
    {
        canTap = false;
        StartCoroutine(panelTutorial.HideChar());
        TweenAlpha.Begin(panelTutorial.background.gameObject, 0.5f, 0, 0);
        yield return new WaitForSeconds(0.5f);
        idMinigameTutorial = 12;
        GameManager.Instance.menuDirector.panelMainMenu.panelMainMenuButtons.mainScreen.OnEasy();
        yield return new WaitForSeconds(2.7f);
        panelTutorial.mainCollider.SetActive(false);
        GameManager.Instance.gameRuning = true;
    }

    /// <summary>
    /// Same stop-and-cover as Phase12, but the color is the minigame's mainColorBackground.
    /// SetMenuBackground runs after the minigame is destroyed.
    /// </summary>
    IEnumerator DoPhase16()
    {
        canTap = false;
        panelTutorial.mainCollider.SetActive(true);
        GameManager.Instance.gameRuning = false;

        StartCoroutine(panelTutorial.ShowChar(LanguageManager.Instance.GetTextValue("Tutorial_First_10"), 325, "Custom1", true));
        panelTutorial.background.color = GameManager.Instance.gameDirector.currentMiniGame.mainColorBackground;
        TweenAlpha.Begin(panelTutorial.background.gameObject, 1f, 1f, 0);
        yield return new WaitForSeconds(BalanceManager.timeTextTutorial);

        GameManager.Instance.gameDirector.DestroyMinigame();
        GameManager.Instance.menuDirector.SetMenuBackground();
        canTap = true;
    }

    IEnumerator DoPhase17()
    {
        canTap = false;
        panelTutorial.ChangeText(LanguageManager.Instance.GetTextValue("Tutorial_First_11"), 450);
        yield return new WaitForSeconds(BalanceManager.timeTextTutorial);
        canTap = true;
    }

    IEnumerator DoPhase18()
    {
        canTap = false;
        panelTutorial.ChangeText(LanguageManager.Instance.GetTextValue("Tutorial_First_12"), 325);
        yield return new WaitForSeconds(BalanceManager.timeTextTutorial);
        canTap = true;
    }

    /// <summary>
    /// Third minigame (id 1). The skip button is hidden while it plays and shown again in Phase20.
    /// </summary>
    IEnumerator DoPhase19()
    {
        canTap = false;
        StartCoroutine(panelTutorial.HideChar());
        TweenAlpha.Begin(panelTutorial.background.gameObject, 0.5f, 0, 0);
        yield return new WaitForSeconds(0.5f);
        idMinigameTutorial = 1;
        GameManager.Instance.menuDirector.panelMainMenu.panelMainMenuButtons.mainScreen.OnEasy();
        panelTutorial.buttonSkip.gameObject.SetActive(false);
        yield return new WaitForSeconds(2.7f);
        panelTutorial.mainCollider.SetActive(false);
        GameManager.Instance.gameRuning = true;
    }

    IEnumerator DoPhase20()
    {
        canTap = false;

        panelTutorial.mainCollider.SetActive(true);
        GameManager.Instance.gameRuning = false;

        TweenAlpha.Begin(panelTutorial.background.gameObject, 1f, 1f, 0);
        yield return new WaitForSeconds(1f);

        GameManager.Instance.gameDirector.DestroyMinigame();
        GameManager.Instance.menuDirector.SetMenuBackground();

        panelTutorial.buttonSkip.gameObject.SetActive(true);

        // Only Success picks "Tutorial_First_13"; every other result gets the False variant.
        // Phase21 branches the same way on the same lastResult.
        if(GameManager.Instance.gameDirector.lastResult == Structs.ResultGame.Success )
        {
            StartCoroutine(panelTutorial.ShowChar(LanguageManager.Instance.GetTextValue("Tutorial_First_13"), 450, "Custom1", true));
        }
        else
        {
            StartCoroutine(panelTutorial.ShowChar(LanguageManager.Instance.GetTextValue("Tutorial_First_13False"), 450, "Custom1", true));
        }

        yield return new WaitForSeconds(BalanceManager.timeTextTutorial);

        canTap = true;
    }

    IEnumerator DoPhase21()
    {
        canTap = false;
        if (GameManager.Instance.gameDirector.lastResult == Structs.ResultGame.Success)
        {
            panelTutorial.ChangeText(LanguageManager.Instance.GetTextValue("Tutorial_First_14"), 325);
        }
        else
        {
            panelTutorial.ChangeText(LanguageManager.Instance.GetTextValue("Tutorial_First_14False"), 325);
        }

        yield return new WaitForSeconds(BalanceManager.timeTextTutorial);
        canTap = true;
    }

    /// <summary>
    /// Advances itself: it shows a coin reward of happinessTutorial, waits a fixed 5 s, hides the
    /// reward and calls NextPhase to reach Phase23 without a tap.
    /// </summary>
    IEnumerator DoPhase22()
    {
        canTap = false;
        panelTutorial.mainCollider.SetActive(true);
        StartCoroutine(panelTutorial.HideChar());
        TweenAlpha.Begin(panelTutorial.background.gameObject, 0.5f, 0, 0);

        yield return new WaitForSeconds(0.5f);

        StartCoroutine(panelTutorial.reward.ShowReward(RewardStandard.RewardType.Coins, happinessTutorial, 0, false));

        yield return new WaitForSeconds(5);

        Debug.Log("FINISH");
        panelTutorial.reward.gameObject.SetActive(false);
        NextPhase();
    }

    /// <summary>
    /// Start resumes any saved Phase23 to Phase34 here, so this step rebuilds state instead of
    /// assuming it. Happiness values are assigned rather than added, and the gift counter is
    /// zeroed. Running it again after a restart therefore gives the same totals.
    /// </summary>
    IEnumerator DoPhase23()
    {
        canTap = false;
        panelTutorial.mainCollider.SetActive(true);

        panelTutorial.buttonSkip.gameObject.SetActive(true);
        GameManager.Instance.playerDirector.happiness = happinessTutorial;
        GameManager.Instance.playerDirector.totalHappinessEarned = happinessTutorial;
        EventsManager.CastChangePlayerStats();
        // The in-memory counter and the NUM_ITEM_GIFT_OPEN key are both cleared before Setup, so
        // the button is rebuilt from zero whether or not a gift was opened earlier.
        GameManager.Instance.menuDirector.panelMainMenu.panelMainMenuButtons.mainScreen.buttonBuyItem.currentNumGift = 0;
        PlayerPrefs.SetInt("NUM_ITEM_GIFT_OPEN", 0);
        GameManager.Instance.menuDirector.panelMainMenu.panelMainMenuButtons.mainScreen.buttonBuyItem.Setup();

        GameManager.Instance.menuDirector.ActiveBackgroundMenu(true);

        GameManager.Instance.menuDirector.panelMainMenu.gameObject.SetActive(true);
        AudioManager.Instance.musicController.PMMenu();

        GameManager.Instance.menuDirector.panelMainMenu.panelMainMenuButtons.mainScreen.ForceResetButtons();

        panelTutorial.background.color = Color.black;
        TweenAlpha.Begin(panelTutorial.background.gameObject, 1f, 0.5f, 0);
        StartCoroutine(panelTutorial.ShowChar(LanguageManager.Instance.GetTextValue("Tutorial_First_15"), 630, "Win1", false));
        yield return new WaitForSeconds(BalanceManager.timeTextTutorial);

        AudioManager.Instance.soundController.PsCharVoice(0, true);
        yield return new WaitForSeconds(0.5f);
        panelTutorial.ChangeAnim("Custom1", true);
        canTap = true;
    }

    IEnumerator DoPhase24()
    {
        canTap = false;
        panelTutorial.ChangeText(LanguageManager.Instance.GetTextValue("Tutorial_First_16"), 450);
        yield return new WaitForSeconds(BalanceManager.timeTextTutorial);
        canTap = true;
    }

    IEnumerator DoPhase25()
    {
        canTap = false;
        TweenAlpha.Begin(panelTutorial.background.gameObject, 0.5f, 0, 0);
        StartCoroutine(panelTutorial.HideChar());
        yield return new WaitForSeconds(0.5f);
        panelTutorial.skeFinger.transform.localPosition = new Vector3(150, 530, 0);
        panelTutorial.skeFinger.gameObject.SetActive(true);
        panelTutorial.skeFinger.Initialize(true);
        panelTutorial.buttonGift.SetActive(true);
    }

    /// <summary>
    /// Opens the gift through OnClickTutorial(true) and releases mainCollider. Nothing here
    /// advances the phase. SkipTutorial calls the same method with false when the skip happens
    /// before this phase.
    /// </summary>
    IEnumerator DoPhase26()
    {
        canTap = false;
        panelTutorial.skeFinger.gameObject.SetActive(false);
        panelTutorial.buttonGift.SetActive(false);
        panelTutorial.mainCollider.SetActive(false);
        GameManager.Instance.menuDirector.panelMainMenu.panelMainMenuButtons.mainScreen.buttonBuyItem.OnClickTutorial(true);

        yield return new WaitForSeconds(0.1f);
    }

    IEnumerator DoPhase27()
    {
        canTap = false;
        panelTutorial.mainCollider.SetActive(true);

        TweenAlpha.Begin(panelTutorial.background.gameObject, 1f, 0.5f, 0);
        StartCoroutine(panelTutorial.ShowChar(LanguageManager.Instance.GetTextValue("Tutorial_First_17"), 325, "Custom1", true));
        yield return new WaitForSeconds(BalanceManager.timeTextTutorial);
        canTap = true;
    }

    IEnumerator DoPhase28()
    {
        canTap = false;
        panelTutorial.ChangeText(LanguageManager.Instance.GetTextValue("Tutorial_First_18"), 325);
        yield return new WaitForSeconds(BalanceManager.timeTextTutorial);
        canTap = true;
    }

    IEnumerator DoPhase29()
    {
        canTap = false;
        TweenAlpha.Begin(panelTutorial.background.gameObject, 0.5f, 0, 0);
        StartCoroutine(panelTutorial.HideChar());
        yield return new WaitForSeconds(0.5f);
        panelTutorial.skeFinger.transform.localPosition = new Vector3(270, -860, 0);
        panelTutorial.skeFinger.gameObject.SetActive(true);
        panelTutorial.skeFinger.Initialize(true);
        panelTutorial.buttonStage.SetActive(true);
    }

    /// <summary>
    /// Leaves only listCharacters[0] visible before switching to the stage. The list needs at least
    /// one entry here, and Phases 35 to 38 also use index 1.
    /// </summary>
    IEnumerator DoPhase30()
    {
        canTap = false;
        panelTutorial.skeFinger.gameObject.SetActive(false);
        panelTutorial.buttonStage.SetActive(false);
        foreach (CharacterMainMenu m in GameManager.Instance.characterDirector.listCharacters)
        {
            m.gameObject.SetActive(false);
        }
        GameManager.Instance.characterDirector.listCharacters[0].gameObject.SetActive(true);
        GameManager.Instance.menuDirector.panelMainMenu.panelMainMenuButtons.OnStage();
        yield return new WaitForSeconds(1);
        GameManager.Instance.characterDirector.listCharacters[0].ShowText(LanguageManager.Instance.GetTextValue("Tutorial_First_19"), 450);
        yield return new WaitForSeconds(BalanceManager.timeTextTutorial);
        canTap = true;
    }

    IEnumerator DoPhase31()
    {
        canTap = false;
        GameManager.Instance.characterDirector.listCharacters[0].ShowText(LanguageManager.Instance.GetTextValue("Tutorial_First_20"), 325);
        yield return new WaitForSeconds(BalanceManager.timeTextTutorial);
        canTap = true;
    }

    /// <summary>
    /// Scale (-100, 100, 0) mirrors the finger horizontally. No later first-tutorial step resets
    /// it; the gems, achievement and accessory tracks set scale and rotation at their first finger
    /// step.
    /// </summary>
    IEnumerator DoPhase32()
    {
        canTap = false;
        GameManager.Instance.characterDirector.listCharacters[0].CloseText();
        yield return new WaitForSeconds(BalanceManager.timeTextTutorial);
        panelTutorial.skeFinger.transform.localScale = new Vector3(-100, 100, 0);
        panelTutorial.skeFinger.transform.localPosition = new Vector3(195, -580, 0);
        panelTutorial.skeFinger.gameObject.SetActive(true);
        panelTutorial.skeFinger.Initialize(true);
        panelTutorial.buttonSpeakers.SetActive(true);
    }

    /// <summary>
    /// Clicks the stage item at index 3 directly, so currentStage.listItems must hold at least four
    /// entries.
    /// </summary>
    IEnumerator DoPhase33()
    {
        canTap = false;
        panelTutorial.skeFinger.gameObject.SetActive(false);
        panelTutorial.buttonSpeakers.SetActive(false);
        GameManager.Instance.stageDirector.currentStage.listItems[3].OnClick();
        yield return new WaitForSeconds(0.1f);
    }

    IEnumerator DoPhase34()
    {
        canTap = false;
        yield return new WaitForSeconds(0.1f);
        GameManager.Instance.characterDirector.listCharacters[0].ShowText(LanguageManager.Instance.GetTextValue("Tutorial_First_21"), 515);
        yield return new WaitForSeconds(BalanceManager.timeTextTutorial);
        canTap = true;
    }

    /// <summary>
    /// From here a restart no longer resumes: Start treats saved Phase35 and later as CanPlay.
    /// Phases 35 to 38 alternate between characters 0 and 1, closing one box and waiting 0.5 s
    /// before opening the other.
    /// </summary>
    IEnumerator DoPhase35()
    {
        canTap = false;
        GameManager.Instance.characterDirector.listCharacters[0].CloseText();
        GameManager.Instance.characterDirector.listCharacters[1].gameObject.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        GameManager.Instance.characterDirector.listCharacters[1].ShowText(LanguageManager.Instance.GetTextValue("Tutorial_First_22"), 325);
        yield return new WaitForSeconds(BalanceManager.timeTextTutorial);
        canTap = true;
    }

    IEnumerator DoPhase36()
    {
        canTap = false;
        GameManager.Instance.characterDirector.listCharacters[1].CloseText();
        yield return new WaitForSeconds(0.5f);
        GameManager.Instance.characterDirector.listCharacters[0].ShowText(LanguageManager.Instance.GetTextValue("Tutorial_First_23"), 325);
        yield return new WaitForSeconds(BalanceManager.timeTextTutorial);
        canTap = true;
    }

    IEnumerator DoPhase37()
    {
        canTap = false;
        GameManager.Instance.characterDirector.listCharacters[0].CloseText();
        yield return new WaitForSeconds(0.5f);
        GameManager.Instance.characterDirector.listCharacters[1].ShowText(LanguageManager.Instance.GetTextValue("Tutorial_First_24"), 325);
        yield return new WaitForSeconds(BalanceManager.timeTextTutorial);
        canTap = true;
    }

    IEnumerator DoPhase38()
    {
        canTap = false;
        GameManager.Instance.characterDirector.listCharacters[1].CloseText();
        yield return new WaitForSeconds(0.5f);
        GameManager.Instance.characterDirector.listCharacters[0].ShowText(LanguageManager.Instance.GetTextValue("Tutorial_First_26"), 450);
        yield return new WaitForSeconds(BalanceManager.timeTextTutorial);
        canTap = true;
    }

    IEnumerator DoPhase39()
    {
        canTap = false;
        GameManager.Instance.characterDirector.listCharacters[0].ShowText(LanguageManager.Instance.GetTextValue("Tutorial_First_27"), 325);
        yield return new WaitForSeconds(BalanceManager.timeTextTutorial);
        canTap = true;
    }

    /// <summary>
    /// Final step: the logo punches in, confetti is created under this object with its local
    /// transform kept (worldPositionStays false), and the stinger plays. After 3 s the logo shrinks
    /// to zero over 1 s. NextPhase then steps Phase40 to CanPlay, which runs DoPhaseCanPlay.
    /// </summary>
    IEnumerator DoPhase40()
    {
        canTap = false;
        GameManager.Instance.characterDirector.listCharacters[0].CloseText();
        yield return new WaitForSeconds(0.5f);

        panelTutorial.textureLogo.SetActive(true);
        iTween.PunchScale(panelTutorial.textureLogo, Vector3.one, 1);
        Instantiate(panelTutorial.confettiFinal, transform, false);
        AudioManager.Instance.musicController.PMStingerGift();
        yield return new WaitForSeconds(3);
        iTween.ScaleTo(panelTutorial.textureLogo, iTween.Hash("scale", Vector3.zero, "time", 1.0f, "easetype", iTween.EaseType.easeInBack));

        yield return new WaitForSeconds(1f);

        panelTutorial.mainCollider.SetActive(false);
        NextPhase();
    }

    /// <summary>
    /// Runs when NextPhase passes Phase40. It also runs from Start on every launch whose saved
    /// phase maps to CanPlay, so TutorialFinished("first") is sent in each of those cases.
    /// </summary>
    void DoPhaseCanPlay()
    {
        AnaliticsManager.TutorialFinished("first");
        panelTutorial.HideTutorial();
    }

    /// <summary>
    /// Unlike the other four enums, Phase1 is 0 and CanPlay comes last (40). The PlayerPrefs
    /// default therefore starts the tutorial, and the &lt; comparisons in Start and SkipTutorial
    /// and the +1 in NextPhase all depend on this order.
    /// </summary>
    public enum TutorialPhase
    {
        Phase1,
        Phase2,
        Phase3,
        Phase4,
        Phase5,
        Phase6,
        Phase7,
        Phase8,
        Phase9,
        Phase10,
        Phase11,
        Phase12,
        Phase13,
        Phase14,
        Phase15,
        Phase16,
        Phase17,
        Phase18,
        Phase19,
        Phase20,
        Phase21,
        Phase22,
        Phase23,
        Phase24,
        Phase25,
        Phase26,
        Phase27,
        Phase28,
        Phase29,
        Phase30,
        Phase31,
        Phase32,
        Phase33,
        Phase34,
        Phase35,
        Phase36,
        Phase37,
        Phase38,
        Phase39,
        Phase40,
        CanPlay
    }

    #region GEMS TUTORIAL
    /// <summary>
    /// Has no CanPlay branch, so a call in that state does nothing. Finished is only reached here
    /// through NextPhase after Phase8.
    /// </summary>
    private void SelectPhaseGems()
    {
        if (phaseGems == TutorialGemsPhase.Phase1) { StartCoroutine(DoPhaseGems1()); }
        else if (phaseGems == TutorialGemsPhase.Phase2) { StartCoroutine(DoPhaseGems2()); }
        else if (phaseGems == TutorialGemsPhase.Phase3) { StartCoroutine(DoPhaseGems3()); }
        else if (phaseGems == TutorialGemsPhase.Phase4) { StartCoroutine(DoPhaseGems4()); }
        else if (phaseGems == TutorialGemsPhase.Phase5) { StartCoroutine(DoPhaseGems5()); }
        else if (phaseGems == TutorialGemsPhase.Phase6) { StartCoroutine(DoPhaseGems6()); }
        else if (phaseGems == TutorialGemsPhase.Phase7) { StartCoroutine(DoPhaseGems7()); }
        else if (phaseGems == TutorialGemsPhase.Phase8) { StartCoroutine(DoPhaseGems8()); }
        else if (phaseGems == TutorialGemsPhase.Finished) { DoPhaseGemsFinish(); }
    }

    /// <summary>
    /// Every side tutorial opens the same way: collider on, black background faded to 0.5 over 1 s,
    /// and the character shown with "Custom1" before taps open.
    /// </summary>
    IEnumerator DoPhaseGems1() //START TUTORIAL GEMS
    {
        panelTutorial.mainCollider.SetActive(true);
        panelTutorial.background.color = Color.black;
        canTap = false;
        TweenAlpha.Begin(panelTutorial.background.gameObject, 1, 0.5f, 0);
        StartCoroutine(panelTutorial.ShowChar(LanguageManager.Instance.GetTextValue("Tutorial_Gems_1"), 450, "Custom1", false));
        yield return new WaitForSeconds(BalanceManager.timeTextTutorial);
        canTap = true;
    }

    IEnumerator DoPhaseGems2()
    {
        canTap = false;
        panelTutorial.ChangeText(LanguageManager.Instance.GetTextValue("Tutorial_Gems_2"), 450);
        yield return new WaitForSeconds(BalanceManager.timeTextTutorial);
        canTap = true;
    }

    IEnumerator DoPhaseGems3()
    {
        canTap = false;
        panelTutorial.ChangeText(LanguageManager.Instance.GetTextValue("Tutorial_Gems_3"), 450);
        yield return new WaitForSeconds(BalanceManager.timeTextTutorial);
        canTap = true;
    }

    IEnumerator DoPhaseGems4()
    {
        canTap = false;
        panelTutorial.ChangeText(LanguageManager.Instance.GetTextValue("Tutorial_Gems_4"), 450);
        yield return new WaitForSeconds(BalanceManager.timeTextTutorial);
        canTap = true;
    }

    IEnumerator DoPhaseGems5()
    {
        canTap = false;
        panelTutorial.ChangeText(LanguageManager.Instance.GetTextValue("Tutorial_Gems_5"), 450);
        yield return new WaitForSeconds(BalanceManager.timeTextTutorial);
        canTap = true;
    }

    /// <summary>
    /// Shows iconGem and fades labGems in, then sets canTap at once instead of waiting for the
    /// usual text delay.
    /// </summary>
    IEnumerator DoPhaseGems6()
    {
        canTap = false;
        StartCoroutine(panelTutorial.HideChar());
        yield return new WaitForSeconds(0.5f);
        panelTutorial.iconGem.gameObject.SetActive(true);
        TweenAlpha.Begin(panelTutorial.labGems.gameObject, 0.5f, 1, 0);
        canTap = true;
    }

    /// <summary>
    /// Waits 1.2 s after the Spine "Gems" animation starts on track 0 without looping. It then adds
    /// 15 to both the current and lifetime gem totals and invokes OnChangePlayerStats directly,
    /// where Phase23 uses the Cast helper. This step and Phase8 act on
    /// panelGameScene.panelGameOver, so that panel must exist.
    /// </summary>
    IEnumerator DoPhaseGems7()
    {
        canTap = false;
        AudioManager.Instance.soundController.PsAchievement();
        panelTutorial.iconGem.gameObject.SetActive(false);
        TweenAlpha.Begin(panelTutorial.labGems.gameObject, 0.5f, 0, 0);
        panelTutorial.skeGem.gameObject.SetActive(true);
        panelTutorial.skeGem.state.SetAnimation(0, "Gems", false);
        yield return new WaitForSeconds(1.2f);
        GameManager.Instance.playerDirector.gems += 15;
        GameManager.Instance.playerDirector.totalGemsEarned += 15;
        EventsManager.OnChangePlayerStats.Invoke();
        GameManager.Instance.gameDirector.panelGameScene.panelGameOver.PunchGems();

        panelTutorial.skeGem.gameObject.SetActive(false);
        TweenAlpha.Begin(panelTutorial.background.gameObject, 0.5f, 0, 0);
        yield return new WaitForSeconds(0.5f);
        panelTutorial.skeFinger.transform.localPosition = new Vector3(350, -450, 0);
        // Rotation and scale are set in full here because earlier steps, such as the first
        // tutorial's Phase32, can leave the finger mirrored.
        panelTutorial.skeFinger.transform.localEulerAngles = new Vector3(0, 0, 0);
        panelTutorial.skeFinger.transform.localScale = new Vector3(100, 100, 100);
        panelTutorial.skeFinger.gameObject.SetActive(true);
        panelTutorial.skeFinger.Initialize(true);
        panelTutorial.buttonUseGem.SetActive(true);
    }

    /// <summary>
    /// Calls OnLife on the game-over panel and waits one frame. NextPhase then moves Phase8 to
    /// Finished, which dispatches DoPhaseGemsFinish.
    /// </summary>
    IEnumerator DoPhaseGems8()
    {
        canTap = false;
        panelTutorial.skeFinger.gameObject.SetActive(false);
        GameManager.Instance.gameDirector.panelGameScene.panelGameOver.OnLife();
        yield return null;
        NextPhase();
    }

    /// <summary>
    /// Runs while phaseGems is already Finished, so later NextPhase calls pass this track by.
    /// </summary>
    void DoPhaseGemsFinish()
    {
        AnaliticsManager.TutorialFinished("gems");
        panelTutorial.mainCollider.SetActive(false);
        panelTutorial.HideTutorial();
    }
    #endregion

    #region ACHIEVEMENTS TUTORIAL
    /// <summary>
    /// Same dispatch shape as the gems track: no CanPlay branch, and Finished is reached after
    /// Phase12.
    /// </summary>
    private void SelectPhaseAchiev()
    {
        if (phaseAchiev == TutorialAchievPhase.Phase1) { StartCoroutine(DoPhaseAchiev1()); }
        else if (phaseAchiev == TutorialAchievPhase.Phase2) { StartCoroutine(DoPhaseAchiev2()); }
        else if (phaseAchiev == TutorialAchievPhase.Phase3) { StartCoroutine(DoPhaseAchiev3()); }
        else if (phaseAchiev == TutorialAchievPhase.Phase4) { StartCoroutine(DoPhaseAchiev4()); }
        else if (phaseAchiev == TutorialAchievPhase.Phase5) { StartCoroutine(DoPhaseAchiev5()); }
        else if (phaseAchiev == TutorialAchievPhase.Phase6) { StartCoroutine(DoPhaseAchiev6()); }
        else if (phaseAchiev == TutorialAchievPhase.Phase7) { StartCoroutine(DoPhaseAchiev7()); }
        else if (phaseAchiev == TutorialAchievPhase.Phase8) { StartCoroutine(DoPhaseAchiev8()); }
        else if (phaseAchiev == TutorialAchievPhase.Phase9) { StartCoroutine(DoPhaseAchiev9()); }
        else if (phaseAchiev == TutorialAchievPhase.Phase10) { StartCoroutine(DoPhaseAchiev10()); }
        else if (phaseAchiev == TutorialAchievPhase.Phase11) { StartCoroutine(DoPhaseAchiev11()); }
        else if (phaseAchiev == TutorialAchievPhase.Phase12) { StartCoroutine(DoPhaseAchiev12()); }
        else if (phaseAchiev == TutorialAchievPhase.Finished) { DoPhaseAchievFinish(); }
    }

    IEnumerator DoPhaseAchiev1() //START TUTORIAL ACHIEVS
    {
        panelTutorial.mainCollider.SetActive(true);
        panelTutorial.background.color = Color.black;
        canTap = false;
        TweenAlpha.Begin(panelTutorial.background.gameObject, 1, 0.5f, 0);
        StartCoroutine(panelTutorial.ShowChar(LanguageManager.Instance.GetTextValue("Tutorial_Achievements_1"), 450, "Custom1", false));
        yield return new WaitForSeconds(BalanceManager.timeTextTutorial);
        canTap = true;
    }

    IEnumerator DoPhaseAchiev2()
    {
        canTap = false;
        panelTutorial.ChangeText(LanguageManager.Instance.GetTextValue("Tutorial_Achievements_2"), 630);
        yield return new WaitForSeconds(BalanceManager.timeTextTutorial);
        canTap = true;
    }

    /// <summary>
    /// Shows buttonAvatar, waits 0.1 s, then places the finger at the button's local x + 130, y
    /// 840, rotated 180 and mirrored. Steps 3 to 10 set only the finger properties they change, so
    /// each inherits rotation and scale from the previous step, and reordering them changes the
    /// finger's orientation.
    /// </summary>
    IEnumerator DoPhaseAchiev3()
    {
        canTap = false;
        StartCoroutine(panelTutorial.HideChar());
        TweenAlpha.Begin(panelTutorial.background.gameObject, 0.5f, 0, 0);
        yield return new WaitForSeconds(0.5f);
        panelTutorial.buttonAvatar.SetActive(true);
        yield return new WaitForSeconds(0.1f);
        panelTutorial.skeFinger.transform.localPosition = new Vector3(panelTutorial.buttonAvatar.transform.localPosition.x + 130, 840, 0);
        panelTutorial.skeFinger.transform.localEulerAngles = new Vector3(0, 0, 180);
        panelTutorial.skeFinger.transform.localScale = new Vector3(-100, 100, 100);
        panelTutorial.skeFinger.gameObject.SetActive(true);
        panelTutorial.skeFinger.Initialize(true);
    }

    /// <summary>
    /// Keeps the 180 rotation from Phase3 but restores positive scale for the pointer at the
    /// achievements button.
    /// </summary>
    IEnumerator DoPhaseAchiev4()
    {
        canTap = false;
        GameManager.Instance.menuDirector.panelMainMenu.panelMainMenuButtons.OnProfile();
        panelTutorial.skeFinger.gameObject.SetActive(false);
        panelTutorial.buttonAvatar.SetActive(false);
        yield return new WaitForSeconds(0.5f);
        panelTutorial.skeFinger.transform.localPosition = new Vector3(-50, 875, 0);
        panelTutorial.skeFinger.transform.localScale = new Vector3(100, 100, 100);
        panelTutorial.skeFinger.gameObject.SetActive(true);
        panelTutorial.skeFinger.Initialize(true);
        panelTutorial.buttonAchievements.SetActive(true);
    }

    IEnumerator DoPhaseAchiev5()
    {
        canTap = false;
        GameManager.Instance.menuDirector.panelProfile.OnAchievements();
        panelTutorial.skeFinger.gameObject.SetActive(false);
        panelTutorial.buttonAchievements.SetActive(false);
        yield return new WaitForSeconds(0.5f);
        panelTutorial.skeFinger.transform.localPosition = new Vector3(130, 500, 0);
        panelTutorial.skeFinger.transform.localEulerAngles = new Vector3(0, 0, 0);
        panelTutorial.skeFinger.gameObject.SetActive(true);
        panelTutorial.skeFinger.Initialize(true);
        panelTutorial.buttonClaim.SetActive(true);
    }

    /// <summary>
    /// Claims the first achievement in the list (index 0) directly, so listAchievements must not be
    /// empty.
    /// </summary>
    IEnumerator DoPhaseAchiev6()
    {
        canTap = false;
        GameManager.Instance.menuDirector.panelProfile.achievementsManager.listAchievements[0].OnClaim();
        panelTutorial.skeFinger.gameObject.SetActive(false);
        panelTutorial.buttonClaim.SetActive(false);
        yield return new WaitForSeconds(0.3f);
        TweenAlpha.Begin(panelTutorial.background.gameObject, 0.5f, 0.5f, 0);
        StartCoroutine(panelTutorial.ShowChar(LanguageManager.Instance.GetTextValue("Tutorial_Achievements_3"), 630, "Custom1", false));
        yield return new WaitForSeconds(BalanceManager.timeTextTutorial);
        canTap = true;
    }

    IEnumerator DoPhaseAchiev7()
    {
        canTap = false;
        panelTutorial.ChangeText(LanguageManager.Instance.GetTextValue("Tutorial_Achievements_4"), 450);
        yield return new WaitForSeconds(BalanceManager.timeTextTutorial);
        canTap = true;
    }

    IEnumerator DoPhaseAchiev8()
    {
        canTap = false;
        StartCoroutine(panelTutorial.HideChar());
        TweenAlpha.Begin(panelTutorial.background.gameObject, 0.5f, 0, 0);
        yield return new WaitForSeconds(0.5f);
        panelTutorial.skeFinger.transform.localPosition = new Vector3(-60, 875, 0);
        panelTutorial.skeFinger.transform.localEulerAngles = new Vector3(0, 0, 180);
        panelTutorial.skeFinger.transform.localScale = new Vector3(-100, 100, 100);
        panelTutorial.skeFinger.gameObject.SetActive(true);
        panelTutorial.skeFinger.Initialize(true);
        panelTutorial.buttonProfile.SetActive(true);
    }

    IEnumerator DoPhaseAchiev9()
    {
        canTap = false;
        GameManager.Instance.menuDirector.panelProfile.OnProfile();
        panelTutorial.skeFinger.gameObject.SetActive(false);
        panelTutorial.buttonProfile.SetActive(false);
        yield return new WaitForSeconds(0.3f);
        panelTutorial.skeFinger.transform.localPosition = new Vector3(-160, 660, 0);
        panelTutorial.skeFinger.transform.localEulerAngles = new Vector3(0, 0, 180);
        panelTutorial.skeFinger.transform.localScale = new Vector3(-100, 100, 100);
        panelTutorial.skeFinger.gameObject.SetActive(true);
        panelTutorial.skeFinger.Initialize(true);
        panelTutorial.buttonEditAvatar.SetActive(true);
    }

    /// <summary>
    /// Resets rotation to 0 and scale to 100, undoing the mirrored, rotated finger left by Phases 8
    /// and 9.
    /// </summary>
    IEnumerator DoPhaseAchiev10()
    {
        canTap = false;
        GameManager.Instance.menuDirector.panelProfile.profileManager.OpenAvatars();
        panelTutorial.skeFinger.gameObject.SetActive(false);
        panelTutorial.buttonEditAvatar.SetActive(false);
        yield return new WaitForSeconds(0.5f);
        panelTutorial.skeFinger.transform.localPosition = new Vector3(150, 250, 0);
        panelTutorial.skeFinger.transform.localEulerAngles = new Vector3(0, 0, 0);
        panelTutorial.skeFinger.transform.localScale = new Vector3(100, 100, 100);
        panelTutorial.skeFinger.gameObject.SetActive(true);
        panelTutorial.skeFinger.Initialize(true);
        panelTutorial.buttonChangeAvatar.SetActive(true);
    }

    IEnumerator DoPhaseAchiev11()
    {
        canTap = false;
        panelTutorial.avatarItem.OnClick();
        panelTutorial.skeFinger.gameObject.SetActive(false);
        panelTutorial.buttonChangeAvatar.SetActive(false);
        yield return new WaitForSeconds(0.5f);
        TweenAlpha.Begin(panelTutorial.background.gameObject, 0.5f, 0.5f, 0);
        StartCoroutine(panelTutorial.ShowChar(LanguageManager.Instance.GetTextValue("Tutorial_Achievements_5"), 515, "Custom1", false));
        yield return new WaitForSeconds(BalanceManager.timeTextTutorial);
        canTap = true;
    }

    /// <summary>
    /// Advances itself after the hide, stepping Phase12 to Finished so the finish method runs
    /// without a tap.
    /// </summary>
    IEnumerator DoPhaseAchiev12()
    {
        canTap = false;
        StartCoroutine(panelTutorial.HideChar());
        TweenAlpha.Begin(panelTutorial.background.gameObject, 0.5f, 0, 0);
        yield return new WaitForSeconds(0.5f);
        NextPhase();
    }

    void DoPhaseAchievFinish()
    {
        AnaliticsManager.TutorialFinished("achievement");
        panelTutorial.mainCollider.SetActive(false);
        panelTutorial.HideTutorial();
    }
    #endregion

    #region ACCESORY TUTORIAL
    private void SelectPhaseAcc()
    {
        if (phaseAcc == TutorialAccPhase.Phase1) { StartCoroutine(DoPhaseAcc1()); }
        else if (phaseAcc == TutorialAccPhase.Phase2) { StartCoroutine(DoPhaseAcc2()); }
        else if (phaseAcc == TutorialAccPhase.Phase3) { StartCoroutine(DoPhaseAcc3()); }
        else if (phaseAcc == TutorialAccPhase.Phase4) { StartCoroutine(DoPhaseAcc4()); }
        else if (phaseAcc == TutorialAccPhase.Phase5) { StartCoroutine(DoPhaseAcc5()); }
        else if (phaseAcc == TutorialAccPhase.Phase6) { StartCoroutine(DoPhaseAcc6()); }
        else if (phaseAcc == TutorialAccPhase.Phase7) { StartCoroutine(DoPhaseAcc7()); }
        else if (phaseAcc == TutorialAccPhase.Phase8) { StartCoroutine(DoPhaseAcc8()); }
        else if (phaseAcc == TutorialAccPhase.Phase9) { StartCoroutine(DoPhaseAcc9()); }
        else if (phaseAcc == TutorialAccPhase.Finished) { DoPhaseAccFinish(); }
    }

    /// <summary>
    /// Unlike the other openings, it also moves the main menu camera controller to local zero
    /// before the text appears.
    /// </summary>
    IEnumerator DoPhaseAcc1() //START TUTORIAL ACCS
    {
        panelTutorial.mainCollider.SetActive(true);
        panelTutorial.background.color = Color.black;
        GameManager.Instance.menuDirector.cameraMainMenuController.transform.localPosition = Vector3.zero;
        canTap = false;
        TweenAlpha.Begin(panelTutorial.background.gameObject, 1, 0.5f, 0);
        StartCoroutine(panelTutorial.ShowChar(LanguageManager.Instance.GetTextValue("Tutorial_Accessories_1"), 450, "Custom1", false));
        yield return new WaitForSeconds(BalanceManager.timeTextTutorial);
        canTap = true;
    }

    IEnumerator DoPhaseAcc2()
    {
        canTap = false;
        panelTutorial.ChangeText(LanguageManager.Instance.GetTextValue("Tutorial_Accessories_2"), 450);
        yield return new WaitForSeconds(BalanceManager.timeTextTutorial);
        canTap = true;
    }

    IEnumerator DoPhaseAcc3()
    {
        canTap = false;
        panelTutorial.ChangeText(LanguageManager.Instance.GetTextValue("Tutorial_Accessories_3"), 450);
        yield return new WaitForSeconds(BalanceManager.timeTextTutorial);
        canTap = true;
    }

    /// <summary>
    /// First finger step of this track, so rotation and scale are both reset; Vector3.one * 100 is
    /// (100, 100, 100).
    /// </summary>
    IEnumerator DoPhaseAcc4()
    {
        canTap = false;
        TweenAlpha.Begin(panelTutorial.background.gameObject, 0.5f, 0, 0);
        StartCoroutine(panelTutorial.HideChar());
        yield return new WaitForSeconds(0.5f);
        panelTutorial.skeFinger.transform.localPosition = new Vector3(270, -860, 0);
        panelTutorial.skeFinger.transform.localEulerAngles = Vector3.zero;
        panelTutorial.skeFinger.transform.localScale = Vector3.one * 100;
        panelTutorial.skeFinger.gameObject.SetActive(true);
        panelTutorial.skeFinger.Initialize(true);
        panelTutorial.buttonStage.SetActive(true);
    }

    IEnumerator DoPhaseAcc5()
    {
        canTap = false;
        GameManager.Instance.menuDirector.panelMainMenu.panelMainMenuButtons.OnStage();
        panelTutorial.skeFinger.gameObject.SetActive(false);
        panelTutorial.buttonStage.SetActive(false);
        yield return new WaitForSeconds(0.5f);
        panelTutorial.skeFinger.transform.localPosition = new Vector3(-130, -500, 0);
        panelTutorial.skeFinger.gameObject.SetActive(true);
        panelTutorial.skeFinger.Initialize(true);
        panelTutorial.buttonRam.SetActive(true);
    }

    /// <summary>
    /// Clicks listCharacters[0] directly. Phase7 then works through panelCharacter.avatarManager.
    /// </summary>
    IEnumerator DoPhaseAcc6()
    {
        canTap = false;
        panelTutorial.skeFinger.gameObject.SetActive(false);
        panelTutorial.buttonRam.SetActive(false);
        GameManager.Instance.characterDirector.listCharacters[0].OnClick();
        yield return new WaitForSeconds(0.5f);
        panelTutorial.skeFinger.transform.localPosition = new Vector3(230, 145, 0);
        panelTutorial.skeFinger.gameObject.SetActive(true);
        panelTutorial.skeFinger.Initialize(true);
        panelTutorial.buttonRamAcc.SetActive(true);
    }

    /// <summary>
    /// Selects the avatar item at index 2, which needs at least three items. Once this phase is
    /// saved, the next Start treats the accessory track as Finished.
    /// </summary>
    IEnumerator DoPhaseAcc7()
    {
        canTap = false;
        panelTutorial.skeFinger.gameObject.SetActive(false);
        panelTutorial.buttonRamAcc.SetActive(false);
        GameManager.Instance.menuDirector.panelMainMenu.panelCharacter.avatarManager.listItems[2].OnClick();
        yield return new WaitForSeconds(0.3f);
        panelTutorial.skeFinger.transform.localPosition = new Vector3(-335, 490, 0);
        panelTutorial.skeFinger.gameObject.SetActive(true);
        panelTutorial.skeFinger.Initialize(true);
        panelTutorial.buttonClose.SetActive(true);
    }

    IEnumerator DoPhaseAcc8()
    {
        canTap = false;
        panelTutorial.skeFinger.gameObject.SetActive(false);
        panelTutorial.buttonClose.SetActive(false);
        GameManager.Instance.menuDirector.panelMainMenu.panelCharacter.OnClose();
        yield return new WaitForSeconds(0.5f);
        GameManager.Instance.characterDirector.listCharacters[0].ShowText(LanguageManager.Instance.GetTextValue("Tutorial_Accessories_4"), 450);
        yield return new WaitForSeconds(BalanceManager.timeTextTutorial);
        canTap = true;
    }

    /// <summary>
    /// Closes the character's text and, after 0.5 s, advances from Phase9 to Finished on its own.
    /// </summary>
    IEnumerator DoPhaseAcc9()
    {
        canTap = false;
        GameManager.Instance.characterDirector.listCharacters[0].CloseText();
        yield return new WaitForSeconds(0.5f);
        NextPhase();
    }

    void DoPhaseAccFinish()
    {
        AnaliticsManager.TutorialFinished("accessory");
        panelTutorial.mainCollider.SetActive(false);
        panelTutorial.HideTutorial();
    }

    #endregion

    #region MEDIUM LEVEL TUTORIAL
    private void SelectPhaseMedium()
    {
        if (phaseMedium == TutorialMediumPhase.Phase1) { StartCoroutine(DoPhaseMedium1()); }
        else if (phaseMedium == TutorialMediumPhase.Phase2) { StartCoroutine(DoPhaseMedium2()); }
        else if (phaseMedium == TutorialMediumPhase.Phase3) { StartCoroutine(DoPhaseMedium3()); }
        else if (phaseMedium == TutorialMediumPhase.Phase4) { StartCoroutine(DoPhaseMedium4()); }
        else if (phaseMedium == TutorialMediumPhase.Phase5) { StartCoroutine(DoPhaseMedium5()); }
        else if (phaseMedium == TutorialMediumPhase.Phase6) { StartCoroutine(DoPhaseMedium6()); }
        else if (phaseMedium == TutorialMediumPhase.Phase7) { StartCoroutine(DoPhaseMedium7()); }
        else if (phaseMedium == TutorialMediumPhase.Finished) { DoPhaseMediumFinish(); }
    }

    IEnumerator DoPhaseMedium1() //START TUTORIAL MEDIUM DIFFICULTY
    {
        panelTutorial.mainCollider.SetActive(true);
        panelTutorial.background.color = Color.black;
        canTap = false;
        TweenAlpha.Begin(panelTutorial.background.gameObject, 1, 0.5f, 0);
        StartCoroutine(panelTutorial.ShowChar(LanguageManager.Instance.GetTextValue("Tutorial_Difficulty_1"), 450, "Custom1", false));
        yield return new WaitForSeconds(BalanceManager.timeTextTutorial);
        canTap = true;
    }

    IEnumerator DoPhaseMedium2()
    {
        canTap = false;
        panelTutorial.ChangeText(LanguageManager.Instance.GetTextValue("Tutorial_Difficulty_2"), 450);
        yield return new WaitForSeconds(BalanceManager.timeTextTutorial);
        canTap = true;
    }

    /// <summary>
    /// Advances itself after the hide, so Phase4 starts without a tap.
    /// </summary>
    IEnumerator DoPhaseMedium3()
    {
        canTap = false;
        TweenAlpha.Begin(panelTutorial.background.gameObject, 0.5f, 0, 0);
        StartCoroutine(panelTutorial.HideChar());
        yield return new WaitForSeconds(0.5f);
        NextPhase();
    }

    /// <summary>
    /// Sets only the finger's position, the same point the first tutorial's Phase7 uses for
    /// button1Player. Rotation and scale stay as the last finger step of any track left them.
    /// </summary>
    IEnumerator DoPhaseMedium4()
    {
        canTap = false;
        yield return new WaitForSeconds(0.01f);
        panelTutorial.skeFinger.transform.localPosition = new Vector3(300, -550, 0);
        panelTutorial.skeFinger.gameObject.SetActive(true);
        panelTutorial.skeFinger.Initialize(true);
        panelTutorial.button1Player.SetActive(true);
    }

    IEnumerator DoPhaseMedium5()
    {
        canTap = false;
        panelTutorial.skeFinger.gameObject.SetActive(false);
        panelTutorial.button1Player.SetActive(false);
        GameManager.Instance.menuDirector.panelMainMenu.panelMainMenuButtons.mainScreen.OnPlayer1();
        yield return new WaitForSeconds(0.5f);
        TweenAlpha.Begin(panelTutorial.background.gameObject, 0.5f, 0.5f, 0);
        StartCoroutine(panelTutorial.ShowChar(LanguageManager.Instance.GetTextValue("Tutorial_Difficulty_3"), 450, "Custom1", false));
        yield return new WaitForSeconds(BalanceManager.timeTextTutorial);
        canTap = true;
    }

    IEnumerator DoPhaseMedium6()
    {
        canTap = false;
        panelTutorial.ChangeText(LanguageManager.Instance.GetTextValue("Tutorial_Difficulty_4"), 630);
        yield return new WaitForSeconds(BalanceManager.timeTextTutorial);
        canTap = true;
    }

    IEnumerator DoPhaseMedium7()
    {
        canTap = false;
        TweenAlpha.Begin(panelTutorial.background.gameObject, 0.5f, 0, 0);
        StartCoroutine(panelTutorial.HideChar());
        yield return new WaitForSeconds(0.5f);
        NextPhase();
    }

    void DoPhaseMediumFinish()
    {
        AnaliticsManager.TutorialFinished("difficulty");
        panelTutorial.mainCollider.SetActive(false);
        panelTutorial.HideTutorial();
    }
    #endregion

    /// <summary>
    /// Advances exactly one track per call, checked in fixed order: first, gems, achievements,
    /// accessory, medium. While the first tutorial is not at CanPlay, a call never reaches the
    /// others, even if one was started. Each advance adds 1 to the enum value, saved by the setter,
    /// then runs that track's Select; with no track running it does nothing.
    /// </summary>
    public void NextPhase()
    {
        if (isRunningFirst)
        {
            phase = (TutorialPhase)((int)phase + 1);
            SelectPhase();
        }
        else if (isRunningGems)
        {
            phaseGems = (TutorialGemsPhase)((int)phaseGems + 1);
            SelectPhaseGems();
        }
        else if (isRunningAchiev)
        {
            phaseAchiev = (TutorialAchievPhase)((int)phaseAchiev + 1);
            SelectPhaseAchiev();
        }
        else if (isRunningAcc)
        {
            phaseAcc = (TutorialAccPhase)((int)phaseAcc + 1);
            SelectPhaseAcc();
        }
        else if (isRunningMedium)
        {
            phaseMedium = (TutorialMediumPhase)((int)phaseMedium + 1);
            SelectPhaseMedium();
        }
    }

    /// <summary>
    /// Sets Phase1 whatever the current state, Finished included, and sends the analytics start
    /// event on every call. The saved Phase1 only lasts for this session, because Start turns
    /// Phase1 to Phase8 back into CanPlay.
    /// </summary>
    public void StartTutorialGems()
    {
        AnaliticsManager.TutorialStarted("gems");
        phaseGems = TutorialGemsPhase.Phase1;
        SelectPhaseGems();
    }

    public void StartTutorialAchiev()
    {
        AnaliticsManager.TutorialStarted("achievement");
        phaseAchiev = TutorialAchievPhase.Phase1;
        SelectPhaseAchiev();
    }

    public void StartTutorialAcc()
    {
        AnaliticsManager.TutorialStarted("accessory");
        phaseAcc = TutorialAccPhase.Phase1;
        SelectPhaseAcc();
    }

    public void StartTutorialMedium()
    {
        AnaliticsManager.TutorialStarted("difficulty");
        phaseMedium = TutorialMediumPhase.Phase1;
        SelectPhaseMedium();
    }

    /// <summary>
    /// A coroutine the caller must start. A skip before Phase26 repeats the happiness assignment
    /// from Phase23 and calls the gift's OnClickTutorial with false, where Phase26 passes true.
    /// </summary>
    public IEnumerator SkipTutorial()
    {
        if (GameManager.Instance.tutorialDirector.phase < TutorialPhase.Phase26)
        {
            GameManager.Instance.playerDirector.happiness = happinessTutorial;
            GameManager.Instance.playerDirector.totalHappinessEarned = happinessTutorial;
            GameManager.Instance.menuDirector.panelMainMenu.panelMainMenuButtons.mainScreen.buttonBuyItem.OnClickTutorial(false);
        }
        // The skip background fades in over 1 s and the wait matches it. Hiding the character,
        // closing both characters' boxes (so listCharacters needs two entries) and returning home
        // all happen behind it before it fades out.
        TweenAlpha.Begin(panelTutorial.backgroundSkip.gameObject, 1, 1, 0);
        yield return new WaitForSeconds(1);
        StartCoroutine(panelTutorial.HideChar());
        GameManager.Instance.characterDirector.listCharacters[0].CloseText();
        GameManager.Instance.characterDirector.listCharacters[1].CloseText();
        // Setting CanPlay saves the first tutorial as done but does not call SelectPhase, so the
        // skip itself does not run DoPhaseCanPlay. The next Start dispatches CanPlay to it.
        GameManager.Instance.tutorialDirector.phase = TutorialPhase.CanPlay;
        GameManager.Instance.menuDirector.panelMainMenu.panelMainMenuButtons.OnMain();
        panelTutorial.HideTutorial();
        EventsManager.CastGoHome();
        yield return new WaitForSeconds(0.5f);
        TweenAlpha.Begin(panelTutorial.backgroundSkip.gameObject, 1, 0, 0);
        yield return new WaitForSeconds(1);
        // The collider stays on until 1 s after the fade-out starts, so input stays blocked while
        // the skip background is still visible.
        panelTutorial.mainCollider.SetActive(false);
    }
}
