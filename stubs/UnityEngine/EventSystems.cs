// Stand-in for the Unity engine: UnityEngine.EventSystems (EventSystem.current reports Input.pointerOverUI, set by the host).
namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
    }

    public class EventSystem : UIBehaviour
    {
        private static readonly EventSystem instance = new EventSystem();

        public static EventSystem current { get { return instance; } }

        public bool IsPointerOverGameObject() { return Input.pointerOverUI; }
    }

    public class BaseEventData
    {
    }

    public class PointerEventData : BaseEventData
    {
    }
}
