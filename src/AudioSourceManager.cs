/*
 * Pools AudioSource components on this GameObject so that a sound can play without adding a new
 * component each time. play takes a source from the free list, or adds a new one and registers it
 * under a generated name. It then configures and starts the source and tracks it in the used list.
 * Update returns every used source that is no longer playing to the pool and clears its clip; stop
 * and stopAllSound stop sources early and reclaim them the same way. The static isEnableSound flag
 * is read from PlayerPrefs in Awake and gates playback for every manager.
 */
using UnityEngine;
using UnityEngine.Audio;
using System.Collections.Generic;

public class AudioSourceManager : MonoBehaviour {

    [SerializeField]
    public AudioMixerGroup defaultAudioMixerGroup;

    /// <summary>
    /// Free sources; getAudioSouce takes from the end, so the most recently reclaimed source is
    /// reused first.
    /// </summary>
    private LinkedList<AudioSource> _pool = new LinkedList<AudioSource>();

    private LinkedList<AudioSource> _used = new LinkedList<AudioSource>();

    /// <summary>
    /// Every source this manager has created, keyed by generated name; a reused source keeps its
    /// first name, and entries are never removed.
    /// </summary>
    private Dictionary<string, AudioSource> _maps = new Dictionary<string, AudioSource>();

    public int audioId { get; private set; }

    public string othername { get; private set; }

    /// <summary>
    /// Post-increments, so a manager named AudioSourceManager0 names its sources
    /// AudioSourceManager0_0, AudioSourceManager0_1 and so on.
    /// </summary>
    private string generateAudioSourceName() { return othername + "_" + audioId++; }

    private static int audioSourceManagerId = 0;
    //用于生成唯一的manager标签
    private static string generateAudioSourceManagerName() { return "AudioSourceManager" + audioSourceManagerId++; }

    public static bool isEnableSound = false;
    void Awake()
    {
        othername = generateAudioSourceManagerName();
        // Sound is on unless the stored toggle is 0; a missing key counts as 1.
        isEnableSound = PlayerPrefs.GetInt("SOUND_TOGGLE", 1) == 1;
    }

    public static void ToggleSound()
    {
        isEnableSound = !isEnableSound;
        PlayerPrefs.SetInt("SOUND_TOGGLE", isEnableSound ? 1 : 0);
        if (isEnableSound)
        {
            // The click plays only after sound is turned on, because play returns null while the
            // flag is off.
            MonoBehaviourSingleton<UISoundHandler>.GetSingleton().playSound("OnButtonClick");
        }
    }

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	    if(_used.Count > 0)
        {
            var current = _used.First;
            var next = null != current ? current.Next : null;
            while(current != null)
            {
                // Next is read before reclaiming, because reclaimAudioSource moves this node into
                // _pool and its Next would then point into that list.
                next = current.Next;
                // Any source that is not playing goes back to the pool, whether it finished or was
                // stopped elsewhere; a looping clip stays until it is stopped.
                if (!current.Value.isPlaying)
                {
                    //清理掉
                    reclaimAudioSource(current);
                }
                
                current = next;
            }
        }
	}

    AudioSource getAudioSouce()
    {
        AudioSource source = null;
        if(_pool.Count > 0)
        {
            source = _pool.Last.Value;
            _pool.RemoveLast();
        }
        if(source == null)
        {
            source = gameObject.AddComponent(typeof(AudioSource)) as AudioSource;
            _maps.Add(generateAudioSourceName(), source);
        }

        return source;
    }

    void reclaimAudioSource(LinkedListNode<AudioSource> node)
    {
        if(null != node)
        {
            node.Value.clip = null;
            // The same node object moves from _used to _pool, so the node passed in must belong to
            // _used.
            _used.Remove(node);
            _pool.AddLast(node);
        }
    }

    public AudioSource play(AudioClip clip, bool loop = false, float pitch = 1.0f, float volume = 1.0f, AudioMixerGroup forceGroup = null)
    {
        if(!isEnableSound)
        {
            return null;
        }

        if(clip != null)
        {
            var source = getAudioSouce();
            if(source != null)
            {
                source.clip = clip;
                source.outputAudioMixerGroup = null == forceGroup ? defaultAudioMixerGroup : forceGroup;
                source.loop = loop;
                source.pitch = pitch;
                source.volume = volume;
                source.Play();
                // The returned source still belongs to the manager; once it stops, a later play
                // call may hand it to another caller.
                _used.AddLast(source);
                return source;
            }
        }

        return null;
    }

    public void stopAllSound()
    {
        foreach(KeyValuePair<string, AudioSource> pair in _maps)
        {
            var source = pair.Value;
            if(source != null && source.isPlaying)
            {
                // Only sources still in the used list are stopped and reclaimed; Find scans that
                // list linearly.
                var node = _used.Find(source);
                if(null != node)
                {
                    source.Stop();
                    reclaimAudioSource(node);
                }
            }
        }
    }

    public bool stop(string name)
    {
        AudioSource source = null;
        _maps.TryGetValue(name, out source);
        if (source != null && source.isPlaying)
        {
            var node = _used.Find(source);
            if (null != node)
            {
                source.Stop();
                reclaimAudioSource(node);
                return true;
            }
        }

        return false;
    }
}
