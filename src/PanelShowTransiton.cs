/*
 * Performs the full-screen transition wipe and the mini-game instruction card. Awake registers
 * this panel with TransitionManager and computes the off-screen x position. ShowTransition slides
 * the background in from the right, and iTween's oncomplete callbacks, named by string, chain
 * FinishHalfTransition (which raises the half event and slides it out to the left) and then
 * FinishTransition (which raises the full event). ShowInfoGame shows the message card, with an
 * optional gesture animation, and slides it off to the right after a delay.
 */
using UnityEngine;
using Structs;

public class PanelShowTransiton : MonoBehaviour
{
    UIRoot mRoot;
    /// <summary>
    /// Local x just beyond the right screen edge. Its negative is the matching spot beyond the left
    /// edge.
    /// </summary>
    float posBack;

    bool showMsg;
    string msg;    

    public float timeTransition;
    public UITexture background;

    public UISprite backgroundInfo;
    public GameObject backCollider;
    public UILabel labInfoMiniGame;
    public Spine.Unity.SkeletonAnimation skeGesture;

    void Awake()
    {
        TransitionManager.Instance.panelShowTransition = this;

        backgroundInfo.gameObject.SetActive(false);

        mRoot = NGUITools.FindInParents<UIRoot>(transform.parent);
        // Half the screen width in NGUI units plus half the background width. Example: width 1920,
        // adjustment 1 and background width 2048 give 960 + 1024 = 1984.
        posBack = NGUITools.screenSize.x / 2 * mRoot.pixelSizeAdjustment + background.width / 2f;
        background.transform.localPosition = new Vector3(posBack, 0, 0);

        backCollider.SetActive(false);
    }

    void Update()
    {
        Rect moveUV = background.uvRect;        
    }

    #region ANIM

    void FinishHalfTransition()
    {
        EventsManager.CastFinishHalfTranstion();
        // The oncomplete targets are method names as strings, so renaming FinishHalfTransition or
        // FinishTransition silently breaks the chain.
        iTween.MoveTo(background.gameObject, iTween.Hash("x", -posBack, "time", timeTransition, "islocal", true, "easetype", iTween.EaseType.easeInExpo, "oncomplete", "FinishTransition", "oncompletetarget", this.gameObject));
    }

    void FinishTransition()
    {        
        // Turns off the collider that ShowTransition enabled, once the wipe has left the screen.
        backCollider.SetActive(false);
        EventsManager.CastFinishFullTranstion();
    }

    void HideInfo()
    {
        backgroundInfo.gameObject.SetActive(false);        
        labInfoMiniGame.gameObject.SetActive(false);
    }

    /// <summary>
    /// Always restarts from posBack, so a new call resets the position instead of continuing from
    /// where the background is. The slide in starts after 0.2 s and takes timeTransition.
    /// </summary>
    public void ShowTransition()
    {
        HideInfo();        

        background.mainTexture = GameManager.Instance.characterDirector.listCharacters[GameManager.Instance.characterDirector.currentID].textureTransition;

        backCollider.SetActive(true);
        background.transform.localPosition = new Vector3(posBack, 0, 0);
        iTween.MoveTo(background.gameObject, iTween.Hash("x", 0, "time", timeTransition, "islocal", true, "easetype", iTween.EaseType.easeOutExpo, "oncomplete", "FinishHalfTransition", "oncompletetarget", this.gameObject, "delay", 0.2f));
    }

    public void ShowInfoGame(string msg, TypeGesture gesture)
    {
        float t = 0;
        // With no gesture the card is short (height 415), the label is centered and the card
        // leaves after 0.5 s. With a gesture the card is taller (778), the label moves up 150, the
        // animation whose name equals the enum value plays, and the card leaves after 1.5 s.
        if (gesture == TypeGesture.None)
        {
            skeGesture.gameObject.SetActive(false);
            labInfoMiniGame.transform.localPosition = Vector3.zero;
            backgroundInfo.height = 415;
            t = 0.5f;
        }
        else
        {
            labInfoMiniGame.transform.localPosition = new Vector3(0, 150, 0);
            backgroundInfo.height = 778;
            skeGesture.gameObject.SetActive(true);
            skeGesture.AnimationName = gesture.ToString();
            skeGesture.Initialize(true);
            t = 1.5f;
        }

        backgroundInfo.spriteName = GameManager.Instance.characterDirector.listCharacters[GameManager.Instance.characterDirector.currentID].spriteTransitionMsg;
        backgroundInfo.gameObject.SetActive(true);    
        labInfoMiniGame.gameObject.SetActive(true);
        backgroundInfo.color = background.color;
        backgroundInfo.gameObject.SetActive(true);
        labInfoMiniGame.text = msg;
        backgroundInfo.transform.localPosition = Vector3.zero;
        iTween.PunchScale(labInfoMiniGame.gameObject, iTween.Hash("amount", Vector3.one * 0.8f, "time", 0.5f));

        labInfoMiniGame.alpha = 1;
        backgroundInfo.alpha = 1;

        // Recomputed on each call with the same formula as posBack, then the card eases off to the
        // right over 0.5 s after the delay t.
        float posFinal = NGUITools.screenSize.x / 2 * mRoot.pixelSizeAdjustment + background.width / 2f;
        iTween.MoveTo(backgroundInfo.gameObject, iTween.Hash("x", posFinal, "islocal", true, "time", 0.5f, "delay", t, "easetype", iTween.EaseType.easeInExpo));
    }

    void UpdateLabel(float alpha)
    {
        labInfoMiniGame.alpha = alpha;
        backgroundInfo.alpha = alpha;
    }
    #endregion    
}
