using UnityEngine;

public class BackgroundManager : MonoBehaviour
{
    UIWidget background;
    
    void Awake()
    {
        background = GetComponent<UIWidget>();

        // The handler is added in Awake and never removed here.
        EventsManager.OnChangeBackgroundColor += new EventsManager.ActionEventColor(ChangeBackgroundColor);
    }

    void  ChangeBackgroundColor(Color color)
    {
        background.color = color;
    }
}
