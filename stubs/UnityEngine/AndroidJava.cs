// Stands in for Unity's Android Java bridge (AndroidJavaObject, AndroidJavaClass): each call is printed, no Java runs.
// The device side answers where its Java library reports back to the game (Device below).
using System.Collections;
using System.Linq;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public class AndroidJavaObject : System.IDisposable
    {
        protected string className;

        protected AndroidJavaObject()
        {
        }

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            Debug.Log("[Android] new " + className + "(" + Join(args) + ")");
        }

        public T GetStatic<T>(string fieldName)
        {
            Debug.Log("[Android] GetStatic " + className + "." + fieldName);
            return default(T);
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Debug.Log("[Android] CallStatic " + className + "." + methodName + "(" + Join(args) + ")");
            Device.CallStatic(className, methodName);
        }

        public void Dispose()
        {
        }

        private static string Join(object[] args)
        {
            string[] texts = new string[args.Length];
            for (int i = 0; i < args.Length; i++)
            {
                texts[i] = args[i] == null ? "null" : args[i].ToString();
            }
            return string.Join(", ", texts);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
        {
            this.className = className;
            Debug.Log("[Android] class " + className);
        }
    }

    /// <summary>
    /// The device side of the Java libraries the game calls. A library reports back as Unity's UnitySendMessage
    /// does: a message by name, with one string, to the game object of that name, on the main thread's next frame.
    /// </summary>
    static class Device
    {
        public static void CallStatic(string className, string methodName)
        {
            // The rate-us library's prompt; when it closes it reports to the object its library names.
            if (className == "com.zalvinia.rateus.JavaRateus" && methodName == "app_launched")
                UnitySendMessage("DGReviewSDKManager", "OnRateFinished", "");
        }

        static void UnitySendMessage(string objectName, string methodName, string message)
        {
            Debug.Log("[Android] UnitySendMessage(" + objectName + ", " + methodName + ", " + message + ")");
            var target = Engine.FindObjects(typeof(GameObject)).Cast<GameObject>().FirstOrDefault(g => g.name == objectName);
            var owner = target == null ? null : target.GetComponent<MonoBehaviour>();
            if (owner != null)
                owner.StartCoroutine(Deliver(target, methodName, message));
        }

        static IEnumerator Deliver(GameObject target, string methodName, string message)
        {
            yield return null;
            target.SendMessage(methodName, message);
        }
    }
}
