/*
 * Fixed endpoints for the parameter fetch, server time, registration and ranking calls, exposed as
 * get-only static properties returning literal strings, plus the PlayerPrefs key under which
 * DGParamManager caches fetched parameters.
 */
using UnityEngine;


public class ParamsDefine
{

    public static string DGPARAMS_URL
    {
        get
        {
            return "http://params.example:7070/gameserver/app/v1/gameParam/YOUR_GAME_KEY";
        }
    }

    public static string DGSERVERTIME_URL
    {
        get
        {
            return "http://gameserver.example:8080/app/v1/game/gettime";
        }
    }

    public static string DGSERVER_URL_REGISTER
    {
        get
        {
            return "http://gameserver.example:8080/app/v1/mobile/register";
        }
    }

    public static string DGSERVER_URL_LOGIN
    {
        get
        {
            return "http://gameserver.example:8080/app/v1/member/register";
        }
    }

    public static string DGSERVER_URL_UPLOADRANK
    {
        get
        {
            return "http://gameserver.example:8080/app/v1/rank/upload";
        }
    }

    public static string DGSERVER_URL_TOTALRANK
    {
        get
        {
            return "http://gameserver.example:8080/app/v1/rank/total";
        }
    }

    public static string DGSERVER_URL_TODAYRANK
    {
        get
        {
            return "http://gameserver.example:8080/app/v1/rank/today";
        }
    }

    /// <summary>
    /// Changing this value makes GetParamsFromLocal read a different key, so parameters saved
    /// earlier on a device are no longer found.
    /// </summary>
    public const string DGPARAMS_SAVE_STRING = "DGParams";
}
