/*
 * Lays out the level progress bar shown at the end of a run. Level entries are numbered so the
 * current level sits at index 2, and the player's avatar is placed above it. Best and last level
 * markers are placed on upcoming entries. Optional markers show the running happiness total at the
 * next three multiples of five.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class BarProgressLevel : MonoBehaviour
{
    [Header("AVATAR")]
    public UISprite avatarMeFinish;
    public UISprite avatarMeGameOver;
    public UILabel labHappiness;
    public GameObject avatarFinish;
    public GameObject avatarGameOver;

    [Header("LEVELS")]
    public UITable tableLevels;
    public List<LevelProgress> listLevels;
    [Header("MARKS")]
    public GameObject bestLevel;
    public GameObject lastLevel;
    [Header("AMOUNT HAPPINESS")]
    public GameObject amountHappyness1;
    public GameObject amountHappyness2;
    public GameObject amountHappyness3;
    public UILabel labAmountHappiness1;
    public UILabel labAmountHappiness2;
    public UILabel labAmountHappiness3;

    public void Setup(int numLevel, int earnedHappiness, bool showAmounts, bool showAvatarFinish, bool showBestLast)
    {
        var indexItem = 0;
        // Entries start two levels before the current one: with numLevel 7 the entries read 5, 6,
        // 7, 8 and so on, so the current level is at index 2.
        var numItem = numLevel - 2;

        foreach (var item in listLevels)
        {
            item.Setup(indexItem, numItem);
            indexItem++;
            numItem++;
        }

        tableLevels.Reposition();
                        

        avatarFinish.SetActive(showAvatarFinish);
        avatarGameOver.SetActive(!showAvatarFinish);

        if (showAvatarFinish)
        {
            // Index 2 is the current level, so the avatar is drawn above it; the finish and
            // game-over layouts use different heights.
            avatarMeFinish.transform.localPosition = new Vector3(listLevels[2].transform.localPosition.x, 480, 0);
            avatarMeFinish.spriteName = UnityEngine.PlayerPrefs.GetString("AVATAR_SELECTED", "NullAvatar");
        }
        else
        {
            avatarMeGameOver.transform.localPosition = new Vector3(listLevels[2].transform.localPosition.x, 560, 0);            
            avatarMeGameOver.spriteName = UnityEngine.PlayerPrefs.GetString("AVATAR_SELECTED", "NullAvatar");
        }

        labHappiness.text = earnedHappiness.ToString();

        lastLevel.SetActive(false);
        bestLevel.SetActive(false);

        int maxLevelPos = 0;
        int lastLevelPos = 0;

        if (GameManager.Instance.difficultyMode == Structs.DifficultyMode.Easy)
        {
            // Subtracting the first entry's number turns a level into a list index: maxLevelEasy
            // 12 with numLevel 7 gives 12 - 5 = 7. For any other difficulty both values stay 0 and
            // no marker is shown.
            maxLevelPos = GameManager.Instance.playerDirector.maxLevelEasy - (numLevel - 2);
            lastLevelPos = GameManager.Instance.playerDirector.lastLevelEasy - (numLevel - 2);
        }
        else if (GameManager.Instance.difficultyMode == Structs.DifficultyMode.Medium)
        {
            maxLevelPos = GameManager.Instance.playerDirector.maxLevelMedium - (numLevel - 2);
            lastLevelPos = GameManager.Instance.playerDirector.lastLevelMedium - (numLevel - 2);
        }
        else if (GameManager.Instance.difficultyMode == Structs.DifficultyMode.Hard)
        {
            maxLevelPos = GameManager.Instance.playerDirector.maxLevelHard - (numLevel - 2);
            lastLevelPos = GameManager.Instance.playerDirector.lastLevelHard - (numLevel - 2);
        }
        
        // Markers appear only for indices 3 to 12, that is, levels after the current one and up to
        // ten ahead. The list must hold at least 13 entries.
        if (maxLevelPos > 2 && maxLevelPos <= 12 && showBestLast)
        {
            bestLevel.SetActive(true);
            bestLevel.transform.position = listLevels[maxLevelPos].transform.position;
        }
        if (lastLevelPos > 2 && lastLevelPos <= 12 && showBestLast)
        {
            lastLevel.SetActive(true);
            lastLevel.transform.position = listLevels[lastLevelPos].transform.position;
        }

        if (showAmounts)
        {
            int index = 0;
            int total = earnedHappiness;
            int number = GameManager.Instance.gameDirector.numRewards;

            amountHappyness1.SetActive(true);
            // The expression 5 - numLevel % 5 steps forward to the next multiple of five, and + 2
            // adds the offset of the first entry. numLevel 7 gives index 5, which is level 10;
            // numLevel 10 gives index 7, which is level 15.
            index = 5 - (numLevel % 5) + 2;
            amountHappyness1.transform.localPosition = new Vector3(listLevels[index].transform.localPosition.x, -163, 0);
            // Each marker adds the reward for the next reward count to the running total, so each
            // label shows earnedHappiness plus every reward up to that marker.
            number++;
            total += BalanceManager.AmountHappiness(number);
            labAmountHappiness1.text = total.ToString();

            index = 10 - (numLevel % 5) + 2;
            amountHappyness2.SetActive(true);
            amountHappyness2.transform.localPosition = new Vector3(listLevels[index].transform.localPosition.x, -163, 0);
            number++;
            total += BalanceManager.AmountHappiness(number);
            labAmountHappiness2.text = total.ToString();

            index = 15 - (numLevel % 5) + 2;
            // The third marker falls at index 13 to 17 and is shown only when the list is long
            // enough.
            if (index < listLevels.Count)
            {
                amountHappyness3.SetActive(true);
                amountHappyness3.transform.localPosition = new Vector3(listLevels[index].transform.localPosition.x, -163, 0);
                number++;
                total += BalanceManager.AmountHappiness(number);
                labAmountHappiness3.text = total.ToString();
            }
            else
            {
                amountHappyness3.SetActive(false);
            }
        }
        else
        {
            amountHappyness1.SetActive(false);
            amountHappyness2.SetActive(false);
            amountHappyness3.SetActive(false);
        }
    }
}
