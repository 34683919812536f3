/*
 * Loads an interstitial ad when the scene starts and shows it on request (after a result), then
 * loads the next one.
 */
using System.Collections;
using UnityEngine;
using GoogleMobileAds.Api;

public class MovieInterAdManager : MonoBehaviour
{
    //インタースティシャル広告のユニットID
    public string _adUnitId = "interstitial";

    InterstitialAd _interstitial;

    void Start()
    {
        RequestInterstitial();
    }

    //広告を読み込む
    void RequestInterstitial()
    {
        if (_interstitial != null)
        {
            _interstitial.Destroy();
        }
        _interstitial = new InterstitialAd(_adUnitId);
        _interstitial.LoadAd(new AdRequest.Builder().Build());
    }

    //読み込みを待って表示し、次の広告を読み込む
    public IEnumerator showInterAdMovie()
    {
        while (_interstitial == null || !_interstitial.IsLoaded())
        {
            yield return null;
        }
        _interstitial.Show();
        RequestInterstitial();
    }
}
