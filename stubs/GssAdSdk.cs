// Stand-in for the GssAdSdk ad SDK, which can't be had here: there are no ads and no ad server, so
// each ad is a placeholder written to the player's log and the config request always fails.
using UnityEngine;

namespace GssAdSdk {

	public abstract class GSSNetworkHandlerDelegate : MonoBehaviour {
		public abstract void NetworkCallFailure (string errorMsg);
		public abstract void NetworkCallSuccess (string data);
	}

	public class NetworkHandler {
		GSSNetworkHandlerDelegate handlerDelegate;

		public NetworkHandler (GSSNetworkHandlerDelegate handlerDelegate) { this.handlerDelegate = handlerDelegate; }

		public void RequestConfig (string packageName)
		{
			handlerDelegate.NetworkCallFailure("no ad server here for " + packageName);
		}
	}

	public static class TenlogixAds {
		public const int ScreenOrientation_Landscape = 1;
		public const int BannerTopLeftPosition = 0;
		public static bool tenlogixAdsSdk_initialized;

		public static void setConfig (bool testMode, string packageName, string appName, string appVersion, NetworkHandler networkHandler, int orientation)
		{
			tenlogixAdsSdk_initialized = true;
			Debug.Log("ad: config " + packageName);
			networkHandler.RequestConfig(packageName);
		}

		public static void init (string data) { Debug.Log("ad: init " + (data ?? "without server data")); }
		public static void getBanner (string placement, int position, bool show) { Debug.Log("ad: banner " + placement); }
		public static void getInterestitial (string placement) { Debug.Log("ad: interstitial " + placement); }
		public static void getExitAd (string placement) { Debug.Log("ad: exit ad " + placement); }
	}

	public static class AdNetworkID_Android {
		public const string MORE_APPS_URL = "https://example.com/more-apps";

		public static void SendFeedbackMail () { Application.OpenURL("mailto:feedback@example.com"); }
	}
}
