/*
 * Polls PlayerPrefs integer flags every frame and treats a value of 1 as a one-shot request: it
 * shows the matching ad, then writes 0 so the request is not repeated on the next frame.
 */
using UnityEngine;

public class myad : MonoBehaviour {

	public AdManager unityAd;

	void Start () {
	
	}

	void Update () {
        // A missing key reads as 0, so the first frame hides the banner and latches bannerHide to
        // 1; every later frame takes the else branch.
        if (PlayerPrefs.GetInt("bannerHide") == 0)
        {
            AdsManager.HideBanner();
            PlayerPrefs.SetInt("bannerHide", 1);
        }
        else
        {
            if (PlayerPrefs.GetInt("banner") == 1)
            {
                AdsManager.ShowBanner();
 
            }
            // Cleared every frame, so each write of 1 to banner shows the banner once.
            PlayerPrefs.SetInt("banner", 0);
        }
        
        if (PlayerPrefs.GetInt("ad") == 1)
        {
            AdsManager.ShowAdmobInterstitial();
            PlayerPrefs.SetInt("ad", 0);
        }
        if (PlayerPrefs.GetInt("pause") == 1)
        {
            // A pause request shows two interstitials back to back.
            AdsManager.ShowHeyzapInterstitial();
            AdsManager.ShowAdmobInterstitial();
            PlayerPrefs.SetInt("pause", 0);
        }
        if (PlayerPrefs.GetInt("fail") == 1)
        {
            AdsManager.ShowAdmobInterstitial();
            PlayerPrefs.SetInt("fail", 0);
        }
        if (PlayerPrefs.GetInt("complete") == 1)
        {
            AdsManager.ShowAdmobInterstitial();
            PlayerPrefs.SetInt("complete", 0);
        }
         if (PlayerPrefs.GetInt("unity") == 1)
        {
            // Needs unityAd assigned, or this call throws when the unity flag is set.
            unityAd.ShowAd(string.Empty);
            PlayerPrefs.SetInt("unity", 0);
        }
	}
}
