// Stand-in of Unity's UI canvas components for the headless build: Canvas, CanvasScaler, GraphicRaycaster, Outline.
using UnityEngine.EventSystems;

namespace UnityEngine
{
    /// <summary>Nothing is drawn: keeps the camera the UI is set to.</summary>
    public class Canvas : Behaviour
    {
        public Camera worldCamera;
    }
}

namespace UnityEngine.UI
{
    public class CanvasScaler : UIBehaviour
    {
        public float matchWidthOrHeight;
    }

    /// <summary>Only its enabled state is kept (UIManager turns it off on the windows under the top one).</summary>
    public class GraphicRaycaster : UIBehaviour
    {
    }

    public class Outline : UIBehaviour
    {
        public Color effectColor = new Color(0f, 0f, 0f, 0.5f);
    }
}
