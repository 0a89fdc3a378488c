// Stand-in for the AdMob ad plug-in: no ad network is reached; it counts the interstitials it is
// asked to load and show, so that a run can see them.
public class AdmobAd {
	static AdmobAd instance = new AdmobAd();
	public int loaded;
	public int shown;

	public static AdmobAd Instance () {
		return instance;
	}

	public void LoadInterstitialAd (bool value) {
		loaded++;
	}

	public void ShowInterstitialAd () {
		shown++;
	}
}
