// Stand-in for the ad service plugin on the object "permanentobjects": full-page (interstitial) ads
// and the banner. It shows nothing; it counts interstitials and keeps whether the banner shows.
using UnityEngine;

public class AdService : MonoBehaviour
{
	public int interstitialsShown;
	public bool bannerShown;

	public void StartInterstitialAd() { interstitialsShown++; }

	public void B1Show() { bannerShown = true; }

	public void B1Hide() { bannerShown = false; }
}
