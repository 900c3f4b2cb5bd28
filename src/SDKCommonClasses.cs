/// <summary>
/// Compile-time constants for the third-party services the game uses (feedback, leaderboard, store
/// pages, several ad networks, analytics and sharing), grouped by the comments above each block,
/// plus ItemUnit, a plain record for a purchasable item that Clone copies. Being const, each value
/// is copied into the code that reads it at build time, so changing one needs those callers
/// rebuilt.
/// </summary>
public class SDKData
{
	//阿里云反馈服务
	public const string ALI_FB_KEY = "YOUR_ALI_FEEDBACK_KEY";
    public const string ALI_FB_SECRET = "YOUR_ALI_FEEDBACK_SECRET";

	//谷歌服务排行榜ID
    public const string LEADERBOARD_ID = "com.zalvinia.zombier.stars";

     //应用PackageName
    public const string APP_PACKAGE_NAME = "com.zalvinia.taishan"; 

    //Android应用页链接
    public const string APP_URL_ANDROID = "https://play.google.com/store/apps/details?id=";

	//Ios应用页链接
    public const string APP_URL_IOS = "https://itunes.apple.com/us/app/idYOUR_IOS_APP_ID?l=zh&ls=1&mt=8";

    //DGSHARE
    public const string APP_ID = "YOUR_SHARE_APP_ID";
   
    //GhgServer
    public const string ZALVINIA_KEY = "YOUR_GAME_KEY";
  
    //Ios
    public const string TEAM_ID = "YOUR_TEAM_ID";

    //UnityAds
    public const string UNITY_VIDEO_ZONEID = "rewardedVideo";
    /// <summary>
    /// Platform-specific pair; code reading these has to pick the one for the running platform.
    /// </summary>
    public const string UNITY_IOS_KEY = "YOUR_UNITY_IOS_GAME_ID";
    public const string UNITY_ANDROID_KEY = "YOUR_UNITY_ANDROID_GAME_ID";
	public const string UNITY_INTER_ZONEID = "video"; 

    //Vungle
    public const string VUNGLE_INTER_KEY = "YOUR_VUNGLE_INTER_PLACEMENT_ID";
    public const string VUNGLE_VIDEO_KEY = "YOUR_VUNGLE_VIDEO_PLACEMENT_ID";

    /// <summary>
    /// Another per-platform pair, separate from the two placement keys above it.
    /// </summary>
    public const string VUNGLE_KEY_IOS = "YOUR_VUNGLE_IOS_APP_ID";
    public const string VUNGLE_KEY_ANDROID = "YOUR_VUNGLE_ANDROID_APP_ID";

    //Admob
    public const string ADMOB_BANNER_KEY = "YOUR_ADMOB_BANNER_UNIT_ID";
    public const string ADMOB_INTER_KEY = "YOUR_ADMOB_INTER_UNIT_ID";

    //UpAds
    public const string UPADS_INTER_KEY = "ChaPing";
    public const string UPADS_REWARD_KEY = "JiLi";
	public const string UPADS_BANNER_KEY = "HengFu";

    //Appodeal
    public const string APPODEAL_KEY = "YOUR_APPODEAL_APP_KEY";    

    //Umeng
    public const string UMENG_KEY_IOS = "YOUR_UMENG_IOS_APP_KEY";
    /// <summary>
    /// Per-platform pair again; the caller selects iOS or Android.
    /// </summary>
    public const string UMENG_KEY_ANDROID = "YOUR_UMENG_ANDROID_APP_KEY";

    //Share
    public const string SHARE_KEY = "YOUR_SHARE_KEY";
    public const string SHARE_SECRET = "YOUR_SHARE_SECRET";
	
    //微信分享
    public const string SHARE_WECHAT_KEY = "YOUR_WECHAT_APP_ID";
    public const string SHARE_WECHAT_SECRET = "YOUR_WECHAT_APP_SECRET";

    //F b分享
    public const string SHARE_FACEBOOK_KEY = "YOUR_FACEBOOK_APP_ID";
    public const string SHARE_FACEBOOK_SECRET = "YOUR_FACEBOOK_APP_SECRET";

    /// <summary>
    /// A bare file name with no directory; where the image lives is decided by the code that uses
    /// it.
    /// </summary>
    public const string SHARE_IMAGE_NAME = "ShareImage.png";

	public const string FACEBOOK_BANNER_KEY = "YOUR_FACEBOOK_BANNER_PLACEMENT_ID";
    public const string FACEBOOK_INTER_KEY = "YOUR_FACEBOOK_INTER_PLACEMENT_ID";
    public const string FACEBOOK_VIDEO_KEY = "YOUR_FACEBOOK_VIDEO_PLACEMENT_ID";

    //Facebook
	public const string FACEBOOK_ANALYSTIC_KEY = "YOUR_FACEBOOK_ANALYTICS_APP_ID";

	//Adjust
    public const string ADJUST_TOKEN = "";

}

/// <summary>
/// Note that the full constructor takes itemID before displayName, the reverse of the field order,
/// so positional calls must follow the constructor.
/// </summary>
public class ItemUnit
{
    public string displayName;
    public string itemID;
    public string description;
    public int currencyNumber;
    public double price;
    public ItemUnit()
    {

    }
    public ItemUnit(string itemID, string displayName,int currencyNumber, double price, string description)
    {
        this.itemID = itemID;
        this.displayName = displayName;
        this.currencyNumber = currencyNumber;
        this.price = price;
        this.description = description;
    }

    /// <summary>
    /// Builds a new ItemUnit from the same five values; all fields are strings or numbers, so the
    /// copy shares no mutable state with the original.
    /// </summary>
    public ItemUnit Clone()
    {
        ItemUnit newItem = new ItemUnit(this.itemID, this.displayName, this.currencyNumber,this.price, this.description);
        return newItem;
    }
}
