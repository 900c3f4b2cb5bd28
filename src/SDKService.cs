/*
 * Talks to an account server over HTTP: it registers the device once, logs in as a guest or
 * through a platform account, reads the server time, and uploads and reads score rankings. The
 * calls must run in order: startRegister first, which returns the device id cached in PlayerPrefs
 * or calls registerMobile to get one. Then loginWithGuest or loginWithPlatform sends that id and
 * stores the returned account, and the rank methods refuse to run until an account is stored. Each
 * reply is queued onto the main thread through UFThreadLoom and then parsed with LitJson; a code
 * of "0" means success, and msg carries the error text.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;



/// <summary>
/// Reached through Singleton&lt;SDKService&gt;.Instance, so one persistent object holds the account
/// state that the login methods set and the rank methods read.
/// </summary>
public class SDKService : Singleton<SDKService>
{

    //账户参数
    public string _dgAccount;
    /// <summary>
    /// Set only by loginWithPlatform; a guest login leaves it as it was.
    /// </summary>
    public string _dgHeadUrl;
    public string _dgNikename;

    /// <summary>
    /// Filled by startRegister or registerMobile and sent by both login methods; it is null until
    /// then.
    /// </summary>
    private string _dgUdid;

    private string _uniqueIdentifier1;
    private string _uniqueIdentifier2;
    private string _uniqueIdentifier3;
    private string _deviceName;


    [System.Runtime.InteropServices.DllImport("__Internal")]
    private static extern string getUniqueIdentifier1();
    [System.Runtime.InteropServices.DllImport("__Internal")]
    private static extern string getUniqueIdentifier2();
    [System.Runtime.InteropServices.DllImport("__Internal")]
    private static extern string getUniqueIdentifier3();
    [System.Runtime.InteropServices.DllImport("__Internal")]
    private static extern string getDeviceName();

    /// <summary>
    /// Every identifier is taken from SystemInfo.deviceUniqueIdentifier. Registration therefore
    /// sends this one value under all six id keys, and a guest login sends the fixed name as its
    /// nickname.
    /// </summary>
    private void Awake()
    {
        _uniqueIdentifier1 = SystemInfo.deviceUniqueIdentifier;
        _uniqueIdentifier2 = _uniqueIdentifier1;
        _uniqueIdentifier3 = _uniqueIdentifier1;
        _deviceName = "DEBUG";
    }

    /// <summary>
    /// 获取服务器时间
    /// </summary>
    /// <param name="back"></param>
    public void getServerTime(Action<bool, string> back)
    {
        // Sends a GET with no parameters. On success, back receives the content field as text;
        // otherwise it receives the server's msg or a fixed error string.
        HttpUtils.AsyncHttpGet(ParamsDefine.DGSERVERTIME_URL, null, (string cbString) =>
        {
            // Parsing and the callback are moved to the main thread, so back and any Unity calls
            // it makes run where the Unity API is allowed.
            UFThreadLoom.QueueOnMainThread(() =>
            {
                Debug.Log("获取服务器时间：" + cbString);
                JsonData jsonData = JsonMapper.ToObject(cbString);
                // Only a null parse result takes the else branch. Code is compared as text, so a
                // numeric 0 and a string "0" both count as success.
                if (jsonData != null)
                {
                    JsonData code = jsonData["code"];
                    if (code.ToString() == "0")
                    {
                        JsonData content = jsonData["content"];
                        back(true, content.ToString());
                    }
                    else
                    {
                        back(false, jsonData["msg"].ToString());
                    }
                }
                else
                {
                    back(false, "获取服务器:json字符为空");
                }
            });

        });
    }

    /// <summary>
    /// 启动多谷sdk
    /// </summary>
    /// <param name="back"></param>
    public void startRegister(Action<bool, string> back)
    {
        // A stored id makes back run at once, on the calling thread, with no request sent; only a
        // missing or empty key starts a registration.
        string dgUdid = PlayerPrefs.GetString("_ZALVINIA_UDID_", string.Empty);
        if (string.IsNullOrEmpty(dgUdid))
        {
            registerMobile(back);
        }
        else
        {
            _dgUdid = dgUdid;
            back(true, _dgUdid);
        }

    }

    /// <summary>
    /// 注册手机
    /// </summary>
    /// <param name="back">返回值</param>
    private void registerMobile(Action<bool, string> back)
    {
        // Each of the three identifiers fills two keys. Dictionary.Add would throw if a key were
        // repeated.
        Dictionary<string, string> sets = new Dictionary<string, string>();
        sets.Add("idfa", _uniqueIdentifier1);
        sets.Add("idfv", _uniqueIdentifier2);
        sets.Add("teamID", _uniqueIdentifier3);
        sets.Add("imei", _uniqueIdentifier1);
        sets.Add("androidId", _uniqueIdentifier2);
        sets.Add("address", _uniqueIdentifier3);

        sets.Add("mobileType", "android");
        sets.Add("gameCode", "YOUR_GAME_CODE");
        string url = ParamsDefine.DGSERVER_URL_REGISTER;
        Debug.Log("多谷sdk:注册手机=>" + url);
        HttpUtils.AsyncHttoPost(url, sets, (string cbString) =>
        {
            UFThreadLoom.QueueOnMainThread(() =>
            {
                Debug.Log("多谷sdk:注册手机<=" + cbString);
                JsonData jsonData = JsonMapper.ToObject(cbString);
                if (jsonData != null)
                {
                    JsonData code = jsonData["code"];
                    if (code.ToString() == "0")
                    {
                        JsonData content = jsonData["content"];
                        JsonData dgUdid = content["dgUdid"];
                        // Kept in memory for the login calls and saved to PlayerPrefs, so the next
                        // startRegister returns it without registering again.
                        _dgUdid = dgUdid.ToString();

                        PlayerPrefs.SetString("_ZALVINIA_UDID_", _dgUdid);

                        back(true, _dgUdid);
                    }
                    else
                    {
                        Debug.Log("多谷sdk:注册手机－ " + jsonData["msg"].ToString());
                        back(false, jsonData["msg"].ToString());
                    }

                }
                else
                {
                    Debug.LogError("多谷sdk:注册手机转换Json格式失败:" + cbString);
                    back(false, "多谷sdk:注册手机json字符解析异常");

                }
            });

        });
    }

    /// <summary>
    /// 登录sdk游客模式
    /// </summary>
    /// <param name="back"></param>
    public void loginWithGuest(Action<bool, string> back)
    {
        Dictionary<string, string> sets = new Dictionary<string, string>();
        // Carries the id from startRegister; if registration has not finished, the value here is
        // still null.
        sets.Add("dgUdid", _dgUdid);
        sets.Add("platformType", "guest");
        sets.Add("nikename", _deviceName);
        sets.Add("mobileType", "android");
        sets.Add("gameCode", "YOUR_GAME_CODE");
        string url = ParamsDefine.DGSERVER_URL_LOGIN;
        Debug.Log("多谷sdk:游客登录=>" + url);
        HttpUtils.AsyncHttoPost(url, sets, (string cbString) =>
        {
            UFThreadLoom.QueueOnMainThread(() =>
            {
                Debug.Log("多谷sdk:游客登录<=" + cbString);
                JsonData jsonData = JsonMapper.ToObject(cbString);
                if (jsonData != null)
                {
                    JsonData code = jsonData["code"];
                    if (code.ToString() == "0")
                    {
                        JsonData content = jsonData["content"];
                        JsonData dgAccount = content["dgAccount"];

                        // Stays unset when the login fails, which keeps the rank methods blocked.
                        _dgAccount = dgAccount.ToString();

                        JsonData nikename = content["nikename"];

                        _dgNikename = nikename.ToString();

                        // Success carries no data; callers read _dgAccount and _dgNikename
                        // afterwards.
                        back(true, string.Empty);
                    }
                    else
                    {
                        Debug.Log("多谷sdk:游客登录－ " + jsonData["msg"].ToString());
                        back(false, jsonData["msg"].ToString());
                    }

                }
                else
                {
                    Debug.LogError("多谷sdk:游客登录转换Json格式失败:" + cbString);
                    back(false, "多谷sdk:游客登录json字符解析异常");

                }
            });

        });
    }

    /// <summary>
    /// 登录sdk平台模式
    /// </summary>
    /// <param name="platform"></param>
    /// <param name="userId"></param>
    /// <param name="name"></param>
    /// <param name="head"></param>
    /// <param name="back"></param>
    public void loginWithPlatform(string platform, string userId, string name, string head, Action<bool, string> back)
    {
        // Same request as the guest login, plus platformAccount and head, with the given platform
        // as platformType; a successful reply also sets _dgHeadUrl.
        Dictionary<string, string> sets = new Dictionary<string, string>();
        sets.Add("dgUdid", _dgUdid);
        sets.Add("platformType", platform);
        sets.Add("platformAccount", userId);
        sets.Add("nikename", name);
        sets.Add("head", head);
        sets.Add("mobileType", "android");
        sets.Add("gameCode", "YOUR_GAME_CODE");
        string url = ParamsDefine.DGSERVER_URL_LOGIN;
        Debug.Log("多谷sdk:平台登录=>" + url);
        HttpUtils.AsyncHttoPost(url, sets, (string cbString) =>
        {
            UFThreadLoom.QueueOnMainThread(() =>
            {
                Debug.Log("多谷sdk:平台登录<=" + cbString);
                JsonData jsonData = JsonMapper.ToObject(cbString);
                if (jsonData != null)
                {
                    JsonData code = jsonData["code"];
                    if (code.ToString() == "0")
                    {
                        JsonData content = jsonData["content"];
                        JsonData dgAccount = content["dgAccount"];

                        _dgAccount = dgAccount.ToString();

                        JsonData nikename = content["nikename"];

                        _dgNikename = nikename.ToString();

                        JsonData dgHead = content["head"];

                        _dgHeadUrl = dgHead.ToString();
                        back(true, string.Empty);
                    }
                    else
                    {
                        Debug.Log("多谷sdk:平台登录－ " + jsonData["msg"].ToString());
                        back(false, jsonData["msg"].ToString());
                    }

                }
                else
                {
                    Debug.LogError("多谷sdk:平台登录转换Json格式失败:" + cbString);
                    back(false, "多谷sdk:平台登录json字符解析异常");

                }
            });

        });
    }

    /// <summary>
    /// 上传排行
    /// </summary>
    /// <param name="name"></param>
    /// <param name="headID"></param>
    /// <param name="score"></param>
    public void uploadRankInfo(string name, int headID, float score)
    {
        // With no stored account, it returns without sending anything and without a callback, so
        // the call is only logged.
        if (string.IsNullOrEmpty(_dgAccount))
        {
            Debug.LogError("登录不成功，account不存在");
            return;
        }
        Dictionary<string, string> sets = new Dictionary<string, string>();
        // The stored account, not the device id, goes under the dgUdid key in every rank request.
        sets.Add("dgUdid", _dgAccount);
        // Concatenation turns the number into text: headID 3 becomes "3".
        sets.Add("userHead", string.Empty + headID);
        sets.Add("userName", name);
        // Invariant culture fixes the decimal point, so 12.5 is sent as "12.5" even on a locale
        // that writes 12,5.
        sets.Add("userScore", score.ToString(System.Globalization.CultureInfo.InvariantCulture));
        sets.Add("mobileType", "android");
        sets.Add("gameCode", "YOUR_GAME_CODE");
        string url = ParamsDefine.DGSERVER_URL_UPLOADRANK;
        Debug.Log("多谷sdk:上传排行信息=>" + url);
        // No callback is taken, so the outcome of the upload is only logged.
        HttpUtils.AsyncHttoPost(url, sets, (string cbString) =>
        {
            UFThreadLoom.QueueOnMainThread(() =>
            {
                Debug.Log("多谷sdk:上传排行信息<=" + cbString);
                JsonData jsonData = JsonMapper.ToObject(cbString);
                if (jsonData != null)
                {
                    JsonData code = jsonData["code"];
                    if (code.ToString() == "0")
                    {
                        Debug.Log("多谷sdk:上传排行信息成功");
                    }
                    else
                    {
                        Debug.Log("多谷sdk:上传排行信息－ " + jsonData["msg"].ToString());
                    }

                }
                else
                {
                    Debug.LogError("多谷sdk:上传排行信息转换Json格式失败:" + cbString);
                }
            });

        });
    }

    /// <summary>
    /// 获取总排行
    /// </summary>
    /// <param name="back"></param>
    public void TotalRank(Action<bool, string> back)
    {
        // Fails through back at once, on the calling thread, when there is no account, so callers
        // get an answer either way.
        if (string.IsNullOrEmpty(_dgAccount))
        {
            Debug.LogError("登录不成功，account不存在");
            back(false, "登录不成功，account不存在");
            return;
        }
        Dictionary<string, string> sets = new Dictionary<string, string>();
        sets.Add("dgUdid", _dgAccount);
        sets.Add("mobileType", "android");
        sets.Add("gameCode", "YOUR_GAME_CODE");
        string url = ParamsDefine.DGSERVER_URL_TOTALRANK;
        Debug.Log("多谷sdk:获取总排行=>" + url + "?" + sets.ToString());
        HttpUtils.AsyncHttpGet(url, sets, (string cbString) =>
        {
            UFThreadLoom.QueueOnMainThread(() =>
            {
                Debug.Log("多谷sdk:获取总排行<=" + cbString);
                JsonData jsonData = JsonMapper.ToObject(cbString);
                if (jsonData != null)
                {
                    JsonData code = jsonData["code"];
                    if (code.ToString() == "0")
                    {
                        // Passes the whole raw reply, not just content, so the caller parses the
                        // ranking itself.
                        back(true, cbString);
                    }
                    else
                    {
                        Debug.Log("多谷sdk:获取总排行－ " + jsonData["msg"].ToString());
                        back(false, jsonData["msg"].ToString());
                    }

                }
                else
                {
                    Debug.LogError("多谷sdk:获取总排行转换Json格式失败:" + cbString);
                    back(false, "多谷sdk:获取总排行json字符解析异常");

                }
            });

        });
    }

    /// <summary>
    /// 获取当日排行
    /// </summary>
    /// <param name="back"></param>
    public void TodayRank(Action<bool, string> back)
    {
        // Works like TotalRank but uses the daily ranking URL; success also hands back the raw
        // reply.
        if (string.IsNullOrEmpty(_dgAccount))
        {
            Debug.LogError("登录不成功，account不存在");
            back(false, "登录不成功，account不存在");
            return;
        }
        Dictionary<string, string> sets = new Dictionary<string, string>();
        sets.Add("dgUdid", _dgAccount);
        sets.Add("mobileType", "android");
        sets.Add("gameCode", "YOUR_GAME_CODE");
        string url = ParamsDefine.DGSERVER_URL_TODAYRANK;
        Debug.Log("多谷sdk:获取当日排行=>" + url + "?" + sets.ToString());
        HttpUtils.AsyncHttpGet(url, sets, (string cbString) =>
        {
            UFThreadLoom.QueueOnMainThread(() =>
            {
                Debug.Log("多谷sdk:获取当日排行<=" + cbString);
                JsonData jsonData = JsonMapper.ToObject(cbString);
                if (jsonData != null)
                {
                    JsonData code = jsonData["code"];
                    if (code.ToString() == "0")
                    {
                        back(true, cbString);
                    }
                    else
                    {
                        Debug.Log("多谷sdk:获取当日排行－ " + jsonData["msg"].ToString());
                        back(false, jsonData["msg"].ToString());
                    }

                }
                else
                {
                    Debug.LogError("多谷sdk:获取当日排行转换Json格式失败:" + cbString);
                    back(false, "多谷sdk:获取当日排行json字符解析异常");

                }
            });

        });
    }
}
