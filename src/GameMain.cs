using UnityEngine;
using renrivel;

/// <summary>
/// The start. Prepares the asset bundles, reads the config, the language table and the profile,
/// starts the ads SDK and the store, then shows the start menu.
/// </summary>
public class GameMain : MonoBehaviour
{
    void Start()
    {
        NBAssetBundleManager.GetSingleton().PreprocessData(Application.version);
        GameConfig.GetSingleton().Init();
        Lang.GetSingleton().Init();
        GameUser.GetSingleton().Init();
        UPSDKMgr.GetSingleton().Init();
        new GameObject("GameStore").AddComponent<GameStore>().Init();
        UISystem.GetSingleton().LoadWidget<UIStart>("UI/UI_Start");
    }
}
