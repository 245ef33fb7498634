// Stand-ins for the ad and analytics services (Flurry analytics, AdMob, Chartboost through
// AdNetwork, the LeadBolt offer wall) and the game's ad settings: each call writes its line and
// does nothing else.
using UnityEngine;

public class FlurryAgent
{
	public static readonly FlurryAgent Instance = new FlurryAgent();
	public void onStartSession(string apiKey) { Engine.Write("Flurry: onStartSession " + apiKey); }
	public void onEndSession() { Engine.Write("Flurry: onEndSession"); }
	public void logEvent(string eventName) { Engine.Write("Flurry: logEvent " + eventName); }
}

public static class AdMob
{
	public static void showInterstitial() { Engine.Write("AdMob: showInterstitial"); }
}

public static class AdNetwork
{
	public static void showChartboost(string location) { Engine.Write("AdNetwork: showChartboost " + location); }
}

public static class LeadBoltWrapper
{
	public static void LoadOfferWall() { Engine.Write("LeadBolt: LoadOfferWall"); }
}

public static class AdNetworkID_Android
{
	public const string FLURRY_ID = "AMBULANCE-FLURRY-ID";
	public const string PACKAGE_NAME = "com.example.ambulance";
	public const string EMAIL_SUBJECT = "Ambulance feedback";
	public const string EMAIL_VERSION = "1.0";
	public const string EMAIL_ID = "feedback@example.com";
	public const string MORE_APPS_URL = "market://search?q=pub:Example";

	public static void LoadAdNetworks() { Engine.Write("AdNetworks: LoadAdNetworks"); }
	public static void loadMainMenu() { Engine.Write("AdNetworks: loadMainMenu"); }
}
