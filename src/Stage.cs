/*
 * Calls Setup on each listed ItemStage, and hasSomeItem records whether any of them remains active
 * afterwards.
 */
using System.Collections.Generic;
using UnityEngine;

public class Stage : MonoBehaviour
{
    public List<ItemStage> listItems;

    public bool hasSomeItem;

    private void Start()
    {
    }

    public void Setup()
    {
        this.hasSomeItem = false;
        foreach (ItemStage current in this.listItems)
        {
            current.Setup();
            if (current.gameObject.activeSelf)
            {
                this.hasSomeItem = true;
            }
        }
    }
}
