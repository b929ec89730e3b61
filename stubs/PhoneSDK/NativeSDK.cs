// Stand-in for the phone SDK: the device's native plugin (Android/iOS) behind the game's WJUtils.
// Plain: no ad is ever loaded, so ads show nothing and a reward video never finishes; in-app purchase
// and restore answer unpaid; the network answers not available; rating, mail, web pages, share, the
// photo album, more games, Game Center and analytics are only logged.
// Only a test's own call sets another answer (NetworkAnswer, PurchaseAnswer); nothing else touches them.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PhoneSDK
{
    public static class NativeSDK
    {
        // the answers of the device; left as they are by everything but tests
        public static bool NetworkAnswer;
        public static bool PurchaseAnswer;

        // what the store has recorded as bought on this device
        private static readonly HashSet<string> sOwned = new HashSet<string>();

        private static void Log(string message) { Debug.Log("[PhoneSDK] " + message); }

        // ---- network
        public static bool IsNetworkAvailable() { return NetworkAnswer; }

        // ---- ads: nothing is loaded, so nothing shows
        public static void ShowBanner(bool top) { Log("banner " + (top ? "top" : "bottom") + ": no ad loaded"); }
        public static void HideBanner() { Log("banner hidden"); }
        public static bool IsBannerLoaded() { return false; }
        public static void ShowInterstitial(string location) { Log("interstitial " + location + ": no ad loaded"); }
        public static void CacheInterstitial(string location) { Log("cache interstitial " + location + ": no ad server"); }
        public static bool IsRewardVideoLoaded() { return false; }

        // the video never plays to its end: onFinished is never called
        public static void PlayRewardVideo(string key, Action<bool> onFinished) { Log("reward video " + key + ": no ad loaded"); }

        // ---- in-app purchase
        public static void Purchase(string iapId, Action<bool> onAnswer)
        {
            bool paid = PurchaseAnswer;
            if (paid)
            {
                sOwned.Add(iapId);
            }
            Log("purchase " + iapId + (paid ? ": paid" : ": not paid"));
            onAnswer(paid);
        }

        public static void Restore(Action<List<string>> onAnswer)
        {
            Log("restore: " + sOwned.Count + " bought");
            onAnswer(new List<string>(sOwned));
        }

        public static bool IsOwned(string iapId) { return sOwned.Contains(iapId); }

        // the store's price of a product, null while the store can't be reached
        public static string GetPrice(string iapId)
        {
            Log("price of " + iapId + ": store not reached");
            return null;
        }

        // for tests that paid: the store forgets what was bought
        public static void ForgetPurchases() { sOwned.Clear(); }

        // ---- pages, mail, share, album, rating
        public static void OpenURL(string url) { Log("open web page " + url); }
        public static void SendEMail(string mail) { Log("send mail " + mail); }
        public static void SharePhoto(string path, string text, string appId) { Log("share " + path + " " + text + " " + appId); }
        public static void SaveToAlbum(string path, string album) { Log("save " + path + " to album " + album); }
        public static void PromptForRating(string title, string message, string url, bool force) { Log("rating " + title + " " + message + " " + url); }

        // ---- more games, Game Center, analytics, exit
        public static bool IsMoreGameAvailable() { return NetworkAnswer; }
        public static void ShowMoreGameButton(int x, int y, int w, int h, string appId, string url, char style, bool animated) { Log("more games button " + appId + " " + url); }
        public static void HideMoreGameButton() { Log("more games button hidden"); }
        public static void ShowMoreGameDialog(string appId, string url) { Log("more games " + appId + " " + url); }
        public static void ShowLeaderBoard() { Log("Game Center leader board"); }
        public static void LogEvent(string name) { Log("event " + name); }
        public static void Exit(string message) { Log("exit " + message); }
    }
}
