/*
 * Sets two check sprites per player. A player's first check lights when their count is above 0 and
 * the second when it is above 1. Every other check shows the empty back sprite, so a count of 1
 * lights one check.
 */
using UnityEngine;

public class PanelB1PushBitsMulti : PanelMiniGameBase {
	public UISprite spriteCheck1_P1;
	public UISprite spriteCheck2_P1;
	public UISprite spriteCheck1_P2;
	public UISprite spriteCheck2_P2;
	public void SetupChecks(int numCorrectP1, int numCorrectP2){
		spriteCheck1_P1.spriteName = "R6CheckBack";
		spriteCheck1_P2.spriteName = "R6CheckBack";
		spriteCheck2_P1.spriteName = "R6CheckBack";
		spriteCheck2_P2.spriteName = "R6CheckBack";
		if(numCorrectP1 > 0)spriteCheck1_P1.spriteName = "R6Check";
		if(numCorrectP1 > 1)spriteCheck2_P1.spriteName = "R6Check";
		if(numCorrectP2 > 0)spriteCheck1_P2.spriteName = "R6Check";
		if(numCorrectP2 > 1)spriteCheck2_P2.spriteName = "R6Check";
	}
}
