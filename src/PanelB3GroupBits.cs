/*
 * Activates as many minions as the difficulty allows, passes each one numPositions, and judges
 * where they are placed. Difficulty 4, for example, shows 6 minions with 4 positions. Extra
 * minions are deactivated and both grids repositioned to close the gaps. CheckFinish ends the game
 * as a loss as soon as any placed minion is wrong. It ends it as a win only once every active
 * minion is placed and none is wrong.
 */
using UnityEngine;
using System.Collections.Generic;

public class PanelB3GroupBits : PanelMiniGameBase
{
    B3GroupBits minigame;

    public UIGrid grid1;
    public UIGrid grid2;

    public List<B3Minion> listMinions;

    public int depthMinion;

    public void Setup(int difficulty, B3GroupBits minigame)
    {
        this.minigame = minigame;

        int numMinions = 0;
        int numPositions = 0;

        switch (difficulty)
        {
            case 1:
                numMinions = 2;
                numPositions = 2;
                break;
            case 2:
                numMinions = 4;
                numPositions = 3;
                break;
            case 3:
                numMinions = 5;
                numPositions = 3;
                break;
            case 4:
                numMinions = 6;
                numPositions = 4;
                break;
            case 5:
                numMinions = 8;
                numPositions = 4;
                break;
        }

        for (int i = 0; i < listMinions.Count; i++)
        {
            if (i < numMinions)
            {
                listMinions[i].Setup(numPositions, this);
            }
            else {
                listMinions[i].gameObject.SetActive(false);
            }
        }

        grid1.Reposition();
        grid2.Reposition();

        depthMinion = 0;
    }

    /// <summary>
    /// When nothing is placed wrong but some minions are still unplaced, this returns without
    /// calling minigame.
    /// </summary>
    public void CheckFinish()
    {
        bool isCorrect = true;
        bool allPlaced = true;
        foreach (B3Minion minion in listMinions)
        {
            if (minion.gameObject.activeSelf && minion.isMoved && !minion.isCorrect)
            {
                isCorrect = false;
            }

            if (minion.gameObject.activeSelf && !minion.isMoved)
            {
                allPlaced = false;
            }
        }

        if (allPlaced && isCorrect)
        {
            minigame.FinishGame(isCorrect);
        }
        else if (!isCorrect)
        {
            minigame.FinishGame(isCorrect);
            foreach (B3Minion minion in listMinions)
            {
                if (minion.gameObject.activeSelf)
                {
                    minion.DoLoose();
                }
            }
        }
    }
}
