// Stand-in for the ad service: shows no ad, only counts and prints the ads it would show.
using UnityEngine;

public class AdsManager : MonoBehaviour
{
	public void DisplayAd()
	{
		if (UserPrefs.isIgnoreAds)
			return;
		Constants.AdsCounter++;
		Debug.Log("Ad " + Constants.AdsCounter + " shown");
	}
}
