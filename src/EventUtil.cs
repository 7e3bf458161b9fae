/*
 * Sends named game events to Adjust and Facebook analytics, and purchase revenue to Adjust. Event
 * names are looked up in a fixed table of Adjust tokens, and CheckEvent ignores names not in the
 * table. Each event it sends sets a PlayerPrefs flag under its name, which the two-argument
 * overload reads to send one-time events only once.
 */
using UnityEngine;
using System.Collections.Generic;
using com.adjust.sdk;
using renrivel;
using Facebook.Unity;


public class EventUtil : MonoBehaviour {

	/// <summary>
	/// Keys are the names callers pass, which are also logged to Facebook and used as PlayerPrefs
	/// keys; values are the Adjust event tokens.
	/// </summary>
	private static Dictionary<string, string> EVENTS = new Dictionary<string, string> {
		{"Frist_Start","ADJUST_EVENT_TOKEN_01"},
		{"Guide_Finish","ADJUST_EVENT_TOKEN_02"},
		{"Level_1_Finish","ADJUST_EVENT_TOKEN_03"},
		{"Level_2_Finish","ADJUST_EVENT_TOKEN_04"},
		{"Level_3_Finish","ADJUST_EVENT_TOKEN_05"},
		{"Level_4_Finish","ADJUST_EVENT_TOKEN_06"},
		{"Level_5_Finish","ADJUST_EVENT_TOKEN_07"},
		{"Level_Finish_1star","ADJUST_EVENT_TOKEN_08"},
		{"Level_Finish_2star","ADJUST_EVENT_TOKEN_09"},
		{"Level_Finish_3star","ADJUST_EVENT_TOKEN_10"},
		{"Attack_Level_Up","ADJUST_EVENT_TOKEN_11"},
		{"Time_Level_Up","ADJUST_EVENT_TOKEN_12"},
		{"Speed_Level_Up","ADJUST_EVENT_TOKEN_13"},
		{"Gold1_Buy","ADJUST_EVENT_TOKEN_14"},
		{"Gold2_Buy","ADJUST_EVENT_TOKEN_15"},
		{"Gold3_Buy","ADJUST_EVENT_TOKEN_16"},
		{"Gold4_Buy","ADJUST_EVENT_TOKEN_17"},
		{"Skin_Button","ADJUST_EVENT_TOKEN_18"},
		{"Shop_Main","ADJUST_EVENT_TOKEN_19"},
		{"Energy","ADJUST_EVENT_TOKEN_20"},
		{"Upgrade_Lose","ADJUST_EVENT_TOKEN_21"},
		{"Shop_Lose","ADJUST_EVENT_TOKEN_22"},
		{"Pause","ADJUST_EVENT_TOKEN_23"},
		{"Pause_Menu","ADJUST_EVENT_TOKEN_24"},
		{"Skin_Buy","ADJUST_EVENT_TOKEN_25"},
		{"Level_10_Finish","ADJUST_EVENT_TOKEN_26"},
		{"Level_1_Enter","ADJUST_EVENT_TOKEN_27"},
		{"Level_2_Enter","ADJUST_EVENT_TOKEN_28"},
		{"Level_3_Enter","ADJUST_EVENT_TOKEN_29"},
		{"Level_4_Enter","ADJUST_EVENT_TOKEN_30"},
		{"Level_5_Enter","ADJUST_EVENT_TOKEN_31"}
	};
	
	public static void CheckEvent (string name) {
		if (EVENTS.ContainsKey (name)) {
			// The flag is written before sending, so later CheckEvent(name, false) calls for this
			// name are skipped.
			PlayerPrefs.SetInt (name, 1);
			AdjustEvent _adjust_Event = new AdjustEvent (EVENTS [name]);
			Adjust.trackEvent (_adjust_Event);
			FB.LogAppEvent (name);
		}
	}
	
	public static void CheckEvent (string name, bool isRepeat) {
		// For example, a first call with isRepeat false finds no key and sends; a second call
		// finds the key and does nothing.
		if (isRepeat || !PlayerPrefs.HasKey (name)) {
			CheckEvent (name);
		}
	}
	
	public static void TrackPurchase (GameConfigIap item) {
		// item.eventName must be a key of EVENTS, because the indexer throws KeyNotFoundException
		// otherwise; unlike CheckEvent, no flag is set and nothing is logged to Facebook.
		AdjustEvent _adjust_Event = new AdjustEvent (EVENTS [item.eventName]);
		_adjust_Event.setRevenue (item.price, "USD");
		Adjust.trackEvent (_adjust_Event);
	}
}
