// Stand-in of Unity's Gizmos, SystemInfo and JsonUtility for the headless build.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>Editor drawing: nothing is drawn; the colour is kept.</summary>
    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }

    public static class SystemInfo
    {
        /// <summary>A stable id per save folder: a hash of Application.persistentDataPath.</summary>
        public static string deviceUniqueIdentifier
        {
            get
            {
                var path = Path.GetFullPath(Application.persistentDataPath);
                return Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(path))).ToLowerInvariant();
            }
        }
    }

    /// <summary>Reads the public fields of [Serializable] classes, arrays of them included.</summary>
    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new() { IncludeFields = true };

        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
    }
}
