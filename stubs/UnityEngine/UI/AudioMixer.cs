// Stand-in of Unity's audio mixer asset (UnityEngine.Audio) for the headless build.
namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
    }
}
