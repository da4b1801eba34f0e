/*
 * Registers twelve printed card images, six fish and six corals, with the scene's EasyAR image
 * tracker. Start hands CreateTargets to EasyARTools.InitAR as a callback instead of calling it
 * directly, so EasyARTools decides when the targets are built. CreateTargets finds the one
 * ImageTrackerBehaviour. For each card it then loads a target prefab from the game's
 * "prefab/model/" resources, binds it to that tracker and points it at a JPEG under the AR data
 * path. RequestOK and RequestError are HTTP response handlers that both close the loading panel;
 * RequestOK also decrypts and logs the reply before building the targets.
 */
using UnityEngine;
using EasyAR;
public class SteamScienceArControl : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        // Start only begins AR setup; nothing else in this class runs on its own.
        SendEasyARKey();
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void SendEasyARKey()
    {
        // CreateTargets is passed as a method group, so it runs whenever InitAR invokes the
        // callback, not at this point in Start.
        EasyARTools.InitAR(CreateTargets);
    }

    private void RequestOK(HttpRespondData endata)
    {
        // The panel is closed first, so it goes away even if decrypting or target creation below
        // throws.
        SingletonUI<LoadingPanel>.Instance.Close();
        // The decrypted text is only logged; target creation does not depend on it.
        string data = SingletonBehaviour<EncryManager>.Instance.Decrypt(endata.respond);
        Debug.Log("MSG_Get_EasyAR_Key data" + data);
        CreateTargets();
    }

    private void RequestError(HttpRespondData data)
    {
        // The error path closes the loading panel and builds no targets.
        SingletonUI<LoadingPanel>.Instance.Close();
    }
    private void CreateTargets()
    {
        // Every target below binds to this single tracker; FindObjectOfType returns the first
        // active one it finds.
        ImageTrackerBehaviour tracker = FindObjectOfType<ImageTrackerBehaviour>();
        // Each card repeats three steps in this order: load the prefab by its resource name, bind
        // it to the tracker, then call SetupWithImage. That call takes a path from GetARDataPath,
        // the file name as the target name and the same 8 by 8 size vector used for every card.
        ImageTargetBaseBehaviour angelFishTarget = SingletonBehaviour<ResourceManager>.Instance.GetResource<ImageTargetBaseBehaviour>(ResourceSource.game, "prefab/model/", "angelfishtarget");
        angelFishTarget.Bind(tracker);
        // StorageType.Absolute makes EasyAR use the path exactly as GetARDataPath returns it.
        angelFishTarget.SetupWithImage(EasyARTools.GetARDataPath("01anglefish.jpg"), StorageType.Absolute, "01anglefish.jpg", new Vector2(8, 8));
        ImageTargetBaseBehaviour butterflyFishTarget = SingletonBehaviour<ResourceManager>.Instance.GetResource<ImageTargetBaseBehaviour>(ResourceSource.game, "prefab/model/", "butterflyfishtarget");
        butterflyFishTarget.Bind(tracker);
        butterflyFishTarget.SetupWithImage(EasyARTools.GetARDataPath("02butterflyfish.jpg"), StorageType.Absolute, "02butterflyfish.jpg", new Vector2(8, 8));
        ImageTargetBaseBehaviour clownFishTarget = SingletonBehaviour<ResourceManager>.Instance.GetResource<ImageTargetBaseBehaviour>(ResourceSource.game, "prefab/model/", "clownfishtarget");
        clownFishTarget.Bind(tracker);
        clownFishTarget.SetupWithImage(EasyARTools.GetARDataPath("03clownfish.jpg"), StorageType.Absolute, "03clownfish.jpg", new Vector2(8, 8));
        ImageTargetBaseBehaviour ffRabbitFishTarget = SingletonBehaviour<ResourceManager>.Instance.GetResource<ImageTargetBaseBehaviour>(ResourceSource.game, "prefab/model/", "ffrabbitfishtarget");
        ffRabbitFishTarget.Bind(tracker);
        ffRabbitFishTarget.SetupWithImage(EasyARTools.GetARDataPath("04foxfacerabbitfish.jpg"), StorageType.Absolute, "04foxfacerabbitfish.jpg", new Vector2(8, 8));
        ImageTargetBaseBehaviour lionFishTarget = SingletonBehaviour<ResourceManager>.Instance.GetResource<ImageTargetBaseBehaviour>(ResourceSource.game, "prefab/model/", "lionfishtarget");
        lionFishTarget.Bind(tracker);
        lionFishTarget.SetupWithImage(EasyARTools.GetARDataPath("05lionfish.jpg"), StorageType.Absolute, "05lionfish.jpg", new Vector2(8, 8));
        ImageTargetBaseBehaviour pufferFishTarget = SingletonBehaviour<ResourceManager>.Instance.GetResource<ImageTargetBaseBehaviour>(ResourceSource.game, "prefab/model/", "pufferfishtarget");
        pufferFishTarget.Bind(tracker);
        pufferFishTarget.SetupWithImage(EasyARTools.GetARDataPath("06pufferfish.jpg"), StorageType.Absolute, "06pufferfish.jpg", new Vector2(8, 8));
        // The six coral targets follow the same pattern, with prefabs corallinetarget1 to
        // corallinetarget6 and images coralline01.jpg to coralline06.jpg.
        ImageTargetBaseBehaviour corallineTarget1 = SingletonBehaviour<ResourceManager>.Instance.GetResource<ImageTargetBaseBehaviour>(ResourceSource.game, "prefab/model/", "corallinetarget1");
        corallineTarget1.Bind(tracker);
        corallineTarget1.SetupWithImage(EasyARTools.GetARDataPath("coralline01.jpg"), StorageType.Absolute, "coralline01.jpg", new Vector2(8, 8));
        ImageTargetBaseBehaviour corallineTarget2 = SingletonBehaviour<ResourceManager>.Instance.GetResource<ImageTargetBaseBehaviour>(ResourceSource.game, "prefab/model/", "corallinetarget2");
        corallineTarget2.Bind(tracker);
        corallineTarget2.SetupWithImage(EasyARTools.GetARDataPath("coralline02.jpg"), StorageType.Absolute, "coralline02.jpg", new Vector2(8, 8));
        ImageTargetBaseBehaviour corallineTarget3 = SingletonBehaviour<ResourceManager>.Instance.GetResource<ImageTargetBaseBehaviour>(ResourceSource.game, "prefab/model/", "corallinetarget3");
        corallineTarget3.Bind(tracker);
        corallineTarget3.SetupWithImage(EasyARTools.GetARDataPath("coralline03.jpg"), StorageType.Absolute, "coralline03.jpg", new Vector2(8, 8));
        ImageTargetBaseBehaviour corallineTarget4 = SingletonBehaviour<ResourceManager>.Instance.GetResource<ImageTargetBaseBehaviour>(ResourceSource.game, "prefab/model/", "corallinetarget4");
        corallineTarget4.Bind(tracker);
        corallineTarget4.SetupWithImage(EasyARTools.GetARDataPath("coralline04.jpg"), StorageType.Absolute, "coralline04.jpg", new Vector2(8, 8));
        ImageTargetBaseBehaviour corallineTarget5 = SingletonBehaviour<ResourceManager>.Instance.GetResource<ImageTargetBaseBehaviour>(ResourceSource.game, "prefab/model/", "corallinetarget5");
        corallineTarget5.Bind(tracker);
        corallineTarget5.SetupWithImage(EasyARTools.GetARDataPath("coralline05.jpg"), StorageType.Absolute, "coralline05.jpg", new Vector2(8, 8));
        ImageTargetBaseBehaviour corallineTarget6 = SingletonBehaviour<ResourceManager>.Instance.GetResource<ImageTargetBaseBehaviour>(ResourceSource.game, "prefab/model/", "corallinetarget6");
        corallineTarget6.Bind(tracker);
        corallineTarget6.SetupWithImage(EasyARTools.GetARDataPath("coralline06.jpg"), StorageType.Absolute, "coralline06.jpg", new Vector2(8, 8));
    }
}
