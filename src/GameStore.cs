using UnityEngine;
using UnityEngine.Purchasing;
using renrivel;

/// <summary>
/// The store listener. Init lists the configured skus with the billing service and hands its
/// products to GameConfig.InitIap; a Purchase event (by pack name) goes to the store, and a paid
/// purchase grants the pack's coins. Registered before any widget, so it gets Purchase first
/// from every screen.
/// </summary>
public class GameStore : IEventObserver, IStoreListener
{
    private IStoreController controller;

    public void Init()
    {
        DontDestroyOnLoad(gameObject);
        SubscribeEvent((int)CmdEvent.Command.Purchase, OnPurchase);
        GameEngine.GetSingleton().QueryPlugin<IUIPlugin>().RegisterObserver("GameStore", this);

        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        foreach (var iap in GameConfig.GetSingleton().ConfigAll.iaps)
        {
            builder.AddProduct(iap.sku, ProductType.Consumable);
        }
        UnityPurchasing.Initialize(this, builder);
    }

    private bool OnPurchase(IEvent evt)
    {
        var args = evt.Args as CmdEvent.PurchaseArgs;
        var iap = GameConfig.GetSingleton().ConfigAll.iaps.Find(i => i.name == args.ProductName);
        if (controller == null || iap == null)
        {
            Debug.LogError("GameStore: cannot buy " + args.ProductName);
        }
        else
        {
            controller.InitiatePurchase(iap.sku);
        }
        return true;
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        this.controller = controller;
        GameConfig.GetSingleton().InitIap(controller.products);
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.LogError("GameStore: store not available: " + error);
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        string sku = e.purchasedProduct.definition.id;
        GameConfigIap iap = GameConfig.GetSingleton().ConfigAll.iaps.Find(i => i.sku == sku);
        var user = GameUser.GetSingleton();
        user.UserInfo.Coin += iap.coinReward;
        if (!user.HasProduct(sku))
        {
            user.UserInfo.BoughtProducts.Add(sku);
        }
        user.SaveData();
        EventUtil.TrackPurchase(iap);
        GameEngine.GetSingleton().SendEvent(new IEvent((int)CmdEvent.Command.Upgrade));
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
    {
        Debug.Log("GameStore: purchase failed: " + (product == null ? "?" : product.definition.id) + " " + reason);
    }
}
