// Stand-in of Unity's Camera for the headless build: an orthographic view over Screen.width x Screen.height pixels; rotation is ignored.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0);

        /// <summary>The enabled camera on an active object tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (var c in FindObjectsOfType<Camera>())
                    if (c.CompareTag("MainCamera")) return c;
                return null;
            }
        }

        /// <summary>
        /// Unlike Unity's Camera.aspect, this one cannot be set and always follows the screen; for
        /// example, 1920 by 1080 gives 1.78.
        /// </summary>
        public float aspect => (float)Screen.width / Screen.height;

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var c = transform.position;
            float halfH = orthographicSize, halfW = halfH * aspect;
            return new Vector3((position.x - c.x + halfW) / (2 * halfW) * Screen.width,
                               (position.y - c.y + halfH) / (2 * halfH) * Screen.height,
                               position.z - c.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            var c = transform.position;
            float halfH = orthographicSize, halfW = halfH * aspect;
            return new Vector3(c.x + (position.x / Screen.width * 2 - 1) * halfW,
                               c.y + (position.y / Screen.height * 2 - 1) * halfH,
                               c.z + position.z);
        }
    }
}
