// Stand-in for the engine: the UI input event system. The scripts only import its namespace.
namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
    }
}
