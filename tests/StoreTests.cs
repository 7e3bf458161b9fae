/*
 * Checks the store widget against StandInStore. A price the store lists replaces the configured
 * one, and a declined purchase changes nothing. A paid purchase grants coins and the product,
 * tracks revenue with Adjust, refreshes every open coin label and saves to user.bin.
 * StandInStore's static Prices and Pays are reset in finally, so later tests see a declining store
 * with no prices.
 */
using System.IO;
using System.Linq;
using com.adjust.sdk;
using jalvotia;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class StoreTests
{
    [Fact]
    public void StoreShowsStorePricesAndGrantsOnlyPaidPurchases()
    {
        // The price is set before Boot so the store's listing for gold2 replaces the config's
        // $4.99 on screen.
        StandInStore.Prices["com.example.gold2"] = "4,49 €";
        try
        {
            var save = Host.Boot();
            Adjust.Tracked.Clear();
            var store = UISystem.GetSingleton().LoadWidget<UIStore>("UI/UI_Store");
            EngineHost.Run(0.1f);
            Assert.Contains("\"4,49 €\"", Host.Screen());
            Assert.DoesNotContain("\"$4.99\"", Host.Screen());
            Assert.Contains("\"$19.99\"", Host.Screen()); // a product the store does not list keeps the config's price
            // Reaches the buy button through the Iap_Gold2 item's Child map.
            var buy = store.GetComponentsInChildren<UIStoreItem>().Single(i => i.Iap.name == "Iap_Gold2").Child["Btn_Buy"];

            // The stand-in store declines: nothing granted, nothing tracked.
            Assert.True(EventSystem.Click(buy));
            var user = GameUser.GetSingleton();
            Assert.Equal(0, user.UserInfo.Coin);
            Assert.False(user.HasProduct("com.example.gold2"));
            Assert.Empty(Adjust.Tracked);

            StandInStore.Pays = true;
            Assert.True(EventSystem.Click(buy));
            // The paid gold2 purchase grants 550 coins to a user who starts with 0.
            Assert.Equal(550, user.UserInfo.Coin);
            Assert.True(user.HasProduct("com.example.gold2"));
            var tracked = Assert.Single(Adjust.Tracked);
            Assert.Equal("ADJUST_EVENT_TOKEN_15", tracked.eventToken);
            // Tracked revenue and currency come from the config's 4.99 USD, not from the store's
            // displayed euro price.
            Assert.Equal(4.99, tracked.revenue);
            Assert.Equal("USD", tracked.currency);
            // Both open coin labels refresh: the store's and the start menu's behind it.
            Assert.Equal("550", store.GetChildComponent<Text>("Txt_Coin").text);
            Assert.Equal("550", Object.FindObjectOfType<UIStart>().GetChildComponent<Text>("Txt_Coin").text);
            var saved = ProtobufHelper.DeSerializeProto<UserInfo>(Path.Combine(save, "user.bin"));
            Assert.Equal(550, saved.Coin);
            Assert.Contains("com.example.gold2", saved.BoughtProducts);
        }
        finally
        {
            StandInStore.Pays = false;
            StandInStore.Prices.Clear();
        }
    }
}
