/*
 * Builds a character from a body skeleton and a head skeleton. Setup swaps both to the data assets
 * for idMain and re-initialises them, keeping the last requested animation. Skin and animation
 * changes follow the path set by animationTranslation. Rude writes initialSkinName or
 * AnimationName and rebuilds the skeleton, while Soft changes the live skeleton or animation state
 * in place.
 */
using UnityEngine;
using System.Collections;
using Spine.Unity;
using System.Collections.Generic;

public class Character : MonoBehaviour
{
    [Header("SKELETONS")]
    public SkeletonAnimation skeMain;
    public SkeletonAnimation skeHead;
    [Header("MAIN DATA")]
    public int idMain;
    public int idOutfit;
    public int idHead;
    public int idAccesory;
    public AnimationTranslation animationTranslation;

    private bool hasOutfit;
    private bool hasHead;
    private bool hasAccesory;

    /// <summary>
    /// Empty until SetAnim runs. Setup reapplies it only when set, so a first Setup keeps each
    /// asset's own default animation.
    /// </summary>
    private string currentAnim = string.Empty;

    public void Setup(int idMain)
    {
        this.idMain = idMain;
        skeMain.skeletonDataAsset = GameManager.Instance.skeletonsDirector.listSkeCharacters[idMain];
        skeHead.skeletonDataAsset = GameManager.Instance.skeletonsDirector.listSkeHeads[idMain];

        if (currentAnim != string.Empty)
        {
            skeMain.AnimationName = currentAnim;
            skeHead.AnimationName = currentAnim;
        }

        // Initialize(true) rebuilds each skeleton so the swapped data asset takes effect.
        skeMain.Initialize(true);
        skeHead.Initialize(true);

    }


    /// <summary>
    /// An id of 0 or less means none, and an outfit overrides head and accessory. For example, (3,
    /// 2, 1) gives Outfit3 and Head0, while (0, 2, 1) gives Acc1 and Head2. In Rude mode only
    /// initialSkinName changes, and it applies at the next Initialize from Setup or SetAnimRude.
    /// </summary>
    public void ChangeSkin(int idOutfit,int idHead,int idAccesory)
    {
        this.idOutfit = idOutfit;
        hasOutfit = idOutfit > 0;
        this.idHead = idHead;
        hasHead = idHead > 0;
        this.idAccesory = idAccesory;
        hasAccesory = idAccesory > 0;

        if (animationTranslation == AnimationTranslation.Rude)
        {
            if (hasOutfit)
            {
                skeMain.initialSkinName = "Outfit" + idOutfit;
                skeHead.initialSkinName = "Head0";
            }
            else
            {
                skeMain.initialSkinName = "Acc" + idAccesory;
                skeHead.initialSkinName = "Head" + idHead;
            }
        }
        else
        {
            if (hasOutfit)
            {
                skeMain.skeleton.SetSkin("Outfit" + idOutfit);
                skeHead.skeleton.SetSkin("Head0");
            }
            else
            {
                skeMain.skeleton.SetSkin("Acc" + idAccesory);
                skeHead.skeleton.SetSkin("Head" + idHead);
            }
        }

    }

    public void SetAnimSkin(string skinIdHead,string skinIdAcc,string anim,bool loop, float delay=0)
    {
        if (animationTranslation == AnimationTranslation.Rude)
        {
            skeMain.initialSkinName = "Acc" + skinIdAcc;
            skeHead.initialSkinName = "Head" + skinIdHead;
        }
        else
        {            
            skeHead.skeleton.SetSkin("Head" + skinIdHead);
            skeMain.skeleton.SetSkin("Acc" + skinIdAcc);
        }

          
        SetAnim(anim, loop, delay);
    }

    /// <summary>
    /// Both skeletons start the same coroutine with the same delay, so body and head switch
    /// together.
    /// </summary>
    public void SetAnim(string anim, bool loop,float delay=0)
    {
        currentAnim = anim;

        if (animationTranslation == AnimationTranslation.Rude)
        {
            StartCoroutine(SetAnimRude(skeMain, anim, loop, delay));
            StartCoroutine(SetAnimRude(skeHead, anim, loop, delay));
        }
        else if (animationTranslation == AnimationTranslation.Soft)
        {
            StartCoroutine(SetAnimSoft(skeMain, anim, loop, delay));
            StartCoroutine(SetAnimSoft(skeHead, anim, loop, delay));
        }
      
    }

    /// <summary>
    /// Initialize(true) rebuilds the skeleton, so it also applies any initialSkinName set earlier
    /// and starts the animation afresh.
    /// </summary>
    IEnumerator SetAnimRude(SkeletonAnimation ske, string anim, bool loop, float delay)
    {
        yield return new WaitForSeconds(delay);
        ske.AnimationName = anim;
        ske.loop = loop;
        ske.Initialize(true);
    }

    IEnumerator SetAnimSoft(SkeletonAnimation ske, string anim, bool loop, float delay)
    {
        yield return new WaitForSeconds(delay);
        ske.state.SetAnimation(0, anim, loop);
    }

    public enum AnimationTranslation
    {
        Rude=0,
        Soft=1
    }
}
