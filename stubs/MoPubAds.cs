// Stand-in for the MoPub ad service's plug-in: no ad is shown here, and hiding the banner only
// says so.
using System;

public static class MoPubAds
{
	/// <summary>The pref that reads 1 once the player has paid to remove the ads.</summary>
	public const string _RemoveAdPrefs = "RemoveAds";

	public static void hideBanner() { Console.WriteLine("Ad banner hidden"); }
}
