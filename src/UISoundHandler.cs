/*
 * Plays UI sounds by key. It loads the clip through the asset bundle manager and hands it to the
 * AudioSourceManager required on the same GameObject.
 */
using UnityEngine;
using UnityEngine.Audio;
using renrivel;

[RequireComponent(typeof(AudioSourceManager))]
public class UISoundHandler : MonoBehaviourSingleton<UISoundHandler>
{
    private AudioSourceManager asManager;

    void Start()
    {

    }

    void Update()
    {
    }

    void Awake()
    {
        asManager = GetComponent<AudioSourceManager>();
    }

    public void StopAllSound()
    {
        if(null != asManager)
        {
            asManager.stopAllSound();
        }
    }

    public AudioSource playSound(string key, AudioMixerGroup forceGroup = null, bool loop = false)
    {
        // Playback also needs AudioSourceManager.isEnableSound, so both this stored value and that
        // flag must allow sound.
        if(PlayerPrefs.GetInt("GameSound", 1) != 1)
        {
            return null;
        }

        var clip = NBAssetBundleManager.GetSingleton().LoadAsset<AudioClip>(key);
        if (null != clip)
        {
            return asManager.play(clip, loop, 1f, 1f, forceGroup);
        }
        return null;
    }
}
