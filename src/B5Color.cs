/*
 * Makes a tappable color blob that cycles through the first maxColors skins. A tap plays the
 * "Change" animation. When an animation completes after a tap, the blob returns to idle, advances
 * one skin and asks the B5SameColor game to CheckFinish. Setup must supply the owning game and the
 * cycle length before any tap.
 */
using UnityEngine;

public class B5Color : MonoBehaviour {

    public enum TypeSkins : int
    {
        Blue,
        Green,
        Purple,
        Red,
        Yellow,
        MaxVal
    }

    public Spine.Unity.SkeletonAnimation ske;
    private TypeSkins _typeSkin;

    private B5SameColor minigame;
    private bool isHitted;
    private int maxColors;
    private int idAnim;

    public TypeSkins typeSkin
    {
        set
        {
            _typeSkin = value;
            ChangeSkin();
        }
        get { return _typeSkin; }
    }

    void Start()
    {
        isHitted = false;
        ske.state.Complete += OnComplete;
    }

    void Update() {

    }

    void ChangeSkin()
    {
        ske.skeleton.SetSkin(typeSkin.ToString());
    }

    public void SetRandomAnim(string anim)
    {
        ske.state.SetAnimation(0, anim+ idAnim, true);
    }

    void OnTap(TapGesture gesture)
    {
        if(GameManager.Instance.gameRuning && !GameManager.Instance.isPaused && gesture.Selection != null)
        {
            if (gesture.Selection == this.gameObject)
            {
                isHitted = true;
                ske.state.SetAnimation(0, "Change", false);
                AudioManager.Instance.soundController.PsMvoices();
            }
        }
    }

    void OnComplete(Spine.TrackEntry track)
    {
        // Complete also fires at the end of each looping idle cycle, so isHitted limits this to
        // the end of a tap's animation.
        if (isHitted)
        {
            SetRandomAnim("Idle");
            isHitted = false;
            var skin = typeSkin + 1;
            // Wraps the cycle: with maxColors 3, Blue goes to Green, then Purple, then back to
            // Blue.
            if ((int)skin == maxColors)
            {
                skin = 0;
            }
            typeSkin = skin;
            minigame.CheckFinish();
        }
    }

    public void Setup(TypeSkins skin, int maxColor, B5SameColor minigame,int idAnim)
    {
        this.idAnim = idAnim;
        maxColors = maxColor;
        this.minigame = minigame;
        typeSkin = skin;
        SetRandomAnim("Idle");
    }
}
