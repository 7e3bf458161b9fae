/*
 * One store row. SetIap fills in the name, price and icon from an IAP config entry, and the Buy
 * button publishes a Purchase command that carries the product name.
 */
using renrivel;
using UnityEngine;

public class UIStoreItem : UI_StoreItemBase
{
    public GameConfigIap Iap { get; set; }

    void Start()
    {
        AddButtonOnClick(Btn_Buy, OnClick);
    }

    public void SetIap(GameConfigIap iap)
    {
        Iap = iap;
        SetText(Txt_Name, iap.name);
        SetText(Txt_Price, iap.iapPrice);
        UIUtil.LoadAsset("UI/" + iap.icon, Vector3.zero, Child[Plh_Icon].transform);
    }

    public void OnClick()
    {
        // Iap is null until SetIap has been called, so a click before that fails here.
        Debug.Log("UIStoreItem: " + Iap.sku);

        CmdEvent.PurchaseArgs args = new CmdEvent.PurchaseArgs();
        args.ProductName = Iap.name;
        GameEngine.GetSingleton().SendEvent(new IEvent((int)CmdEvent.Command.Purchase, args));
    }

    // Update is called once per frame
    void Update()
    {
    }
}
