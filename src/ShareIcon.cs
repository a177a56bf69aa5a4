/*
 * Sets the sibling UISprite to "ShareIconAndroid" on each enable, caching the lookup.
 */
using UnityEngine;

public class ShareIcon : MonoBehaviour
{
    private UISprite icon;

    private void OnEnable()
    {
        if (this.icon == null)
        {
            this.icon = base.GetComponent<UISprite>();
        }
        this.icon.spriteName = "ShareIconAndroid";
    }
}
