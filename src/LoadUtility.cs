using System.Xml;
using UnityEngine;

/// <summary>
/// 加载工具
/// </summary>
public static class LoadUtility
{
    /// <summary>
    /// 读取StreamingAssets里的XML文件
    /// </summary>
    public static XmlDocument GetXMLInStreaming(string fileName)
    {
        var xml = new XmlDocument();
        xml.Load(Application.streamingAssetsPath + "/" + fileName);
        return xml;
    }
} // class LoadUtility
