/*
 * Formats one marker on a level progress track from its position and level. Position 2 shows the
 * level number at the big size. Other positions hide the number and use the big size with a gift
 * icon on multiples of 5, and the small size otherwise. Negative levels only affect visibility.
 */
using UnityEngine;

public class LevelProgress : MonoBehaviour {

	public UIWidget widget;
	public UISprite background;
	public UILabel labLevel;
	public UISprite rewardIcon;

	private void SetupAssets(bool hasLevel, int level, bool isSizeBig, bool hasReward){
		labLevel.text = level.ToString();
		labLevel.gameObject.SetActive(hasLevel);

		if (isSizeBig) {
			widget.width = 115;
			widget.height = 115;

			background.width = 109;
			background.height = 109;
		} else {
			widget.width = 49;
			widget.height = 49;

			background.width = 43;
			background.height = 43;
		}

		rewardIcon.gameObject.SetActive(hasReward);

		if (hasReward){
			// Gift tiers are 1-10 Gift0, 11-20 Gift1, 21-30 Gift2 and above 30 Gift3; e.g. level
			// 15 shows Gift1.
			if (level <= 10){
				rewardIcon.spriteName = "Gift0";
			} else if (level <= 20){
				rewardIcon.spriteName = "Gift1";
			} else if (level <= 30){
				rewardIcon.spriteName = "Gift2";
			} else {
				rewardIcon.spriteName = "Gift3";
			}

			rewardIcon.MakePixelPerfect();
		}
	}
	public void Setup(int pos, int level){
		
		// Position 2 is always visible; other positions are visible only for levels above 0, so
		// level 0 is laid out but transparent.
		if (level > 0 || pos == 2){
			widget.alpha = 1;
		} else {
			widget.alpha = 0;
		}

		if (level >= 0){
			if (pos == 2){
				SetupAssets(true, level, true, false);
			} else {
				labLevel.gameObject.SetActive(false);

				// Level 0 counts as a multiple of 5, so it gets the big size and a gift icon while
				// its alpha is 0.
				if(level % 5 == 0){
					SetupAssets(false, level, true, true);
				} else {
					SetupAssets(false, level, false, false);
				}
			}
		}


	}
}
