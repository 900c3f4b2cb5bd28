/*
 * Central constants for the SDK framework: the script-name suffix used to find adapter classes,
 * where the config JSON lives, and the editor folders for shell scripts, Python scripts and saved
 * editor data.
 */
using UnityEngine;

public class SDKDefine {

    public const string VERSION = "v1.1.7";
    /// <summary>
    /// Appended to an SDK type name by SDKFactory.GetSDKClassName to form the adapter class name.
    /// </summary>
    public const string SDK_SCRIPT_SUFFIX = "SDKManager";
    public const string SDK_CONFIG_FILE_PATH = "Configs";
    public const string SDK_CONFIG_FILE_NAME = "SDKConfig.json";

    public const string SDK_FILE_SVN_PATH = "svn://repo.example/DGUnitySdkAdapter/trunk";
    public const string SDK_LOG_FILE_PATH = "_Common/SDK_UPDATE_LOG.txt";
    public const string SDK_SDKS_SVN_PATH = "/Users/Shared/Sdks";
    /// <summary>
    /// A property rather than a const, because Application.dataPath is only known at run time; the
    /// path points into the package's Resources folder.
    /// </summary>
    public static string SDK_CONFIG_FILE_PATH_INEDITOR {
        get {
            return Application.dataPath + "/DGSDKPackage/Resources/Configs";
        }
    }
    

    public static string SHELL_SCRIPTS_PATH {
        get {
            return Application.dataPath + "/DGSDKPackage/Scripts/SDKFramework/Editor/Shell";
        }
    }

    public static string PYTHON_SCRIPTS_PATH {
        get {
            return Application.dataPath + "/DGSDKPackage/Scripts/SDKFramework/Editor/Python";
        }
    }

    public static string EDITOR_SAVE_DATA {
        get
        {
            return Application.dataPath + "/DGSDKPackage/Scripts/SDKFramework/Editor/SaveData/SaveData.json";
        }
    }
}
