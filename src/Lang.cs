/*
 * Looks up localised strings in a plist that Init loads and decompresses; Init must run before
 * GetText.
 */
using UnityEngine;
using renrivel;
using System;

/// <summary>
/// 多语言化管理类
/// </summary>
public class Lang : MonoBehaviourSingleton<Lang>
{
    /// <summary>
    /// 存放所有文本的字典
    /// </summary>
    private PList texts;

    /// <summary>
    /// 当前语言
    /// </summary>
    public string CurrentLang;

    public void Init()
    {
        Debug.Log("CurrentLang:" + Application.systemLanguage);
        // The enum name in upper case, so English becomes ENGLISH, which matches the fallback key
        // used in GetText.
        CurrentLang = Application.systemLanguage.ToString().ToUpperInvariant();

        TextAsset asset = NBAssetBundleManager.GetSingleton().LoadAsset<TextAsset>("Data/Lang");
        texts = new PList(GameUtil.Decompress(asset.bytes));
        Resources.UnloadAsset(asset);
    }

    /// <summary>
    /// 根据字段名称，返回当前语言的文本字符串
    /// </summary>
    /// <param name="key">字段名称</param>
    /// <returns>文本字符串</returns>
    public string GetText(string key, params string[] replaces)
    {
        if(!texts.ContainsKey(key))
        {
            // A missing key returns the key itself, without formatting.
            return key;
        }

        var langMap = texts[key] as PList;

        string result = key;
        //1 如果有对应本地的语言返回对应本地语言
        //2 如果没有对应语言 返回english 
        //3 如果没有返回 key
        if(langMap.ContainsKey(CurrentLang))
        {
            result = langMap[CurrentLang] as string;
        }
        else if(langMap.ContainsKey("ENGLISH"))
        {
            result = langMap["ENGLISH"] as string;
        }

        // The chosen text is a format string: "Score {0}" with "12" gives "Score 12"; when neither
        // language exists, the key itself is formatted.
        return string.Format(result, replaces);
    }
}
