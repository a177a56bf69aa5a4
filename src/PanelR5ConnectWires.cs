/*
 * Sets up the wire-connection board. The first N wire pairs get distinct random colour types, and
 * the rest are disabled. The right-hand list is shuffled first, so each left wire's partner is a
 * random right wire.
 */
using UnityEngine;
using System.Collections.Generic;
using SmartLocalization;

public class PanelR5ConnectWires : PanelMiniGameBase {
	[Header("WIRES")]
	public UIGrid gridWiresLeft;
	public UIGrid gridWiresRight;
	public List<R5Wire> listWiresLeft;
	public List<R5Wire> listWiresRight;
	[HideInInspector]
	public R5Wire wireOrigin;
	public List<R5Wire.R5WireType> listTypes;
	[Header("LINE RENDERER")]
	public LineRenderer lineWirePrefab;
	public Transform linesParent;
	[HideInInspector]
	public LineRenderer currentLine;
	[HideInInspector]
	public bool isDrawingLine;
	[HideInInspector]
	public bool lineFinished;
	[HideInInspector]
 	public R5ConnectWires minigame;

 	public List<Transform> listPosFinish;

	public void SetupWires(int difficulty, R5ConnectWires minigame){
		this.minigame = minigame;
		isDrawingLine = false;
		lineFinished = false;

		int numWires = 0;
		// Difficulty 1–5 gives that many wires. Any other value leaves 0, which disables every
		// wire.
		switch(difficulty){
			case 1:
				numWires = 1;
				break;
			case 2:
				numWires = 2;
				break;
			case 3:
				numWires = 3;
				break;
			case 4:
				numWires = 4;
				break;
			case 5:
				numWires = 5;
                break;
            default:
                break;
		}

		UtilsIXROVEL.Shuffle(listWiresRight);
		// listWiresRight must be at least as long as listWiresLeft.
		for(int i = 0; i < listWiresLeft.Count; i++){
			if(i >= numWires){
				listWiresLeft[i].DisableWire();
				listWiresRight[i].DisableWire();
			}else{
				// Each chosen type is removed from listTypes, so no two pairs share a colour. The
				// list shrinks by numWires on every call.
				int type = Random.Range(0, listTypes.Count);
				listWiresLeft[i].Setup(listTypes[type], this);
				listWiresRight[i].Setup(listTypes[type], this);
				listTypes.RemoveAt(type);
			}
		}
	}
}
