using UnityEngine;

/// <summary>
/// 排名信息
/// </summary>
[System.Serializable]
public class RankingData {
    /// <summary>
    /// 大哥账号
    /// </summary>
    public string dgUdid;

    /// <summary>
    /// 排名
    /// </summary>
    public int rank;

    /// <summary>
    /// 头像
    /// </summary>
    public int userHead;

    /// <summary>
    /// 名字
    /// </summary>
    public string userName;

    /// <summary>
    /// 分数
    /// </summary>
    public float userScore;
}

/// <summary>
/// 排名信息
/// </summary>
[System.Serializable]
public class RankingDataGrounp {
    /// <summary>
    /// 信息代码
    /// </summary>
    public string code;
    
    /// <summary>
    /// 排行信息
    /// </summary>
    public RankingData[] content;
    
    /// <summary>
    /// 信息消息
    /// </summary>
    public string msg;

    /// <summary>
    /// 从Json文本中读取数据
    /// </summary>
    /// <param name="json"></param>
    public static RankingDataGrounp Read(string json) {
        return JsonUtility.FromJson<RankingDataGrounp>(json);
    }
}
