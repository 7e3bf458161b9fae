/*
 * One upgrade row. It shows the current level's bonus and the next level's price, both looked up
 * in GameConfig by item type and the user's stored level. A purchase deducts coins, raises the
 * level, saves, and rebuilds the row. When no next level exists, the price and Buy button are
 * replaced by Txt_Max.
 */
using renrivel;
using UnityEngine;

public class UIUpgradeItem : UI_UpgradeItemBase
{
    /// <summary>
    /// Null when the item is at its top level; UpdateItem sets it again after each change.
    /// </summary>
    private GameConfigUpgradeLevel NextLevelData;

    public GameConfigUpgrade Data { get; set; }

    void Start()
    {
        Show(Ctn_effect, false);
        AddButtonOnClick(Btn_Buy, OnClickBuy);
    }

    public void SetData(GameConfigUpgrade data)
    {
        Data = data;
        UIUtil.LoadAsset("UI/" + data.icon, Vector3.zero, Child[Plh_Icon].transform);

        UpdateItem();
    }

    public void OnClickBuy()
    {
        Debug.Log("UIUpgradeItem OnClickBuy");

        // NextLevelData is read without a null check, so this depends on UpdateItem hiding Btn_Buy
        // at the top level.
        if (GameUser.GetSingleton().UserInfo.Coin < NextLevelData.price)
        {
            UISystem.GetSingleton().popup("LB_CoinNotEnough");
        }
        else
        {
            // Hidden and then shown, so the effect object is switched on again on every purchase.
            Show(Ctn_effect, false);
            Show(Ctn_effect, true);

            GameUser.GetSingleton().UserInfo.Coin -= NextLevelData.price;
            // Sent after the deduction but before the level increase and the save, so coin-label
            // handlers show the new balance.
            GameEngine.GetSingleton().SendEvent(new IEvent((int)CmdEvent.Command.Upgrade, null));

            GameUser.GetSingleton().UserInfo.UpgradeLevel[(int)NextLevelData.itemType] += 1;
            GameUser.GetSingleton().SaveData();

            // GetEvtByType returns an empty string for item types not listed in its switch.
            EventUtil.CheckEvent(GetEvtByType(Data.itemType), false);
            UpdateItem();

            UISoundHandler.GetSingleton().playSound("UIAudios/upgrade");
        }
    }

    private string GetEvtByType(GameConfigUpgrade.ITEMTYPE type)
    {
        string evt = string.Empty;
        switch (type)
        {
            case GameConfigUpgrade.ITEMTYPE.ATK:
                evt = "Attack_Level_Up";
                break;
            case GameConfigUpgrade.ITEMTYPE.SPD:
                evt = "Speed_Level_Up";
                break;
            case GameConfigUpgrade.ITEMTYPE.TIME:
                evt = "Time_Level_Up";
                break;
        }

        return evt;
    }

    private void UpdateItem()
    {
        var data = GameConfig.GetSingleton().GetUpgradeLevelByIdAndLevel((int)Data.itemType,
        GameUser.GetSingleton().GetUpgradeLevelById((int)Data.itemType));

        SetText(Txt_Name, Data.name);
        SetText(Txt_Name_Number, "Lv" + data.level);
        SetText(Txt_Add, Data.addtip);
        SetText(Txt_Add_Number, GetAddText(data));

        // The next level is looked up as the current level plus one; a null result means the item
        // is at its top level.
        NextLevelData = GameConfig.GetSingleton().GetUpgradeLevelByIdAndLevel((int)Data.itemType,
        GameUser.GetSingleton().GetUpgradeLevelById((int)Data.itemType) + 1);

        if (NextLevelData != null)
        {
            Show(Txt_Price, true);
            SetText(Txt_Price, NextLevelData.price.ToString());
            Show(Btn_Buy, true);
            Show(Txt_Max, false);
        }
        else
        {
            Show(Txt_Price, false);
            Show(Btn_Buy, false);
            Show(Txt_Max, true);
        }
    }

    private string GetAddText(GameConfigUpgradeLevel levelData)
    {
        // ATK shows the raw value, SPD is shown as a percentage (0.5 gives "50%"), and TIME gets
        // an "S" suffix (5 gives "5S").
        string addValue = levelData.data.ToString();
        switch (levelData.itemType)
        {
            case GameConfigUpgradeLevel.ITEMTYPE.SPD:
                addValue = (levelData.data * 100).ToString() + "%";
                break;
            case GameConfigUpgradeLevel.ITEMTYPE.TIME:
                addValue = levelData.data.ToString() + "S";
                break;
        }

        return addValue;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
