/*
 * Builds SDK adapter objects by name through reflection over the Assembly-CSharp assembly.
 * CreateUnityInstance adds the named class as a component on a new GameObject, while
 * CreateInstance constructs a plain object. Both return default(T) when no type of that name
 * exists.
 */
using UnityEngine;
using System.Reflection;

public class SDKFactory {
    public static string GetSDKClassName(string sdkType) {
        // For example "Foo" becomes "FooSDKManager".
        return sdkType + SDKDefine.SDK_SCRIPT_SUFFIX;
    }
    /// <summary>
    /// 创建挂载到Unity游戏物体的平台适配器的实例
    /// </summary>
    /// <param name="className">类名</param>
    /// <param name="dontDestroy">是否DontDestroyOnLoad</param>
    /// <typeparam name="T"></typeparam>
    /// <returns></returns>
    public static T CreateUnityInstance<T>(string className, bool dontDestroy) {
        Assembly asm = Assembly.Load("Assembly-CSharp");
        // GetType needs the full name, including any namespace; a name it cannot find yields null.
        System.Type type = asm.GetType(className);
        if (type == null) {
            return default(T);
        }
        GameObject newObj = new GameObject(className);
        newObj.AddComponent(type);
        if (dontDestroy) {
            //添加持久性
            GameObject.DontDestroyOnLoad(newObj);
        }
        Debug.Log("创建Unity实例：" + className);
        // Reached when the added component is not a T; the GameObject stays in the scene and null
        // is returned.
        if (newObj.GetComponent<T>() == null) {
            Debug.LogError("创建Unity实例失败，请检查脚本名:" + className); 
        }
        return newObj.GetComponent<T>();
    }

    /// <summary>
    /// 创建平台适配器的实例
    /// </summary>
    /// <param name="className">类名</param>
    /// <typeparam name="T"></typeparam>
    /// <returns></returns>
    public static T CreateInstance<T>(string className) {
        Assembly asm = Assembly.Load("Assembly-CSharp");
        System.Type type = asm.GetType(className);
        if (type == null) {
            return default(T);
        }
        // Needs a public parameterless constructor, and the cast below throws InvalidCastException
        // when the type is not a T.
        object obj = System.Activator.CreateInstance(type);
        if (obj == null) {
            return default(T);
        }
        return (T)obj;
    }
}
