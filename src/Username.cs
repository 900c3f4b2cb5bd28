/// <summary>
/// 随机玩家名字（AI对手和随机取名用），都是编造的昵称
/// </summary>
public static class Username
{
    /// <summary>
    /// Ten names, the only list written in Chinese characters.
    /// </summary>
    public static string[] chineseName =
    {
        "摇摆小王子", "飞天猫", "森林旅人", "藤蔓达人", "荡秋千的熊",
        "小树懒", "云上漫步", "爱吃辣椒", "跳跳糖", "树梢上的风",
    };

    /// <summary>
    /// Ten names, while the lists below hold eight each, so an index valid for one list may be out
    /// of range for another.
    /// </summary>
    public static string[] englishName =
    {
        "SwingKid", "JungleFox", "VineRider", "SkyHopper", "LeafyLuke",
        "MossyMia", "TreeTopTom", "RopeRanger", "BreezyBen", "ZipLineZoe",
    };

    public static string[] japaneseName =
    {
        "Haruto_K", "Sora", "Kaito", "Mizuki", "Riku88", "Hinata", "Ren_T", "Yuna_S",
    };

    public static string[] russianName =
    {
        "Misha_Veter", "Katya", "Dimka", "Sasha_Les", "Nastya", "Vanya", "Olya_K", "Petya",
    };

    public static string[] koreanName =
    {
        "Minjun", "Seoyeon", "Jiho", "Haneul", "Doyun", "Yuna_L", "Sungmin", "Jiwoo",
    };

    /// <summary>
    /// Some French names carry accents, so these strings are not plain ASCII.
    /// </summary>
    public static string[] frenchName =
    {
        "Lucas_L", "Chloé", "Hugo", "Manon", "Théo", "Camille", "Louis_S", "Léa",
    };
} // class Username
