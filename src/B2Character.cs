/*
 * Shows one character built from accessory, hat and circle Spine skeletons, all kept on the same
 * numbered animation variant; the main character leaves its circle skeleton unanimated. Setup must
 * run first, since it stores the idAnim, panel and isMain values the other calls use.
 */
using UnityEngine;
using Spine.Unity;
using Spine;

public class B2Character : MonoBehaviour 
{
    public BoxCollider boxCollider;
    public SkeletonAnimation skeAcc;
    public SkeletonAnimation skeHat;
    public SkeletonAnimation skeCircle;

    private int idAnim;
    public bool isCorrect;
    private PanelB2FindBit panel;
	
    private bool isMain;

    void ChangeAnim(string anim, bool loop)
    {     
        // Names combine the prefix and the variant, so Idle with idAnim 2 plays Idle2.
        skeAcc.state.SetAnimation(0, anim+idAnim, loop);
        skeHat.state.SetAnimation(0, anim + idAnim, loop);
        if (!isMain)
        {
            skeCircle.state.SetAnimation(0, anim + idAnim, loop);
        }
    }

    private void OnClick()
    {
        if(GameManager.Instance.gameRuning)
        {
            panel.FinishCorrect();
        }  
    }

    public void Setup(int idAnim,int idSkinAcc,int idSkinHat,bool isCorrect,PanelB2FindBit panel,bool isMain)
    {
        this.idAnim = idAnim;
        this.panel = panel;

        this.isCorrect = isCorrect;
        this.isMain = isMain;

        // OnClick itself does not check isCorrect; the collider is enabled only for the correct
        // character.
        boxCollider.enabled = isCorrect;

        ChangeAnim("Idle", true);
        skeAcc.skeleton.SetSkin("Acc" + idSkinAcc);
        skeHat.skeleton.SetSkin("Hat" + idSkinHat);
    }

    public void DoWin()
    {
        ChangeAnim("Win", true);

    }

    public void DoLose()
    {
        ChangeAnim("Loose", false);
    }
}
