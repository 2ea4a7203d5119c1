// Stand-in for the engine: a callback without arguments.
namespace UnityEngine.Events
{
    public delegate void UnityAction();
}
