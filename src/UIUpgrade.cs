/*
 * Upgrade window. It builds one UIUpgradeItem per configured upgrade from a template child and
 * keeps the coin label current on Upgrade events, which UIUpgradeItem sends after each purchase.
 * Closing the window publishes a Free command with no args.
 */
using renrivel;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UIUpgrade : UI_UpgradeBase
{
    public string UpdateBgUrl;

    void Start()
    {
        AddButtonOnClick(Btn_Close, OnClickClose);
        // A click on the coin area logs an Energy event and shows the shop-not-open popup.
        RegisterClickEvent(Img_bg, OnClickCoin);

        UpdateBg();

        GameObject itemPrefab = Child[UI_UpgradeItem];
        var list = GameConfig.GetSingleton().ConfigAll.upgrades;
        foreach (var data in list)
        {
            GameObject obj = Instantiate(itemPrefab, Child[Ctn_List].transform);
            var item = obj.AddComponent<UIUpgradeItem>();
            item.SetData(data);
        }
        itemPrefab.SetActive(false);

        SubscribeEvent((int)CmdEvent.Command.Upgrade, RefreshCoin);
        // Called once directly with null so the label is filled at open.
        RefreshCoin(null);
    }

    private void OnClickCoin(GameObject go, BaseEventData eventData)
    {
        EventUtil.CheckEvent("Energy", true);
        UISystem.GetSingleton().popup("LB_ShopNotOpen");
    }

    private bool RefreshCoin(IEvent evt)
    {
        SetText(Txt_Coin, GameUser.GetSingleton().UserInfo.Coin.ToString());
        return false;
    }

    void OnClickClose()
    {
        CloseSelf();
        GameEngine.GetSingleton().SendEvent(new IEvent((int)CmdEvent.Command.Free, null));
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void UpdateBg()
    {
        // UpdateBgUrl is used only once: it is loaded into Plh_bg and cleared, and when it is null
        // the default Img_Bg is shown.
        bool bShowBg = !(UpdateBgUrl == null);
        if (bShowBg)
        {
            UIUtil.LoadAsset(UpdateBgUrl, Vector3.zero, Child[Plh_bg].transform);
            UpdateBgUrl = null;
        }

        Show(Img_Bg, !bShowBg);
        Show(Plh_bg, bShowBg);
    }
}
