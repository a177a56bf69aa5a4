/*
 * Refreshes every achievement item and works out whether any of them can be claimed. The answer is
 * stored in the PROFILE_ALERT preference and broadcast through EventsManager.
 */
using UnityEngine;
using System.Collections.Generic;

public class AchievementsManager : MonoBehaviour
{
    public List<AchievementItem> listAchievements;

    public UIScrollView scroll;
    
    public void Setup()
    {
        foreach (var item in listAchievements)
        {
            item.Setup();
        }
        scroll.ResetPosition();
    }

    public void CheckAnyAchievementsClaimWithSetup()
    {
        Setup();
        CheckAnyAchievementsClaim();
    }

    public void CheckAnyAchievementsClaim()
    {
        // The flag is cleared first and set again only when an active item shows its claim button,
        // stopping at the first match; activeSelf ignores the state of parent objects.
        PlayerPrefsX.SetBool("PROFILE_ALERT", false);
        foreach (var item in listAchievements)
        {
            if (item.buttonClaim.activeSelf && item.gameObject.activeSelf)
            {
                PlayerPrefsX.SetBool("PROFILE_ALERT", true);
                break;
            }
        }

        EventsManager.CastActiveProfileAlert();
    }
}
