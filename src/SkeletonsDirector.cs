/*
 * Holds the Spine skeleton data lists for characters and heads and registers itself with the game
 * manager on wake.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

using Spine.Unity;
using Spine;


public class SkeletonsDirector : MonoBehaviour
{
	[Header("CHARACTERS")]
	public List<SkeletonDataAsset> listSkeCharacters;
	[Header("HEADS")]
	public List<SkeletonDataAsset> listSkeHeads;



	void Awake()
	{
		GameManager.Instance.skeletonsDirector = this;
	}
}
