/*
 * Holds the game's online parameters as name/value pairs. On Awake it fetches them over HTTP on a
 * background thread and handles the reply through UFThreadLoom.QueueOnMainThread. It falls back to
 * a copy cached in PlayerPrefs when the request fails or the JSON cannot be parsed, and a
 * successful parse overwrites that cache. Lookups scan paramsData and return the caller's default
 * until a set has been loaded.
 */
using System;
using LitJson;
using UnityEngine;

    public class DGParamManager : Singleton<DGParamManager>
	{
        /// <summary>
        /// Stays null until the fetch callback runs, so GetParam calls made before then fall
        /// through to their default value.
        /// </summary>
        private DGParamsData paramsData;

		private void Awake()
		{
            InitialParams(); 
		}

		private void InitialParams()
		{
            HttpUtils.AsyncHttpGet(ParamsDefine.DGPARAMS_URL, null, (cbString) =>
            {
                UFThreadLoom.QueueOnMainThread( () =>
                {
                    // HttpUtils gives string.Empty on any request error, so an empty reply is
                    // treated as a failed fetch and the PlayerPrefs copy is used instead.
                    if (cbString == string.Empty)
                    {
                        paramsData = GetParamsFromLocal();
                    }
                    else
                    {
                        try
                        {
                            paramsData = JsonMapper.ToObject<DGParamsData>(cbString);
                            if (paramsData != null)
                            {
                                // The cache is refreshed only from a reply that parsed, so a bad
                                // response never replaces the last stored set.
                                SaveParamsToLocal(paramsData);
                            }
                        }
                        catch
                        {

                            Debug.Log("转换Json格式失败:" + cbString);
                            paramsData = GetParamsFromLocal();
                        }
                    }
						
						
                    if (paramsData != null && paramsData.dataList != null)
                    {
                        string toShow = "获取在线参数:";
                        foreach (var param in paramsData.dataList)
                        {
                            toShow += " || " + param.name + " : " + param.value; 
                        }
                        Debug.Log(toShow);
                    }
                });
            });
		}

        public string GetParam(string pType, string defaultVal = "")
		{
            if (paramsData != null && paramsData.dataList != null)
            {
                // Linear search by exact, case-sensitive name; with duplicate names the first
                // entry wins.
                foreach(var param in paramsData.dataList)
                {
                    if (param.name == pType)
                    {
                        return param.value;
                    }
                }
            }
            Debug.Log("在线参数列表中无该值=>" + pType + " 使用默认值:" + defaultVal);
            return defaultVal;
		}

        public int GetParam_Int(string pType, int defaultVal = -1)
        {
            if (paramsData != null && paramsData.dataList != null)
            {
                int pVal;
                foreach (var param in paramsData.dataList)
                {
                    if (param.name == pType)
                    {
                        // Example: value "12" returns 12; value "abc" logs and returns the default
                        // (-1 unless given), without looking at later entries of the same name.
                        if (Int32.TryParse(param.value, out pVal))
                        {
                            return pVal;     
                        }
                        else
                        { 
                            Debug.Log("在线参数格式错误=>" + pType + ":" + param.value + " 使用默认值:" + defaultVal);
                            return defaultVal;
                        }
                    }
                }
            }
            Debug.Log("在线参数列表中无该值=>" + pType + " 使用默认值:" + defaultVal);
            return defaultVal;
        }

        public string GetParam(DGParamsType pType, string defaultVal = "")
        {
            // The enum member's name is the lookup key, so it must match the parameter name
            // exactly.
            return GetParam(pType.ToString(), defaultVal);
        }

        public int GetParam_Int(DGParamsType pType, int defaultVal = -1)
        {
            return GetParam_Int(pType.ToString(), defaultVal);
        }

        private DGParamsData GetParamsFromLocal()
        {
            // Reads the JSON that SaveParamsToLocal wrote under the same key.
            var savedString = PlayerPrefs.GetString(ParamsDefine.DGPARAMS_SAVE_STRING, string.Empty);
            return JsonMapper.ToObject<DGParamsData>(savedString);
        }

        private void SaveParamsToLocal(DGParamsData pData)
        {
            var savedString = JsonMapper.ToJson(pData);
            PlayerPrefs.SetString(ParamsDefine.DGPARAMS_SAVE_STRING, savedString);
            PlayerPrefs.Save();
        }
	}
