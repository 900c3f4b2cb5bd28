// Stand-in of Unity's UI event system (UnityEngine.EventSystems) for the headless build.
namespace UnityEngine.EventSystems
{
    /// <summary>Base of the UI components: the messages they override and IsActive.</summary>
    public abstract class UIBehaviour : MonoBehaviour
    {
        protected virtual void Awake() { }
        protected virtual void OnEnable() { }
        protected virtual void OnDisable() { }
        public virtual bool IsActive() { return isActiveAndEnabled; }
    }

    /// <summary>
    /// No pointer raycasts here: the start program delivers presses itself and calls MarkPointerOverUI
    /// in a frame in which it pressed a UI control.
    /// </summary>
    public class EventSystem : UIBehaviour
    {
        static EventSystem s_Current;
        static int s_PointerOverUIFrame = -1;

        public static EventSystem current
        {
            get
            {
                if (s_Current == null)
                    s_Current = new GameObject("EventSystem").AddComponent<EventSystem>();
                return s_Current;
            }
        }

        /// <summary>Start program hook: the pointer is over UI during the current frame.</summary>
        public static void MarkPointerOverUI() { s_PointerOverUIFrame = Time.frameCount; }

        public bool IsPointerOverGameObject() { return s_PointerOverUIFrame == Time.frameCount; }
    }

    public class PointerEventData
    {
        public enum InputButton { Left, Right, Middle }

        public PointerEventData(EventSystem eventSystem) { }

        public Vector2 position;
        public InputButton button;
        public Camera enterEventCamera;
        public Camera pressEventCamera;
    }

    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerExitHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }
}
