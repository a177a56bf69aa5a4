/*
 * Spawns minions one at a time into random free slots from listPositions, alternating blue and
 * red, 0.3 seconds apart. Once numMinions are on screen, the oldest is hidden and its slot
 * returned to the pool before the next spawn. CheckMinion lowers each player's amount on correct
 * drops. When either amount reaches zero the spawning stops and the minigame gets both totals. The
 * minions of the finished colour then win and the others lose.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PanelB3GroupBitsMulti : PanelMiniGameBase
{
    B3GroupBitsMulti minigame;

    public int numAmountP1;
    public int numAmountP2;
    public int currentNumMinions;

    public B3MinionMulti minionPrefab;

    public UIGrid gridP1;
    public UIGrid gridP2;

    public List<B3MinionMulti> listMinions;

    public UILabel labAmountP1;
    public UILabel labAmountP2;

    public List<Transform> listPositions;

    void SetAmount()
    {
        labAmountP1.text = "x " + numAmountP1.ToString();
        labAmountP2.text = "x " + numAmountP2.ToString();
    }

    IEnumerator ShowMinions(int numMinions, float timeShow)
    {
        bool isBlue = true;
        currentNumMinions = 0;
        // Loops until one player's amount reaches zero. Both amounts must start above zero or no
        // minion spawns at all.
        while (numAmountP1 > 0 && numAmountP2 > 0)
        {
            // At the cap, removing the oldest frees a slot so the spawn below always runs. With 8
            // minions, the ninth spawn replaces the first.
            if (currentNumMinions == numMinions)
            {
                listMinions[0].DoHide();
                AddExternalPos(listMinions[0]);
            }
            if (currentNumMinions < numMinions)
            {
                currentNumMinions ++;
                int idPos = Random.Range(0, listPositions.Count);
                if (isBlue)
                {
                    CreateMinion(listPositions[idPos], B3GroupBits.Skins.Blue);
                }
                else
                {
                    CreateMinion(listPositions[idPos], B3GroupBits.Skins.Red);
                }
                isBlue = !isBlue;
                listPositions.RemoveAt(idPos);
                yield return new WaitForSeconds(0.3f);
            }            
        }

        minigame.FinishGame(numAmountP1, numAmountP2);
        foreach (B3MinionMulti minion in listMinions)
        {
            // Blue belongs to player 1 and red to player 2, so a colour wins when its player's
            // amount is at or below zero.
            if (numAmountP1 <= 0 && minion.skin == B3GroupBits.Skins.Blue ||
                numAmountP2 <= 0 && minion.skin == B3GroupBits.Skins.Red)
            {
                minion.DoWin();
            }
            else
            {
                minion.DoLoose();
            }
        }
    }

    void CreateMinion(Transform pos, B3GroupBits.Skins skin)
    {
        B3MinionMulti minion = Instantiate(minionPrefab);
        minion.transform.parent = pos;
        minion.transform.localPosition = Vector3.zero;
        minion.transform.localScale = Vector3.one;
        minion.Setup(this, skin);
        listMinions.Add(minion);
    }

    public void Setup(int difficulty, B3GroupBitsMulti minigame)
    {
        this.minigame = minigame;

        int numMinions = 0;
        float speedShow = 0;

        switch (difficulty)
        {
            case 1:
                numMinions = 6;
                speedShow = 3f;
                break;
            case 2:
                numMinions = 8;
                speedShow = 2f;
                break;
            default:
                numMinions = 10;
                speedShow = 1f;
                break;
        }

        SetAmount();

        StartCoroutine(ShowMinions(numMinions, speedShow));
    }

    /// <summary>
    /// Only a match between minion skin and zone skin counts. A mismatch changes no amount but
    /// still refreshes the labels.
    /// </summary>
    public void CheckMinion(B3GroupBits.Skins skinMinion, B3GroupBits.Skins skinZone)
    {
        if (skinMinion == skinZone && skinMinion == B3GroupBits.Skins.Blue)
        {
            numAmountP1--;
        }
        else if (skinMinion == skinZone && skinMinion == B3GroupBits.Skins.Red)
        {
            numAmountP2--;
        }
        SetAmount();
    }

    /// <summary>
    /// Frees a slot for the spawner: lowers the live count, returns the parent transform to the
    /// pool and drops the minion from the list.
    /// </summary>
    public void AddExternalPos(B3MinionMulti minion)
    {
        currentNumMinions--;
        listPositions.Add(minion.transform.parent);
        listMinions.Remove(minion);
    }
}
