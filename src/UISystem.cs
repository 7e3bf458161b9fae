/*
 * Runs the game's camera-space UI canvas and a stack of loaded widgets in WidgetList, where the
 * last entry is treated as the top widget. LoadWidget loads widgets right away, while
 * LoadWidgetAsync starts a coroutine that waits on the asset bundle and then calls LoadWidget. A
 * registered widget gets a key, an IUIPlugin observer and ShowingBehind/ShowingTop notices, and
 * UnloadWidget reverses these steps. Message boxes and fly-word popups are built on the async
 * load. Status texts wait in popupList until Update releases them one per second.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[RequireComponent(typeof(Canvas))]
[RequireComponent(typeof(CanvasScaler))]
[RequireComponent(typeof(GraphicRaycaster))]
[RequireComponent(typeof(EventSystem))]
[RequireComponent(typeof(StandaloneInputModule))]
[RequireComponent(typeof(HUDFPS))]
[RequireComponent(typeof(LogConsole))]
public class UISystem : MonoBehaviourSingleton<UISystem>
{
	/// <summary>
	/// Taken from the required LogConsole component in Awake; UpdateConsole flips its show flag.
	/// </summary>
	private LogConsole logConsole;

	/// <summary>
	/// Set to true when a load coroutine starts and back to false when it ends. All coroutines
	/// share this one flag.
	/// </summary>
	public bool IsLoading;
	public Camera Camera;
	/// <summary>
	/// Screen height divided by the 750 reference height, so a 1500-pixel-high screen gives 2.0.
	/// </summary>
	public float ScaleFactor;
	public const float SCREEN_W = 1334f;
	public const float SCREEN_H = 750f;
	public const float MAIN_SCREEN_TAB_W = 1440f;
	public const float MAIN_SCREEN_TAB_H = 1920f;
	/// <summary>
	/// Seconds since the last queued status popup was shown. Update shows the next one once this
	/// reaches 1.
	/// </summary>
	public float popStart;
	/// <summary>
	/// Holds registered widgets in load order. The last entry is the top widget that gets
	/// ShowingTop, and the entry before it gets ShowingBehind.
	/// </summary>
	public List<UISystemData> WidgetList = new List<UISystemData>();
	/// <summary>
	/// Each entry is the text and the resource name joined by a backtick. Update takes entries from
	/// the end, so the newest is shown first.
	/// </summary>
	private List<string> popupList = new List<string>();

	/// <summary>
	/// Pairs the lookup key with its widget. The key is also used as the GameObject's name and as
	/// the observer name.
	/// </summary>
	public class UISystemData
	{
		public string			Name;
		public IUIWidget		Widget;
		public UISystemData(string name, IUIWidget widget)
		{
			Name			= name;
			Widget			= widget;
		}
    }
	/// <summary>
	/// Puts the canvas in screen-space-camera mode on the "UICamera" object, which is kept across
	/// scene loads. Scaling works against the 1334x750 reference size, and Expand mode keeps the
	/// whole reference area on screen.
	/// </summary>
	private void Awake()
	{
		gameObject.layer = LayerMask.NameToLayer("MainUI");
		var canvas	    = GetComponent<Canvas>();
		canvas.renderMode  = RenderMode.ScreenSpaceCamera;
		canvas.planeDistance = 0;
		var mainCamera	= GameObject.Find("UICamera");
		Camera			= mainCamera.GetComponent<Camera>();
		DontDestroyOnLoad(mainCamera);
		canvas.worldCamera	= Camera;
		var scaler		= GetComponent<CanvasScaler>();
		scaler.uiScaleMode		= CanvasScaler.ScaleMode.ScaleWithScreenSize;
		scaler.referenceResolution = new Vector2(SCREEN_W, SCREEN_H);
		scaler.screenMatchMode	= CanvasScaler.ScreenMatchMode.Expand;
		ScaleFactor				= Screen.height / SCREEN_H;
		if (canvas != null)
		{
			canvas.sortingOrder	= 0;
		}
		this.transform.localPosition			= Vector3.zero;
		logConsole = GetComponent<LogConsole>();
	}

    public void UpdateConsole()
    {
        logConsole.show = !logConsole.show;
    }

	public void SaveCanvas(String filename)
	{
		// Renders the UI camera once into an off-screen 1334x750 target with a 24-bit depth
		// buffer, whatever the real screen size is.
		RenderTexture tRT	= new RenderTexture((int)SCREEN_W, (int)SCREEN_H, 24);
		Camera.targetTexture = tRT;
		Camera.Render();
		// The target is detached right after the render, so later frames draw to the screen again.
		Camera.targetTexture = null;
		RenderTexture activeRT = RenderTexture.active;
		// ReadPixels copies from the active render texture, so tRT is made active and the old one
		// is restored after the PNG is written.
		RenderTexture.active = tRT;
		Texture2D pic = new Texture2D(tRT.width, tRT.height);
		pic.ReadPixels(new Rect(0, 0, pic.width, pic.height), 0, 0);
		byte[] data = pic.EncodeToPNG();
		File.WriteAllBytes(filename, data);
		RenderTexture.active = activeRT;
		Destroy(pic);
		Destroy(tRT);
	}
	/// <summary>
	/// Looks for any visible IUIBox in WidgetList. Hidden boxes and unregistered widgets are not
	/// counted.
	/// </summary>
	public bool hasDialogShow()
	{
		foreach (UISystemData iData in WidgetList)
		{
			if (iData.Widget is IUIBox && iData.Widget.GetVisible())
			{
				return true;
			}
		}
		return false;
	}
	public bool hasWidgetByClass<T>() where T : IUIWidget
	{
		List<T> list		= getWidgetsByClass<T>();
		return list.Count > 0;
	}

	/// <summary>
	/// Only visible entries of type T are returned. hasWidgetByClass and getWidgetByClass therefore
	/// ignore hidden widgets, and getWidgetByClass gives the oldest visible one.
	/// </summary>
	public List<T> getWidgetsByClass<T>() where T : IUIWidget
	{
		List<UISystemData> arr	= WidgetList.FindAll((a) => a.Widget != null && a.Widget is T && a.Widget.GetVisible());
		List<T> list			= new List<T>();
		foreach (UISystemData data in arr)
		{
			list.Add(data.Widget as T);
		}
		return list;
	}
	public T getWidgetByClass<T>() where T : IUIWidget
	{
		List<T> list = getWidgetsByClass<T>();
		if (list != null && list.Count > 0)
		{
			return list[0];
		}
		return default(T);
	}
	public T getWidgetByKey<T>(string key) where T : IUIWidget
	{
		// Matches the key regardless of visibility. If the found widget is not a T, the `as` cast
		// makes the result null.
		UISystemData data = WidgetList.Find((a) => a.Name == key);
		if (data != null)
		{
			return data.Widget as T;
		}
		return default(T);
	}

	public virtual T LoadWidget<T>(string szName, Transform parent, bool visible, string key = "", bool saveToDic = true, bool fistSibling = false) where T : IUIWidget
	{
		// Without a key the resource path itself becomes the key, so loading "UI/UI_Yesno" twice
		// with no key finds the first copy.
		if(key == string.Empty)
		{
			key				= szName;
		}
		if(saveToDic)
		{
			T ui			= getWidgetByKey<T>(key);
			// An existing registered widget is returned as it is, so the visible and sibling
			// arguments are not applied to it.
			if(ui != null)
				return ui;
		}
		GameObject res			= UIUtil.LoadAsset(szName, Vector3.zero, (parent) ? parent : this.transform);
		if (res)
		{
			res.name			= key;
			if (fistSibling)
			{
				res.transform.SetAsFirstSibling();
			}
			RectTransform rectTrans = res.GetComponent<RectTransform>();
			// Zero offsets stretch the widget to fill its parent's anchor area.
			rectTrans.offsetMax			= Vector2.zero;
			rectTrans.offsetMin			= Vector2.zero;
			rectTrans.localScale		= UnityEngine.Vector3.one;
			rectTrans.localPosition		= Vector3.zero;
            // Only on layer 8, a 1125-pixel-wide screen, full-stretch anchors and no Animator does
            // the widget shrink by 110 units at top and bottom.
            if (res.layer == 8 && Screen.width == 1125 && rectTrans.anchorMin == Vector2.zero && rectTrans.anchorMax == Vector2.one && res.GetComponent<Animator>() == null) //112等比例适配=设计尺寸750
            {
                rectTrans.offsetMax = new Vector2(0, -110);
                rectTrans.offsetMin = new Vector2(0, 110);
            }
            T widget				= res.GetComponent<T>();
			if(widget == null)
			{
				// Prefabs without a T component get one added, so any prefab can act as a T.
				widget				= res.AddComponent<T>();
			}
			if(widget)
			{
				widget.AddCanvasGroup();
				widget.SetVisible(visible);
				StartCoroutine(widget.PlayAwakeAnim());
				if(saveToDic)
				{
					GameEngine.GetSingleton().QueryPlugin<IUIPlugin>().RegisterObserver(res.name, widget);
					// The widget that was on top is told it is now behind before the new one is
					// appended and shown on top.
					if (WidgetList.Count > 0)
					{
						IUIWidget iui	= WidgetList[WidgetList.Count - 1].Widget;
						if(iui.CanShowingBehind)
						{
							iui.ShowingBehind();
						}
					}
					WidgetList.Add(new UISystemData(key, widget));
					if(widget.CanShowingTop)
					{
						widget.ShowingTop();
					}
					widget.RefreshText();
				}
			}
			return widget;
		}
		// If the asset did not load, any widget already stored under the key is returned, or null.
		return getWidgetByKey<T>(key);
	}
	public virtual T LoadWidget<T>(string szName, string key = "") where T : IUIWidget
	{
		// Goes through the overload below, so the widget is visible, parented to the canvas and
		// registered.
		return LoadWidget<T>(szName, true, key);
	}
	public void LoadWidgetAsync<T>(string szName) where T : IUIWidget
	{
		LoadWidgetAsync<T>(szName, null, string.Empty, true, null);
	}
	public void LoadWidgetAsync<T>(string szName, IUIWidget.CBLoadWidgetDone<T> CB_LoadDone = null) where T : IUIWidget
	{
		LoadWidgetAsync<T>(szName, null, string.Empty, true, CB_LoadDone);
	}
	public void LoadWidgetAsync<T>(string szName, string key, IUIWidget.CBLoadWidgetDone<T> CB_LoadDone = null) where T : IUIWidget
	{
		LoadWidgetAsync<T>(szName, null, key, true, CB_LoadDone);
	}
	public void LoadWidgetAsync<T>(string szName, Transform parent, string key, bool saveToDic, IUIWidget.CBLoadWidgetDone<T> CB_LoadDone = null) where T : IUIWidget
	{
		if (key == string.Empty)
		{
			key				= szName;
		}
		// The key is checked even when saveToDic is false. A hit calls the callback at once, in
		// the same call, and starts no coroutine.
		T ui				= getWidgetByKey<T>(key);
		if (ui != null)
		{
			if(CB_LoadDone != null)
			{
				CB_LoadDone(ui);
			}
			return;
		}
		Debug.Log("StartCoroutine, LoadWidgetAsycing:" + szName);
		StartCoroutine(LoadWidgetAsycing<T>(szName, parent, key, saveToDic, CB_LoadDone));
	}
	/// <summary>
	/// A rectangle centered on the origin that spans x from -667 to 667 and y from -375 to 375.
	/// </summary>
	public static readonly Rect	SCREEN_RECT = new Rect(-SCREEN_W / 2, -SCREEN_H / 2, SCREEN_W, SCREEN_H);
	private IEnumerator LoadWidgetAsycing<T>(string szName, Transform parent, string key, bool saveToDic, IUIWidget.CBLoadWidgetDone<T> CB_LoadDone = null) where T : IUIWidget
	{
	    IsLoading = true;
        var load = renrivel.NBAssetBundleManager.GetSingleton().LoadAssetAsync("ui", szName);
		// Polls once per frame until the bundle load reports done, then builds the widget with the
		// normal synchronous LoadWidget.
		while (!load.IsDone())
			yield return 0;

		T ui				= LoadWidget<T>(szName, parent, true, key, saveToDic);
		if (CB_LoadDone != null)
		{
			// The callback also runs when LoadWidget returned null.
			CB_LoadDone(ui);
		}
        IsLoading = false;
    }

	public LuaWidget LoadLuaWidget(string szName, string luaScript)
	{
		LuaWidget luaWidget		= LoadWidget<LuaWidget>(szName);
		// The script is set after LoadWidget has already shown the widget and refreshed its text.
		luaWidget.luaScript		= luaScript;
		return luaWidget;
	}

	public IEnumerator WaitShowingWidget<T>(string szName, string key = "", IUIWidget.CBLoadWidgetDone<T> CB_LoadDone = null) where T : IUIWidget
	{
		// The load runs inline, and its callback replaces key with the widget's GameObject name,
		// which LoadWidget set to the key.
		yield return LoadWidgetAsycing<T>(szName, null, key, true, (T ui) => {
			key				= ui.name;
			if (CB_LoadDone != null)
			{
				CB_LoadDone(ui);
			}
		});
		// Keeps the calling coroutine waiting until the widget leaves WidgetList, that is, until
		// it is unloaded.
		while(getWidgetByKey<T>(key) != null)
			yield return 0;
	}
	public virtual T LoadWidget<T>(string szName, bool visible, string key = "", bool firstSibling = false) where T : IUIWidget
	{
		return LoadWidget<T>(szName, null, visible, key, true, firstSibling);
	}

	public void UnloadWidget(string szName, Action action = null, bool SendTutorial = true, bool isAnim = false)
	{
		UISystemData data = WidgetList.Find((a) => a.Name == szName);
		if(data != null)
		{
			// The closing widget gets ShowingBehind. Once it is removed, the new last entry gets
			// ShowingTop.
			if(data.Widget.CanShowingBehind)
			{
                data.Widget.ShowingBehind();
			}

			WidgetList.Remove(data);

            if (data.Widget != null && data.Widget.gameObject != null)
            {
                GameEngine.GetSingleton().QueryPlugin<IUIPlugin>().UnregisterObserver(data.Widget.name);
                data.Widget.RemoveFullScreenBg(true);
                Destroy(data.Widget.gameObject);

            }
            if (WidgetList.Count > 0)
			{
				IUIWidget iui	= WidgetList[WidgetList.Count - 1].Widget;
				if(iui.CanShowingTop)
				{
					iui.ShowingTop();
				}
			}
		}
	}
	public void UnloadAllWidget(params string[] exceptUI)
	{
		// Goes backward so that RemoveAt does not shift entries that are still to be visited.
		// Entries with a null widget or a destroyed object stay in the list.
		for (int i = WidgetList.Count - 1; i >= 0; i--)
		{
			var data = WidgetList[i];
			if (data != null && data.Widget != null && data.Widget.gameObject)
			{
				bool unload = true;
				if (exceptUI != null && exceptUI.Length > 0)
				{
					// Exceptions are matched against the widget's class name, not against its key.
					string widgetName = data.Widget.GetType().Name;
					foreach (string except in exceptUI)
					{
						if (except.Equals(widgetName))
						{
							unload = false;
							break;
						}
					}
				}
				if (unload)
				{
					GameEngine.GetSingleton().QueryPlugin<IUIPlugin>().UnregisterObserver(data.Widget.name);
					Destroy(data.Widget.gameObject);
					WidgetList.RemoveAt(i);
				}
			}
		}
	}
    //IUIBox base
    public void BoxYesNo(string text, string leftLabel = null, string rightLabel = null, MessageBoxCallback msgCallback = null, string resName = "", IUIWidget.CBLoadWidgetDone<IUIWidget> CBLoadDone = null)
    {
        Box(BoxStyle.YESNO, text, null, leftLabel, rightLabel, msgCallback, resName, CBLoadDone);
    }

	public void Box(BoxStyle style, string text, object args = null, string leftLabel = null, string rightLabel = null, MessageBoxCallback msgCallback = null, string resName = "", IUIWidget.CBLoadWidgetDone<IUIWidget> CBLoadDone = null)
	{
		switch (style)
		{
			case BoxStyle.YESNO:
				{
					if (resName == String.Empty)
					{
						resName = "UI/UI_Yesno";
					}
					// A box already loaded under resName is reused, and this callback sets it up
					// again.
					LoadWidgetAsync<UIYesNo>(resName, (box) =>
					{
						box.Args		= args;
						box.MsgCallback = msgCallback;
						box.SetText(text);
                        box.setBtnLabel(leftLabel, rightLabel);
                        box.Show("Btn_OK", false);
						if (CBLoadDone != null)
						{
							CBLoadDone(box);
						}
					});
				}
				break;
			case BoxStyle.FLYWORD:
				{
					if (resName == String.Empty)
					{
						resName = "UI/UI_Popup";
					}
					// Popups are loaded with saveToDic false, so they never enter WidgetList and
					// UnloadWidget cannot find them.
					LoadWidgetAsync<UIPopup>(resName, null, string.Empty, false, (box) =>
					{
						box.SetText(text);
					});
				}
				break;
		}
	}

	public void Box(string text)
	{
		// Whichever button is pressed, the callback unloads the default yes/no box.
		Box(BoxStyle.YESNO, text,0,null, null, (bFlag, args) =>
		{
			UnloadWidget("UI/UI_Yesno");
		});
	}
	public void ShowStatus(string text, string res = "UI/UI_Popup")
	{
		if (popupList == null)
		{
			popupList = new List<string>();
		}
		// Setting popStart to 1 when the queue is empty lets the next Update show this text at
		// once.
		if (popupList.Count == 0)
		{
			popStart = 1.0f;
		}
		popupList.Add(text + "`" + res);
	}
	public bool hasPopUpShow()
	{
		// Besides the queue, only UIPopup entries in WidgetList are counted. Popups opened by Box
		// are not among them.
		return popupList.Count > 0 || getWidgetsByClass<UIPopup>().Count > 0;
	}
	public void popup(string text)
	{
		// Shows the popup at once, without going through the status queue.
		Box(BoxStyle.FLYWORD, text);
	}

    public void Update()
    {
		if(popupList.Count > 0)
		{
			popStart		+= Time.deltaTime;
			if(popStart >= 1.0f)
			{
				int last	= popupList.Count - 1;
				string str	= popupList[last];
				// The split is at the last backtick, so the text may contain backticks but the
				// resource name may not. For example, three ShowStatus calls in one frame show the
				// third text at once, the second about a second later and the first about two
				// seconds later.
				int sep		= str.LastIndexOf('`');
				Box(BoxStyle.FLYWORD, str.Substring(0, sep), resName: str.Substring(sep + 1));
				popupList.RemoveAt(last);
				popStart	= 0;
			}
		}
    }

    public void HideStatus()
	{
		// popupList is left as it is, so queued texts still appear in later Updates.
		UnloadWidget("UI/UI_Popup");
		// Status popups are loaded unregistered, so the ones shown are found under the canvas.
		foreach (UIPopup popup in GetComponentsInChildren<UIPopup>())
		{
			Destroy(popup.gameObject);
		}
	}

	public bool ToolSetWidgetVisible(string key, bool isVisible)
	{
		// Only the first entry with this key is changed.
		var data = WidgetList.Find((a) => a.Name == key);
		if (data != null)
		{
			data.Widget.SetVisible(isVisible);
			return true;
		}
		return false;
	}
	public bool ToolSetWidgetVisible(bool isVisible, params string[] widgetTypes)
	{
		bool found = false;
		foreach (var widgetType in widgetTypes)
		{
			// For each type name only the first matching entry is changed. The result is true if
			// any name matched.
			var data = WidgetList.Find((a) => a.Widget.GetType().Name.Equals(widgetType));
			if (data != null)
			{
				data.Widget.SetVisible(isVisible);
				found = true;
			}
		}
		
		return found;
	}
}
