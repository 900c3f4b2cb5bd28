// Stands in for Unity's Android Java bridge (AndroidJavaObject, AndroidJavaClass): each call is printed, no Java runs.
namespace UnityEngine
{
    public class AndroidJavaObject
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
}
