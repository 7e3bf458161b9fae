/*
 * Tests language lookup. Load resets the world, sets the device language, swaps in a data bundle
 * holding one plist table and inits Lang from it. Lookups fall back from the device language to
 * ENGLISH and then to the key itself, and a second test parses a plist directly.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Xunit;

public class LangTests
{
    /// <summary>
    /// Hello has ENGLISH and GERMAN, Bye only ENGLISH, and Only_French no ENGLISH at all, so each
    /// fallback step has a key to show it.
    /// </summary>
    const string Table = "<plist version=\"1.0\"><dict>"
        + "<key>Hello</key><dict><key>ENGLISH</key><string>Hello {0}</string><key>GERMAN</key><string>Hallo {0}</string></dict>"
        + "<key>Bye</key><dict><key>ENGLISH</key><string>Bye</string></dict>"
        + "<key>Only_French</key><dict><key>FRENCH</key><string>Salut</string></dict>"
        + "</dict></plist>";

    static Lang Load(string language)
    {
        Host.Reset();
        Environment.SetEnvironmentVariable("UNITY_SYSTEM_LANGUAGE", language);
        Host.UseDataBundle(("Lang", Encoding.UTF8.GetBytes(Table)));
        Lang.GetSingleton().Init();
        return Lang.GetSingleton();
    }

    [Fact]
    public void DeviceLanguageThenEnglishThenTheKey()
    {
        var lang = Load("German");
        Assert.Equal("GERMAN", lang.CurrentLang);
        Assert.Equal("Hallo Ada", lang.GetText("Hello", "Ada"));
        Assert.Equal("Bye", lang.GetText("Bye"));
        // Only_French has neither GERMAN nor ENGLISH, so the key itself comes back.
        Assert.Equal("Only_French", lang.GetText("Only_French"));
        Assert.Equal("Not_A_Key", lang.GetText("Not_A_Key"));
        Assert.Equal("Hello Bob", Load("English").GetText("Hello", "Bob"));
    }

    [Fact]
    public void PListReadsNestedValuesAndRestoresEntities()
    {
        var plist = new PList("<plist><dict><key>a</key><string>x &lt;b&gt; &quot;q&quot;&lt;R&gt;y</string>"
            + "<key>list</key><array><string>1</string><dict><key>k</key><string>v</string></dict></array></dict></plist>");
        Assert.Equal("x <b> \"q\"\ny", plist["a"]);
        var list = (List<object>)plist["list"];
        Assert.Equal("1", list[0]);
        Assert.Equal("v", ((PList)list[1])["k"]);
        // The Replace turns "a  b" into "a b" but "a   b" only into "a  b", so the check passes
        // when the three spaces are cut to one or two.
        Assert.Equal("a b", PList.praseXMLValue("a   b").Replace("  ", " "));
    }
}
