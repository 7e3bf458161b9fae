/*
 * Start screen. It wires its buttons and shows the sound toggle from the GameSound preference. It
 * also keeps the coin label current by reading the user's coins again whenever an Upgrade command
 * event is published. Start leads either to the level list or to the tutorial, depending on
 * whether the tutorial has been completed.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using renrivel;

public class UIStart : UI_StartBase
{
    void Start()
    {
        AddButtonOnClick(Btn_Start, OnClickStart);
        AddButtonOnClick(Btn_Sound, OnClickMusic);
        AddButtonOnClick(Btn_Upgrade, OnClickUpgrade);
        AddButtonOnClick(Btn_Skin, OnClickSkin);
        AddButtonOnClick(Btn_Shop, OnClickShop);

        RegisterClickEvent(Img_bg, OnClickCoin);

        // A missing GameSound key defaults to 1, which counts as sound on.
        Show(Img_Music, PlayerPrefs.GetInt("GameSound", 1) == 1);

        SetText(Txt_Coin, GameUser.GetSingleton().UserInfo.Coin.ToString());
        SubscribeEvent((int)CmdEvent.Command.Upgrade, RefreshCoin);
    }

    private void OnClickCoin(GameObject go, BaseEventData eventData)
    {
        // A click on the background logs an Energy event and then acts like the shop button.
        EventUtil.CheckEvent("Energy", true);
        OnClickShop();
    }

    private void OnClickSkin()
    {
        Debug.Log("OnClickSkin");
        EventUtil.CheckEvent("Skin_Button", true);

        UISystem.GetSingleton().LoadWidget<UISkin>("UI/UI_Skin");
    }

    private void OnClickUpgrade()
    {
        Debug.Log("OnClickUpgrade");
        UISystem.GetSingleton().LoadWidget<UIUpgrade>("UI/UI_Upgrade");
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnClickStart()
    {
        Debug.Log("OnClickStart");
        EventUtil.CheckEvent("Frist_Start", false);
        // Loaded widgets are unloaded before the next screen is loaded.
        UISystem.GetSingleton().UnloadAllWidget();
        // Only the existence of the key is checked, not its value; UITutorial writes it when the
        // tutorial is won.
        if (PlayerPrefs.HasKey("FinishTutorial"))
        {
            UISystem.GetSingleton().LoadWidget<UILevelList>("UI/UI_LevelList");
        }
        else
        {
            // The tutorial runs on the UI/UI_Main layout through the UITutorial component.
            UISystem.GetSingleton().LoadWidget<UITutorial>("UI/UI_Main");
        }
    }

    private void OnClickShop()
    {
        Debug.Log("OnClickShop");
        EventUtil.CheckEvent("Shop_Main", true);
        UISystem.GetSingleton().popup("LB_ShopNotOpen");
    }

    private void OnClickMusic()
    {
        // Inverts the stored flag, which is saved as 1 for on and 0 for off.
        bool bSoundOn = !(PlayerPrefs.GetInt("GameSound", 1) == 1);
        PlayerPrefs.SetInt("GameSound", bSoundOn ? 1 : 0);
        Show(Img_Music, bSoundOn);
    }

    private bool RefreshCoin(IEvent evt)
    {
        SetText(Txt_Coin, GameUser.GetSingleton().UserInfo.Coin.ToString());
        return false;
    }
}
