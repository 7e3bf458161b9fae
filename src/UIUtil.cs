/*
 * Static UI helpers: graying images with a fresh copy of a gray material, instantiating prefabs
 * loaded through an asset bundle manager and cached by name, showing message boxes that keep only
 * the OK button, and formatting second counts as clock text.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using renrivel;

public class UIUtil
{
    /// <summary>
    /// Shared by all callers for the life of the program; entries are never removed, only replaced
    /// when they read as null.
    /// </summary>
    private static Dictionary<string, GameObject> AssetsCache = new Dictionary<string, GameObject>();
	
	public static void setImagesGray(Transform tf,bool enableGray,float grayScale = 0.2f)
    {
		if (tf)
        {
            // Passing true includes inactive children as well.
            Image[] images = tf.gameObject.GetComponentsInChildren<Image>(true);
            foreach (Image image in images)
            {
                setImageGray(image, enableGray, grayScale);
            }
		}
	}

	public static void setImageGray(Image img,bool enableGray,float grayScale = 0.2f)
    {
		if(img)
        {
			if(enableGray)
            {
                // Each call makes its own material copy, so setting _grayScale changes only this
                // image and leaves the loaded asset untouched.
                Material mat = GameObject.Instantiate<Material>(Resources.Load<Material>("Materials/UIGray"));
                mat.SetFloat("_grayScale", grayScale);
                img.material = mat;
			}
            else
            {
				img.material = null;
			}
		}
	}
    
    public static GameObject LoadAsset(string szName, Vector3 position, Transform parent)
    {
		GameObject prefab;
        AssetsCache.TryGetValue(szName, out prefab);

        // A missing or destroyed cache entry triggers a reload, which replaces the entry.
        if (prefab == null)
        {
            prefab = NBAssetBundleManager.GetSingleton().LoadAsset<GameObject>(szName);
            GameUtil.Assert(prefab != null, "can not load asset:" + szName);
            AssetsCache[szName] = prefab;
        }
        // A zero position means keep the prefab's own placement under parent; any other value is
        // used as the world position with no rotation.
        return position.Equals(Vector3.zero) ? GameObject.Instantiate(prefab, parent) : GameObject.Instantiate(prefab, position, Quaternion.identity, parent);
    }

    public static void ShowMessageBox(string text, MessageBoxCallback callback = null)
    {
        // The customizing callback hides Btn_OFF and Btn_On and shows Btn_OK; the second overload
        // does the same but passes res through to Box.
        MonoBehaviourSingleton<UISystem>.GetSingleton().BoxYesNo(text, null, null, callback, string.Empty, (ui) =>
        {
            ui.Show("Btn_OFF", false);
            ui.Show("Btn_On", false);
            ui.Show("Btn_OK", true);
        });
    }
    public static void ShowMessageBox(string res, string text, MessageBoxCallback callback = null)
    {
        MonoBehaviourSingleton<UISystem>.GetSingleton().Box(global::BoxStyle.YESNO, text, null, null, null, callback, res, (ui) =>
        {
            ui.Show("Btn_OFF", false);
            ui.Show("Btn_On", false);
            ui.Show("Btn_OK", true);
        });
    }

    /// <summary>
    /// Hours are shown only when there are any, so 3725 seconds is shown as "1:02:05".
    /// </summary>
    public static string GetTimeStr(int seconds)
    {
        int hour = seconds / 3600;
        int min = (seconds % 3600) / 60;
        int sec = seconds % 60;
        if (hour > 0)
            return string.Format("{0}:{1}:{2}", hour, min.ToString("D2"), sec.ToString("D2"));
        return string.Format("{0}:{1}", min.ToString("D2"), sec.ToString("D2"));
    }
}
