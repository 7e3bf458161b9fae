// Stand-in for Unity's audio mixer (UnityEngine.Audio): a named output group, nothing mixed. Not Unity's code.
namespace UnityEngine.Audio
{
    public class AudioMixerGroup : Object
    {
    }
}
