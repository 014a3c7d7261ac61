// Stand-ins for the SDKs the game calls, each logging what it is told:
// VoodooSauce (ads, GDPR, A/B cohorts, purchases), GameAnalytics (analytics),
// NiceVibrations (haptics), SleekRender (post-processing) and SuperTextMesh (3D text).
using System;
using UnityEngine;

public interface IPurchaseDelegate {
    void OnInitializeSuccess();
    void OnInitializeFailure(UnityEngine.Purchasing.InitializationFailureReason reason);
    void OnPurchaseComplete(string productId);
    void OnPurchaseFailure(string productId, UnityEngine.Purchasing.PurchaseFailureReason reason);
}

public static class VoodooSauce {
    // what the stand-in answers: no cohort unless a test, or the setting VOODOO_COHORT, sets one; a rewarded video is there
    public static string playerCohort = Environment.GetEnvironmentVariable("VOODOO_COHORT");
    public static bool rewardedVideoAvailable = true;
    public static int interstitialsShown;
    public static IPurchaseDelegate purchaseDelegate { get; private set; }

    static void Say(string what) { Debug.Log("VOODOO SAUCE >> " + what); }

    public static string GetPlayerCohort() { return playerCohort; }
    public static void ShowCohortDebugMenu() { Say("cohort debug menu shown"); }
    public static void ShowCrossPromo() { Say("cross promo shown"); }
    public static void HideCrossPromo() { Say("cross promo hidden"); }
    public static void ShowGDPRBanner() { Say("GDPR banner shown"); }
    public static void ShowGDPRSettings() { Say("GDPR settings shown"); }
    public static void RequestGdprApplicability(Action<bool> callback) { Say("GDPR applies"); callback(true); }
    public static void OnGameStarted() { Say("game started"); }
    public static void OnGameFinished(bool levelComplete, float score) { Say("game finished, complete = " + levelComplete + ", score = " + score); }
    public static bool IsRewardedVideoAvailable() { return rewardedVideoAvailable; }

    public static void ShowRewardedVideo(Action<bool> onComplete) {
        Say("rewarded video shown and watched");
        onComplete(true);
    }

    public static void ShowInterstitial(Action onClosed, bool ignoreConditions) {
        interstitialsShown++;
        Say("interstitial shown");
        onClosed();
    }

    public static void RegisterPurchaseDelegate(IPurchaseDelegate purchaseDelegate) {
        VoodooSauce.purchaseDelegate = purchaseDelegate;
        Say("purchase delegate registered: " + purchaseDelegate.GetType().Name);
    }

    // nothing was bought here, so nothing is restored
    public static void RestorePurchases() { Say("restore purchases: nothing to restore"); }
}

namespace GameAnalyticsSDK {
    public enum GAProgressionStatus { Undefined, Start, Complete, Fail }

    public static class GameAnalytics {
        /// <summary>
        /// Only logs here; the GameAnalytics SDK records and sends the progression event.
        /// </summary>
        public static void NewProgressionEvent(GAProgressionStatus progressionStatus, string progression01) {
            Debug.Log("GAME ANALYTICS >> " + progressionStatus + " " + progression01);
        }
    }
}

namespace MoreMountains.NiceVibrations {
    public enum HapticTypes { Selection, Success, Warning, Failure, LightImpact, MediumImpact, HeavyImpact }

    public static class MMVibrationManager {
        /// <summary>
        /// Always true here, unlike Nice Vibrations, whose answer depends on the device; Haptic
        /// below only logs instead of vibrating.
        /// </summary>
        public static bool HapticsSupported() { return true; }
        public static void Haptic(HapticTypes type) { Debug.Log("HAPTIC >> " + type); }
    }
}

namespace SleekRender {
    public class SleekRenderSettings : ScriptableObject {
        public float vignetteBeginRadius;
        public bool vignetteEnabled;
        public Color vignetteColor = Color.black;
        public Color32 colorize;
    }
}

public class SuperTextMesh : MonoBehaviour {
    public string text = "";
    public float size = 1;
}
