// Stand-in of Unity's RectTransformUtility for the headless build: screen points onto a rect's plane.
namespace UnityEngine
{
    public static class RectTransformUtility
    {
        /// <summary>
        /// The screen point on the rect's plane (the UI faces the camera along z). Without a camera
        /// (an overlay canvas) a screen pixel is a world unit.
        /// </summary>
        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            float z = rect.position.z;
            if (cam == null)
                worldPoint = new Vector3(screenPoint.x, screenPoint.y, z);
            else
            {
                worldPoint = cam.ScreenToWorldPoint(new Vector3(screenPoint.x, screenPoint.y, z - cam.transform.position.z));
                worldPoint.z = z;
            }
            return true;
        }

        /// <summary>The screen point in the rect's local space, measured from its pivot.</summary>
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            ScreenPointToWorldPointInRectangle(rect, screenPoint, cam, out Vector3 worldPoint);
            localPoint = rect.InverseTransformPoint(worldPoint);
            return true;
        }
    }
}
