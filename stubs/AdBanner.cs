using UnityEngine;

/// <summary>
/// A stand-in for the ad service: no ad is fetched or drawn. It only keeps whether the banner is
/// shown, for the host to print.
/// </summary>
public class AdBanner : MonoBehaviour {
	public bool shown;

	public void ShowBanner () {
		shown = true;
	}

	public void HideBanner () {
		shown = false;
	}
}
