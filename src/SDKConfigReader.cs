/*
 * Loads the SDK settings JSON from a Resources folder and maps it to SDKConfigData, returning null
 * when the asset is absent.
 */
using UnityEngine;
using LitJson;

public class SDKConfigReader
{
	public static SDKConfigData ReadConfigData()
	{
        // Resources.Load takes a path without the file extension, hence ".json" is stripped from
        // the name.
        var resPath = SDKDefine.SDK_CONFIG_FILE_PATH + "/" + SDKDefine.SDK_CONFIG_FILE_NAME.Replace(".json", string.Empty); 
        var textAsset = Resources.Load<TextAsset>(resPath);
        if (textAsset == null)
		{
            Debug.Log("SDK配置文件为空");
            return null;
        }
        return JsonMapper.ToObject<SDKConfigData>(textAsset.text);
	}
}
