/*
 * Skin shop screen. Start clones the UI_SkinItem template once per configured skin, attaches
 * UISkinItem to each clone and then hides the template. A RefreshSkin event makes every entry
 * recheck its owned and in-use state, and a RefreshCoin event updates the coin label.
 */
using System.Collections.Generic;
using UnityEngine;

public class UISkin : UI_SkinBase
{
    public List<UISkinItem> Items = new List<UISkinItem>();

    private void Start()
    {
        AddButtonOnClick(Btn_Close, OnClickClose);
        RegisterClickEvent(Img_CoinBg, OnClickCoin);
        // Clones are made before the template is deactivated, so they start active while the
        // template stays hidden in the list.
        var item = Child[UI_SkinItem];
        foreach (var skin in MonoBehaviourSingleton<GameConfig>.GetSingleton().ConfigAll.skins)
        {
            var go = Instantiate(item, Child[Ctn_List].transform);
            var ui = go.AddComponent<UISkinItem>();
            // Kept so RefreshSkin can update every entry.
            Items.Add(ui);
            ui.SetSkin(skin);
        }
        item.SetActive(false);
        SubscribeEvent((int)CmdEvent.ID.RefreshCoin, RefreshCoin);
        RefreshCoin(null);

        SubscribeEvent((int)CmdEvent.ID.RefreshSkin, RefreshSkin);
    }

    private void OnClickCoin(GameObject go, UnityEngine.EventSystems.BaseEventData eventData)
    {
        EventUtil.CheckEvent("Energy", true);
        MonoBehaviourSingleton<UISystem>.GetSingleton().popup("LB_ShopNotOpen");
    }

    bool RefreshSkin(IEvent evt)
    {
        UpdateItems();
        return true;
    }

    void UpdateItems()
    {
        foreach (var item in Items)
        {
            item.UpdateItem();
        }
    }

    void OnClickClose()
    {
        CloseSelf();
    }

    void Update()
    {

    }

    bool RefreshCoin(IEvent evt)
    {
        SetText(Txt_Coin, MonoBehaviourSingleton<GameUser>.GetSingleton().UserInfo.Coin.ToString());
        return false;
    }
}
