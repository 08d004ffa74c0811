using UnityEngine;

public static class Database 
{
	private const string noAdsKey = "NoAds";

	// Whether the no-ads purchase was made.
	public static bool LoadNoAds() 
	{
		return PlayerPrefs.GetInt(noAdsKey, 0) == 1;
	}
}
