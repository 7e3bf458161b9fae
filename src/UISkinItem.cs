/*
 * One skin entry that shows its price and icon and switches between buy, use and in-use states
 * based on ownership and the selected skin. Buying needs enough coins and a confirmation; it then
 * deducts the price, adds the skin, saves and broadcasts RefreshCoin. Using a skin sets UseSkin,
 * saves and broadcasts RefreshSkin so the other entries update too.
 */
using UnityEngine;
using renrivel;

public class UISkinItem : UI_SkinItemBase
{
    /// <summary>
    /// Set by SetSkin; UpdateItem reads it, so SetSkin must run before any update.
    /// </summary>
    public GameConfigSkin Skin { get; set; }

    private void Start()
    {
        AddButtonOnClick(Btn_Buy, OnClickBuy);
        AddButtonOnClick(Btn_Use, OnClickUse);
    }

    void OnClickUse()
    {
        Debug.Log("OnClickUse");
        MonoBehaviourSingleton<GameUser>.GetSingleton().UserInfo.UseSkin = Skin.typeId;
        MonoBehaviourSingleton<GameUser>.GetSingleton().SaveData();
        UpdateItem();
        ScriptableSingleton<GameEngine>.GetSingleton().SendEvent(new IEvent((int)CmdEvent.ID.RefreshSkin));
    }

    void OnClickBuy()
    {
        Debug.Log("OnClickBuy");

        // The coin check happens before the dialog; coins are only spent in the callback when
        // bFlag is true.
        if (MonoBehaviourSingleton<GameUser>.GetSingleton().UserInfo.Coin < Skin.price)
        {
            MonoBehaviourSingleton<UISystem>.GetSingleton().popup("LB_CoinNotEnough");
        }
        else
        {
            MonoBehaviourSingleton<UISystem>.GetSingleton().BoxYesNo("BuySkin_Tips", "BuySkin_Cancel_Button", "BuySkin_OK_Button", (bool bFlag, object args) =>
            {
                if (bFlag)
                {
                    MonoBehaviourSingleton<GameUser>.GetSingleton().UserInfo.Coin -= Skin.price;
                    ScriptableSingleton<GameEngine>.GetSingleton().SendEvent(new IEvent((int)CmdEvent.ID.RefreshCoin));
                    MonoBehaviourSingleton<GameUser>.GetSingleton().UserInfo.OwnSkins.Add(Skin.typeId);
                    MonoBehaviourSingleton<GameUser>.GetSingleton().SaveData();
                    EventUtil.CheckEvent("Skin_Buy", true);
                    UpdateItem();
                }
            });
        }
    }

    public void SetSkin(GameConfigSkin skin)
    {
        Skin = skin;
        SetText(Txt_Price, skin.price.ToString());
        UIUtil.LoadAsset("UI/" + skin.icon, Vector3.zero, Child[Plh_Icon].transform);
        UpdateItem();
    }

    public void UpdateItem()
    {
        // Not owned shows buy and price; owned and selected shows the in-use text; owned but not
        // selected shows the Use button.
        bool hasSkin = MonoBehaviourSingleton<GameUser>.GetSingleton().HasSkin(Skin.typeId);
        Show(Btn_Buy, !hasSkin);
        Show(Ctn_Price, !hasSkin);
        Show(Txt_yiyongyou, hasSkin);
        if (hasSkin)
        {
            bool isUsed = Skin.typeId == MonoBehaviourSingleton<GameUser>.GetSingleton().UserInfo.UseSkin;
            Show(Btn_Use, !isUsed);
            Show(Txt_NowUse, isUsed);
        }
        else
        {
            Show(Btn_Use, false);
            Show(Txt_NowUse, false);
            Show(Txt_yiyongyou, false);
        }
    }

    void Update()
    {

    }
}
