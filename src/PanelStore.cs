/*
 * Setup refreshes every shop item and scrolls the view back to its start; the reward popup is
 * hidden on Start.
 */
using System.Collections.Generic;
using UnityEngine;

public class PanelStore : MonoBehaviour
{

    public UIWidget widget;
    public List<ItemShop> listItems;
    public UIScrollView scroll;
    public RewardItem rewardItem;

    void Start()
    {
        rewardItem.Hide();
    }

    public void Setup()
    {
        foreach(ItemShop item in listItems)
        {
            item.Setup();
        }
        scroll.ResetPosition();
    }
}
