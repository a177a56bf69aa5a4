/*
 * Holds a drop area's physics layer, its target skeleton and its target color; setting the color
 * also switches the target skeleton to the skin with the same name.
 */
using UnityEngine;
using DG.Tweening;

public class B4DropArea : MonoBehaviour
{
    public int layerLab;
    private B4Ball.TypeColor mTargetColor;
    [SerializeField]
    private Spine.Unity.SkeletonAnimation _target;

    public B4Ball.TypeColor TargetColor
    {
        get
        {
            return mTargetColor;
        }
        set
        {
            mTargetColor = value;
            Debug.LogWarning(mTargetColor.ToString());
            _target.skeleton.SetSkin(mTargetColor.ToString());
        }
    }
    
    public Spine.Unity.SkeletonAnimation Target
    {
        get  { return _target;}
        set  {_target = value;}
    }
}
