/*
 * Attaches a click listener to each listed button that plays its sound key through the
 * UISoundHandler singleton. An entry with an empty key uses the shared click sound instead.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

//给按钮绑定音效
public class ButtonSoundHandler : MonoBehaviour {

    //对应的是点击到哪个按钮就播放哪个音效

    public MapButtonNameToSoundKey[] OnClickHandleList;

    public const string COMMON_BUTTON_CLICK_SOUND_KEY = "UIAudios/click";

	// Use this for initialization
	public void Start () {
        LaterSignSound();
	}

    public void LaterSignSound()
    {
        foreach (var map in OnClickHandleList)
        {
            if (null != map.button)
            {
                // sKey is declared inside the loop, so each lambda keeps its own key; each call
                // adds listeners without removing earlier ones.
                var sKey = map.soundKey.Equals(string.Empty) ? COMMON_BUTTON_CLICK_SOUND_KEY : map.soundKey;
                map.button.onClick.AddListener(() =>
                {
                    MonoBehaviourSingleton<UISoundHandler>.GetSingleton().playSound(sKey);
                });
            }
        }
    }
}

[System.Serializable]
public class MapButtonNameToSoundKey{
    public Button button;
    public string soundKey;
}
