// Stand-in for the engine: the platforms the scripts tell apart.
namespace UnityEngine
{
    public enum RuntimePlatform
    {
        LinuxPlayer,
        Android,
        IPhonePlayer
    }
}
