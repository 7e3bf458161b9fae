/*
 * Exercises IUIWidget helpers and UI utilities on hand-built RectTransform trees. It covers child
 * lookup and visibility, button blocking, floating, list scrolling, text reveal, time strings,
 * gray materials, rect conversion, asset reloading, canvas capture and the start and main menus.
 * Ui builds a sized object with the given components under an optional parent, and Widget resets
 * the host and returns a bare WidgetProbe to hang children on. Positions and visibility are read
 * after a known number of EngineHost steps or seconds.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Adds nothing, so the tests see IUIWidget's own behaviour alone.
/// </summary>
class WidgetProbe : IUIWidget { }

// The widget helpers, the utilities and the prefab components.
public class WidgetTests
{
    static GameObject Ui(string name, Transform parent, float w, float h, params Type[] components)
    {
        var go = new GameObject(name, typeof(RectTransform));
        foreach (var c in components) go.AddComponent(c);
        ((RectTransform)go.transform).sizeDelta = new Vector2(w, h);
        // worldPositionStays is false, so the local transform and size are kept under the new
        // parent.
        if (parent) go.transform.SetParent(parent, false);
        return go;
    }

    static WidgetProbe Widget()
    {
        Host.Reset();
        return Ui("W", null, 400, 400, typeof(WidgetProbe)).GetComponent<WidgetProbe>();
    }

    [Fact]
    public void ChildrenControlsVisibilityAndFloat()
    {
        var w = Widget();
        Ui("Btn", w.transform, 10, 10, typeof(Image), typeof(Button));
        Ui("Tog", w.transform, 10, 10, typeof(Toggle));
        Ui("Inp", w.transform, 10, 10, typeof(InputField));
        Ui("Sld", w.transform, 10, 10, typeof(Slider));
        var deep = Ui("Deep", Ui("Box", w.transform, 10, 10).transform, 10, 10, typeof(Text));
        // Install finds named children at any depth, so Deep is found under Box. It skips names
        // that do not exist, which leaves five entries from six names.
        w.Install("Btn", "Tog", "Inp", "Sld", "Deep", "Nope");
        Assert.Equal(5, w.Child.Count);
        Assert.Same(deep.GetComponent<Text>(), w.GetChildComponent<Text>("Deep"));
        w.Show("Deep", false);
        Assert.False(w.GetVisible("Deep"));
        w.Uninstall("Sld");
        Assert.Null(w.GetChildComponent<Slider>("Sld"));
        w.AddContentSizeFitter(deep);
        Assert.Equal(ContentSizeFitter.FitMode.PreferredSize, deep.GetComponent<ContentSizeFitter>().verticalFit);

        int clicks = 0;
        // Only the first click counts. Later clicks come while the widget is hidden, while
        // SetBtnEnable has disabled the button, and after SetDisibled, and none of them reach the
        // handler.
        w.AddButtonOnClick("Btn", () => clicks++);
        Host.Click("Btn");
        w.SetVisible(false);
        Assert.False(w.gameObject.activeSelf);
        w.SetVisible(true);
        Assert.True(w.GetVisible());
        w.Hide();
        Assert.True(w.gameObject.activeSelf);
        Assert.False(w.GetVisible());
        EventSystem.ClickByName("Btn");
        w.Show();
        w.SetBtnEnable("Btn", false);
        EventSystem.ClickByName("Btn");
        w.SetBtnEnable("Btn", true);
        w.SetDisibled("Btn", true);
        EventSystem.ClickByName("Btn");
        Assert.Equal(1, clicks);

        w.transform.localPosition = new Vector3(10, 10, 0);
        // Floated moves the widget around its position by at most 5 units on each axis.
        w.Floated();
        EngineHost.Run(1);
        var moved = w.transform.localPosition - new Vector3(10, 10, 0);
        Assert.True(moved.magnitude > 0 && Mathf.Abs(moved.x) <= 5 && Mathf.Abs(moved.y) <= 5);
    }

    [Fact]
    public void ListOffsetsClampToBottomAndScrollSmoothly()
    {
        var w = Widget();
        var list = Ui("List", w.transform, 100, 300, typeof(ScrollRect)).GetComponent<ScrollRect>();
        var content = (RectTransform)Ui("Content", list.transform, 100, 0).transform;
        list.content = content;
        for (int i = 0; i < 5; i++) Ui("Item" + i, content, 100, 100);
        // show reads the offset two steps after ShowList. Five 100-high items make the content 500
        // tall in a 300-high list, so the offset clamps at 500 - 300 = 200: index 4 and the
        // out-of-range 5 both give 200.
        Func<int, float> show = index => { w.ShowList(list, index); EngineHost.Step(); EngineHost.Step(); return content.anchoredPosition.y; };
        Assert.Equal(100, show(1));
        Assert.Equal(200, show(4));
        Assert.Equal(0, show(0));
        Assert.Equal(200, show(5));
        list.horizontalScrollbar = Ui("Bar", list.transform, 100, 20, typeof(Scrollbar)).GetComponent<Scrollbar>();
        // Adding the 20-high horizontal scrollbar extends the range, so index 3 clamps at 220
        // instead of 300.
        Assert.Equal(220, show(3));

        // ShowDynamicList returns true when it reaches the item exactly. It returns false when
        // index 3 must be clamped at the bottom, which here is 200.
        Assert.True(w.ShowDynamicList(list, 1));
        Assert.Equal(100, content.anchoredPosition.y);
        Assert.False(w.ShowDynamicList(list, 3));
        Assert.Equal(200, content.anchoredPosition.y);

        bool finished = false;
        // The animated scroll from 200 to 100 over 0.2 s is only partway after 0.1 s. The callback
        // runs only once the scroll arrives.
        w.StartShowList(list, 1, true, 0.2f, () => finished = true);
        EngineHost.Run(0.1f);
        Assert.InRange(content.anchoredPosition.y, 100.5f, 199.5f);
        Assert.False(finished);
        EngineHost.Run(0.3f);
        Assert.True(finished);
        Assert.Equal(100, content.anchoredPosition.y);

        // Content no taller than the list scrolls to the top, and the caller still hears of it.
        int done = 0;
        // Destroy takes effect at the end of the frame, hence the step. The two remaining items
        // make 200 of content in a 300-high list, and both the animated and the dynamic call still
        // invoke their callbacks, so done reaches 2.
        for (int i = 2; i < 5; i++) UnityEngine.Object.Destroy(content.GetChild(i).gameObject);
        EngineHost.Step();
        w.StartShowList(list, 1, true, 0.2f, () => done++);
        EngineHost.Run(0.5f);
        Assert.False(w.ShowDynamicList(list, 1, true, 0.2f, () => done++));
        EngineHost.Run(0.5f);
        Assert.Equal(2, done);
    }

    [Fact]
    public void TextRevealSkipsRichTextTagsWhole()
    {
        var w = Widget();
        var text = Ui("T", w.transform, 10, 10, typeof(Text)).GetComponent<Text>();
        const string s = "a<b>c</b>de";
        text.text = s;
        // PlayTextAnim hides the unrevealed tail behind a transparent color tag, so splitting on
        // that tag yields the visible part.
        w.StartCoroutine(w.PlayTextAnim(text, 60));
        var shown = new List<string>();
        for (int i = 0; i < 30; i++)
        {
            EngineHost.Step();
            var visible = text.text.Split("<color=#00000000>")[0];
            if (!shown.Contains(visible)) shown.Add(visible);
        }
        // A tag is revealed together with the character after it, so <b>c</b> appears in one step
        // and a partial tag is never shown.
        Assert.Equal(new[] { "a", "a<b>c</b>", "a<b>c</b>d", s }, shown);
        Assert.Equal(s, text.text);
    }

    [Fact]
    public void UtilitiesTimeChildrenStoreAssertRotateGrayRectsCanvas()
    {
        var save = Host.Boot();
        // 3725 seconds is 1 h 2 min 5 s.
        Assert.Equal("1:02:05", UIUtil.GetTimeStr(3725));
        var parent = new GameObject("P");
        for (int i = 0; i < 3; i++) new GameObject("c").transform.SetParent(parent.transform);
        // Destruction is deferred to the frame's end, so the child count is checked after a step.
        GameUtil.DestoryAllChildren(parent.transform);
        EngineHost.Step();
        Assert.Equal(0, parent.transform.childCount);
        Assert.Contains(LibraryTests.Logs(GameUtil.OpenStore), l => l.Contains("market://details?id=" + Application.identifier));
        Assert.Throws<Exception>(() => GameUtil.Assert(false, "boom"));
        // Rotate turns counterclockwise by degrees: (1, 0) at 90 becomes (0, 1) to four decimals.
        var turned = new Vector2(1, 0).Rotate(90);
        Assert.Equal(0, turned.x, 4);
        Assert.Equal(1, turned.y, 4);

        var root = Ui("R", null, 200, 100, typeof(Image));
        var hidden = Ui("H", root.transform, 10, 10, typeof(Image));
        hidden.SetActive(false);
        // Inactive children are grayed too, each with its own material instance. Turning gray off
        // sets their material back to null.
        UIUtil.setImagesGray(root.transform, true);
        var a = root.GetComponent<Image>().material;
        Assert.NotNull(a);
        Assert.NotNull(hidden.GetComponent<Image>().material);
        Assert.NotSame(a, hidden.GetComponent<Image>().material);
        UIUtil.setImagesGray(root.transform, false);
        Assert.Null(hidden.GetComponent<Image>().material);

        var rt = (RectTransform)root.transform;
        rt.localScale = Vector3.one * 0.01f;
        // At scale 0.01 the 200 by 100 rect is 2 by 1 in world units, starting at (-1, -0.5).
        var world = rt.GetWorldRect(new Vector2(0.01f, 0.01f));
        var camera = new GameObject("UICamera", typeof(Camera)).GetComponent<Camera>();
        // Through the camera the rect is 200 by 100 at (567, 325), and passing 2 instead of 1
        // halves every value.
        var screen = rt.GetScreenRect(camera, 1);
        var half = rt.GetScreenRect(camera, 2);
        Assert.Equal(new[] { -1f, -0.5f, 2, 1, 567, 325, 200, 100, 283.5f, 162.5f, 100, 50 },
            new[] { world.x, world.y, world.width, world.height, screen.x, screen.y, screen.width, screen.height, half.x, half.y, half.width, half.height }.Select(f => (float)Math.Round(f, 3)));

        // A cached prefab gone with its unloaded bundle is loaded again.
        UIUtil.LoadAsset("UI/UI_Popup", Vector3.zero, null);
        // Unload(true) destroys the bundle's loaded assets, so UIUtil.LoadAsset must load the
        // prefab again rather than return the destroyed cache entry.
        var bundles = renrivel.NBAssetBundleManager.GetSingleton();
        bundles.LoadAsset<GameObject>("UI/UI_Popup");
        bundles.GetLoadedAssetBundle("ui").m_AssetBundle.Unload(true);
        Assert.NotNull(UIUtil.LoadAsset("UI/UI_Popup", Vector3.zero, null));

        var file = Path.Combine(save, "shot.png");
        // SaveCanvas writes an image of the UI canvas to the given path.
        MonoBehaviourSingleton<UISystem>.GetSingleton().SaveCanvas(file);
        Assert.True(File.Exists(file));
    }

    // The start menu's art as ShowWithLang, ShowWithouLang and SwitchImage leave it.
    static bool[] StartArt(string language)
    {
        // Each call reboots in the given language, so the flags record which of the four art
        // objects is topmost for it.
        Host.Boot(language: language);
        return new[] { "ImageCn", "ImageEn", "Img_sloganCn", "Img_sloganEn" }.Select(n => EventSystem.FindTopmost(n) != null).ToArray();
    }

    [Fact]
    public void StartMenuArtFollowsTheLanguageAndItsRingRestsAfterEachTurn()
    {
        Assert.Equal(new[] { true, false, true, false }, StartArt("ChineseSimplified"));
        Assert.Equal(new[] { false, true, false, true }, StartArt("English"));
        // The ring's animation event comes after 1 s; AnimatorDelay then holds it for 2 s.
        var ring = EventSystem.FindTopmost("Img_waiquan").GetComponent<Animator>();
        EngineHost.Run(1);
        Assert.False(ring.enabled);
        EngineHost.Run(2);
        Assert.True(ring.enabled);
    }

    [Fact]
    public void WonLevelShakesAndTheBottomEdgeFitsItsRect()
    {
        Host.Boot();
        var ui = UISystem.GetSingleton().LoadWidget<UIMain>("UI/UI_Main");
        // After SetLevel the bottom edge collider spans the 1334-wide screen and is 60 high.
        ui.SetLevel(1);
        EngineHost.Step();
        Assert.Equal(new Vector2(1334, 60), EventSystem.FindTopmost("Ctn_BottomEdge").GetComponent<BoxCollider2D>().size);
        // A won game (IsDead false) scales the main UI to 1.2 and shakes it within 20 units, so
        // its position changes between consecutive steps.
        GameEngine.GetSingleton().SendEvent(new IEvent((int)CmdEvent.ID.GameFinish, new CmdEvent.GameFinishArgs { IsDead = false }));
        EngineHost.Step();
        var first = ui.transform.localPosition;
        EngineHost.Step();
        Assert.Equal(1.2f, ui.transform.localScale.x, 4);
        Assert.True(first.magnitude <= 20 && first != ui.transform.localPosition);
    }
}
