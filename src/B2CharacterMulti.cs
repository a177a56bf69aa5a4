/*
 * Animates a character from accessory and hat Spine skeletons that share one animation variant,
 * picked at random by Setup.
 */
using UnityEngine;
using Spine.Unity;
using Spine;

public class B2CharacterMulti : MonoBehaviour
{
    public SkeletonAnimation skeAcc;
    public SkeletonAnimation skeHat;
    private int idAnim;

    void ChangeAnim(string anim, bool loop)
    {     
        skeAcc.state.SetAnimation(0, anim+idAnim, loop);
        skeHat.state.SetAnimation(0, anim + idAnim, loop);
    }

    public void Setup(string skinAcc,string skinHat)
    {
        // Int Random.Range excludes the maximum, so the variant is 0 to 3, giving Idle0 to Idle3.
        idAnim = Random.Range(0, 4);
        ChangeAnim("Idle", true);
        skeAcc.skeleton.SetSkin(skinAcc);
        skeHat.skeleton.SetSkin(skinHat);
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
