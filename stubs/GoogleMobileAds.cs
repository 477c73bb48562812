// Stand-in for Google Mobile Ads: no ad server. An ad loads at once; Show prints a line and closes it.
using System;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() => new();
		}
	}
	public class InterstitialAd
	{
		bool loaded;
		public event EventHandler<EventArgs> OnAdClosed;
		/// <summary>
		/// The ad unit id is ignored here.
		/// </summary>
		public InterstitialAd(string adUnitId) { }
		public void LoadAd(AdRequest request) => loaded = true;
		public bool IsLoaded() => loaded;
		public void Destroy() => loaded = false;
		public void Show()
		{
			Console.WriteLine("ad shown, closed");
			loaded = false;
			OnAdClosed?.Invoke(this, EventArgs.Empty);
		}
	}
}
