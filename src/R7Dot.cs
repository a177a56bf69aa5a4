using UnityEngine;
using Spine.Unity;

/// <summary>
/// One dot of the pattern. A disabled dot is hidden and never joins a line.
/// </summary>
public class R7Dot : MonoBehaviour
{
    public SkeletonAnimation ske;
    public bool isActive = true;
    [HideInInspector]
    public bool isSad;

    public void ChangeAnim(string anim)
    {
        this.ske.state.SetAnimation(0, anim, true);
    }

    public void Disable()
    {
        this.isActive = false;
        this.gameObject.SetActive(false);
    }
}
