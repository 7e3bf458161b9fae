/*
 * Wraps the Polymer ad SDK. Init first settles the privacy-consent state, asking EU users through
 * a yes/no box, and only then initialises the SDK and registers the load callbacks. Every path
 * through the consent flow ends in InitUPSDK. Loaded reward placements are tracked by id, and each
 * successful load raises EVENT_UPDATE_REWARD.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Polymer;

public class UPSDKMgr : MonoBehaviourSingleton<UPSDKMgr>
{
    /// <summary>
    /// One flag for all placements: any load success sets it, and any show clears it.
    /// </summary>
    public bool IsRewardReady
    {
        get;
        private set;
    }

    private List<string> LoadedRewards = new List<string>();
    public bool IsRewardVideoLoaded(string cpPlaceId)
    {
        return LoadedRewards.Contains(cpPlaceId);
    }

    // Use this for initialization 
    void Start()
    {

    }

    public void Init()
    {
        Polymer.UPConstant.UPAccessPrivacyInfoStatusEnum result = PolyBaseApi.getAccessPrivacyInfoStatus();
        // The enum's zero value and the failed status both count as undecided, so the EU check
        // runs; any other stored status goes straight to initialising.
        if (result == default(Polymer.UPConstant.UPAccessPrivacyInfoStatusEnum)
            || result == Polymer.UPConstant.UPAccessPrivacyInfoStatusEnum.UPAccessPrivacyInfoStatusFailed)
        {
            PolyBaseApi.isEuropeanUnionUser(this.isEuropeanUserCallback);
        }
        else
        {
            this.InitUPSDK();
        }
    }

    public void showRewardAd(string cpCustomId)
    {
        IsRewardReady = false;
        LoadedRewards.Remove(cpCustomId);
        // The loaded set and flag are cleared before showing, so this placement reports as loaded
        // again only after the next load success.
        PolyBaseApi.setRewardVideoLoadCallback(this.RewardVideoLoadSuccess, this.RewardVideoLoadFail);
        PolyBaseApi.showRewardAd(cpCustomId);
    }


    private void isEuropeanUserCallback(bool result, string msg)
    {
        if (result)
        {
            MonoBehaviourSingleton<UISystem>.GetSingleton().BoxYesNo("Gdpr_Text", "Gdpr_Button1", "Gdpr_Button2", ResultCallback, string.Empty);
        }
        else
        {
            this.InitUPSDK();
        }
    }

    void ResultCallback(bool bFlag, System.Object args)
    {
        // Agreeing stores Accepted and refusing stores Defined; either way the SDK is initialised
        // afterwards.
        if (bFlag)            // 同意
        {
            PolyBaseApi.updateAccessPrivacyInfoStatus(UPConstant.UPAccessPrivacyInfoStatusEnum.UPAccessPrivacyInfoStatusAccepted);
        }
        else                 // 拒绝
        {
            PolyBaseApi.updateAccessPrivacyInfoStatus(UPConstant.UPAccessPrivacyInfoStatusEnum.UPAccessPrivacyInfoStatusDefined);
        }

        this.InitUPSDK();
    }


    private void accessPrivacyInforCallback(UPConstant.UPAccessPrivacyInfoStatusEnum result, string msg)
    {
        this.InitUPSDK();
        Debug.Log("===> accessPrivacyInforCallback Event result: " + result + "," + msg);
    }


    private void InitUPSDK()
    {
        PolyBaseApi.initPolyAdSDK(2);

        PolyBaseApi.setRewardVideoLoadCallback(this.RewardVideoLoadSuccess, this.RewardVideoLoadFail);
        // Interstitial callbacks are bound only for the "Restart" placement.
        PolyBaseApi.setIntersitialLoadCallback("Restart", this.IntersitialLoadSuccess, this.IntersitialLoadFail);

    }

    /// <summary>
    /// A placement stays in the loaded set until it is shown, so IsRewardVideoLoaded is true
    /// only for a video not yet used.
    /// </summary>
    private void RewardVideoLoadSuccess(string cpPlaceId, string desc)
    {
        if(!string.IsNullOrEmpty(cpPlaceId))
        {
            // Each id is kept once; a null or empty id is not stored, but the ready flag and the
            // event still fire.
            if(!LoadedRewards.Contains(cpPlaceId))
            {
                LoadedRewards.Add(cpPlaceId);
            }
        }
        Debug.Log("UPSDK, load reward video success:" + cpPlaceId);
        IsRewardReady = true;
        GameEngine.GetSingleton().SendEvent(new IEvent( (int)GameEvent.EVENT_UPDATE_REWARD, null));
    }

    private void RewardVideoLoadFail(string cpPlaceId, string desc)
    {
        Debug.Log("UPSDK, load reward video fail:" + cpPlaceId);
    }

    private void IntersitialLoadSuccess(string cpPlaceId, string desc)
    {
        Debug.Log("UPSDK, load intersitial video success:" + cpPlaceId);
    }

    private void IntersitialLoadFail(string cpPlaceId, string desc)
    {
        Debug.Log("UPSDK, load intersitial video fail:" + cpPlaceId);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
