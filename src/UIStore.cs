/*
 * Store window. It clones a template child once per configured IAP entry, hands each clone its
 * entry, and then hides the template. UpdateBg shows a background asset taken from UpdateBgUrl
 * when one is set, and the default image when it is not.
 */
using renrivel;
using UnityEngine;
using UnityEngine.UI;

public class UIStore : UI_StoreBase
{
    public string UpdateBgUrl;

    void Start()
    {
        AddButtonOnClick(Btn_Close, OnClickClose);

        UpdateBg();

        GameObject itemPrefab = Child[UI_StoreItem];
        var list = GameConfig.GetSingleton().ConfigAll.iaps;
        foreach (var data in list)
        {
            GameObject obj = Instantiate(itemPrefab, Child[Ctn_List].transform);
            var item = obj.AddComponent<UIStoreItem>();
            item.SetIap(data);
        }
        // The template is deactivated only after cloning, so the clones stay active.
        itemPrefab.SetActive(false);

        SubscribeEvent((int)CmdEvent.Command.Upgrade, RefreshCoin);
        // Called once directly with null so the coin label is filled before any Upgrade event
        // arrives.
        RefreshCoin(null);
    }

    private bool RefreshCoin(IEvent evt)
    {
        SetText(Txt_Coin, GameUser.GetSingleton().UserInfo.Coin.ToString());
        return false;
    }

    void OnClickClose()
    {
        CloseSelf();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void UpdateBg()
    {
        bool bShowBg = !(UpdateBgUrl == null);
        if (bShowBg)
        {
            UIUtil.LoadAsset(UpdateBgUrl, Vector3.zero, Child[Plh_bg].transform);
            // The URL is used only once; a later UpdateBg call without a new URL switches back to
            // Img_Bg and hides the placeholder.
            UpdateBgUrl = null;
        }

        Show(Img_Bg, !bShowBg);
        Show(Plh_bg, bShowBg);
    }
}
