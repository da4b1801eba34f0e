/*
 * Starts EasyAR, and once it is ready, loads the mnlstarget prefab, binds it to the scene's image
 * tracker and sets it up with an image from the game's AR data path at size 8 by 8.
 */
using EasyAR;
using UnityEngine;

public class SteamArtArControl : MonoBehaviour {

	// Use this for initialization
	void Start () {
        EasyARTools.InitAR(InitAROK, 1f);
	}

    void InitAROK()
    {
        ImageTrackerBehaviour tracker = FindObjectOfType<ImageTrackerBehaviour>();

        var target = SingletonBehaviour<ResourceManager>.Instance.GetResource<ImageTargetBaseBehaviour>(ResourceSource.game, "prefab/model/", "mnlstarget", false);

        target.Bind(tracker);

        target.SetupWithImage(EasyARTools.GetARDataPath("monalisa-05.jpg", ResourceSource.game), StorageType.Absolute, "monalisa-05.jpg", new Vector2(8, 8));
    }
}
