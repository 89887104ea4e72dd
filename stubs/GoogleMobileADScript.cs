// Plain stand-in of the ad script and its ad service (no network here): it only records and prints what
// would be shown.
using UnityEngine;

public class GoogleMobileADScript : MonoBehaviour
{
	public class Banner
	{
		public bool shown;

		public void Show()
		{
			shown = true;
			Debug.Log("[ad] banner shown");
		}

		public void Hide()
		{
			shown = false;
			Debug.Log("[ad] banner hidden");
		}
	}

	readonly Banner banner = new Banner();

	public int interstitials;

	/// <summary>The ad script creates and shows its banner at start.</summary>
	void Start()
	{
		banner.Show();
	}

	public Banner GetBanner() { return banner; }

	public void ShowInterstitial()
	{
		interstitials++;
		Debug.Log("[ad] interstitial shown");
	}
}
