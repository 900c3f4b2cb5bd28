// Stands in for the Umeng analytics SDK (Umeng.Analytics and Umeng.GA): each call is printed, nothing is sent.
namespace Umeng
{
    public static class Analytics
    {
        public static void onPause() { SdkLog.Call("Umeng", "onPause"); }
        public static void onResume() { SdkLog.Call("Umeng", "onResume"); }
        public static void onKillProcess() { SdkLog.Call("Umeng", "onKillProcess"); }

        public static void StartWithAppKeyAndChannelId(string appKey, string channelId)
        {
            SdkLog.Call("Umeng", "StartWithAppKeyAndChannelId", appKey, channelId);
        }

        public static void PageBegin(string pageName) { SdkLog.Call("Umeng", "PageBegin", pageName); }
        public static void PageEnd(string pageName) { SdkLog.Call("Umeng", "PageEnd", pageName); }
        public static void Event(string eventId) { SdkLog.Call("Umeng", "Event", eventId); }
        public static void Event(string eventId, string label) { SdkLog.Call("Umeng", "Event", eventId, label); }
    }

    public static class GA
    {
        // The game only casts channel and source numbers to these, so they name no values.
        public enum PaySource { }
        public enum BonusSource { }

        public static void Pay(double cash, PaySource source, double coin)
        {
            // PaySource names no values here, so SdkLog prints the source as its number, such as
            // 2, where the real enum prints a name.
            SdkLog.Call("Umeng", "Pay", cash, source, coin);
        }

        public static void Pay(double cash, PaySource source, string item, int amount, double price)
        {
            SdkLog.Call("Umeng", "Pay", cash, source, item, amount, price);
        }

        public static void Buy(string item, int amount, double price) { SdkLog.Call("Umeng", "Buy", item, amount, price); }
        public static void Use(string item, int amount, double price) { SdkLog.Call("Umeng", "Use", item, amount, price); }
        public static void SetUserLevel(int level) { SdkLog.Call("Umeng", "SetUserLevel", level); }
        public static void StartLevel(string level) { SdkLog.Call("Umeng", "StartLevel", level); }
        public static void FinishLevel(string level) { SdkLog.Call("Umeng", "FinishLevel", level); }
        public static void FailLevel(string level) { SdkLog.Call("Umeng", "FailLevel", level); }
        public static void Bonus(double coin, BonusSource source) { SdkLog.Call("Umeng", "Bonus", coin, source); }
    }
}
