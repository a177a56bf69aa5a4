/*
 * Recolors the attached UIWidget whenever EventsManager raises a background color change.
 */
using UnityEngine;

public class BackgroundManager : MonoBehaviour
{
    UIWidget background;
    
    void Awake()
    {
        background = GetComponent<UIWidget>();

        EventsManager.OnChangeBackgroundColor += new EventsManager.ActionEventColor(ChangeBackgroundColor);
    }

    void OnDestroy()
    {
        // A new delegate with the same target and method compares equal, so this removes the
        // handler added in Awake.
        EventsManager.OnChangeBackgroundColor -= new EventsManager.ActionEventColor(ChangeBackgroundColor);
    }

    void  ChangeBackgroundColor(Color color)
    {
        background.color = color;
    }
}
