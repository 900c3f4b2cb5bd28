// Shared by the SDK stand-ins: prints one call as a line "[<sdk>] Method(arg, arg)", e.g. "[Umeng] FinishLevel(普通模式)".
using UnityEngine;

internal static class SdkLog
{
    internal static void Call(string sdk, string method, params object[] args)
    {
        string[] texts = new string[args.Length];
        for (int i = 0; i < args.Length; i++)
        {
            texts[i] = args[i] == null ? "null" : args[i].ToString();
        }
        Debug.Log("[" + sdk + "] " + method + "(" + string.Join(", ", texts) + ")");
    }
}
