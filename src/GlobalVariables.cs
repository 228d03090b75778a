#define UNITY_MP
using System.Collections.Generic;
using UnityEngine;
#if IS_PREMIUM
#if GOOGLE_ANDROID || GOOGLE_IOS
using GoogleMobileAds.Api;
#endif
#endif

#pragma warning disable 0618, 0219

public class GlobalVariables : MonoBehaviour{
	
	[Space(20)]
	private string userid;
	[Space(20)]
	public bool	premiumApp;
	
	[Space(20)]
	public bool	optimizeAppSlow;
	
	public int optimizeOriginalWidth;
	public int optimizeOriginalHeight;
	public int newResolutionWidth;
	public int newResolutionHeight;

	[Space(20)]
	public string global_app_query=string.Empty;
	
	public string global_app_name=string.Empty;
	
	public string global_app_build_id=string.Empty;
	
	public string global_postpread=string.Empty;

	[Space(20)]
	public string[] appSpotlistArrayAndroid;
	public int		appSpotNumberAndroid;
	public string[] appSpotlistArrayIOS;
	public int		appSpotNumberIOS;
	public string[] appSpotlistArrayIOSPremium;
	public int		appSpotNumberIOSPremium;
	public string[] appSpotlistArrayWindows;
	public int		appSpotNumberWindows;

	public  List<Texture2D> appSpotsImgAndroid;
	public  List<Texture2D> appSpotsImgIOS;
	public  List<Texture2D> appSpotsImgIOSPremium;
	public  List<Texture2D> appSpotsImgWindows;
	
	[Space(20)]
	public string[] shopSpotlistArrayAndroid;
	public int		shopSpotNumberAndroid;
	public string[] shopSpotlistArrayIOS;
	public int		shopSpotNumberIOS;
	public string[] shopSpotlistArrayWindows;
	public int		shopSpotNumberWindows;
	
	public  List<Texture2D> shopSpotsImgAndroid;
	public  List<Texture2D> shopSpotsImgIOS;
	public  List<Texture2D> shopSpotsImgWindows;
	
	[Space(20)]
	public bool	familyApp;

	public bool ageVerification;
	
	public int ageVerifYear;

	void Awake () {
		Screen.sleepTimeout=SleepTimeout.NeverSleep;	
	}
	
}
