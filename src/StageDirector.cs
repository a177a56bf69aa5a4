/*
 * Registers itself with the game manager on wake, then sets up its assigned current stage in
 * Start.
 */
using UnityEngine;

public class StageDirector : MonoBehaviour {


	public GameObject coinStagePrefab;
    public GameObject coinBackStagePrefab;

    public Stage currentStage;

	void Awake() 
	{
		GameManager.Instance.stageDirector = this;
	}

    void Start()
    {
        currentStage.Setup();
    }

}
