/*
 * Builds a query-string-like summary of ad and service version labels into alltogether when the
 * component wakes. Each string label is passed through clean, which strips separators before the
 * label is joined under its short key.
 */
using UnityEngine;

public class About : MonoBehaviour {
	
	public string alltogether;

	public float verQualatra =131;
	public string verAdmobAndroidIOS = "10.2.1 and 7.16.0 - GoogleAD v3.1.3";
	public string verAdcolony = "20161216 - Unity 3.0.6";
	public string verYume = "17.1.0.19";
	public string verUnityAdsApplifier = "Unity Services";
	public string verQualatraVideoAd = "1.2.1";
	public string verWindowsAds = "2016.01.05";
	public string verGooglePlayServices = "10.2.1";
	public string verFlurry = "1.6.1 - Android 5.5.0";
	public string verVungle = "Android 4.0.3 - IOS 4.0.9 - Windows 1.3.15";

	[Space(20)]
	[Multiline]
	public string fillAllCodes = "";
	
	// Use this for initialization
	void Awake () {
		// verQualatra is a float, so it is appended without cleaning; the default gives vakc=131.
		alltogether = "vakc="+verQualatra;
		// Cleaning the default label removes its dots, spaces and hyphen, giving
		// vaam=1021and7160GoogleADv313.
		alltogether+= "&vaam="+clean(verAdmobAndroidIOS);
		alltogether+= "&vaac="+clean(verAdcolony);
		alltogether+= "&vaym="+clean(verYume);
		alltogether+= "&vaap="+clean(verUnityAdsApplifier);
		alltogether+= "&vakcva="+clean(verQualatraVideoAd);
		alltogether+= "&vawa="+clean(verWindowsAds);
		alltogether+= "&vagps="+clean(verGooglePlayServices);	
	}

	/// <summary>
	/// Returns the larger of 131 and verQualatra, so raising the field above 131 wins.
	/// </summary>
	public float patchVersion(){
		float verLocal = 131;
		if (verLocal < verQualatra)
			return verQualatra;
		return verLocal; 
	}

	/// <summary>
	/// Removes dots, slashes, hyphens, spaces and underscores in turn; letters, digits and any
	/// other characters, including ampersands, pass through unchanged.
	/// </summary>
	private string clean(string value){
		value = value.Replace (".", string.Empty);
		value = value.Replace ("/", string.Empty);
		value = value.Replace ("-", string.Empty);
		value = value.Replace (" ", string.Empty);
		value = value.Replace ("_", string.Empty);
		return value;
	}
}
