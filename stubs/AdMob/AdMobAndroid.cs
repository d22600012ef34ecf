// Plain stand-in for the AdMob Android ad plug-in: no ads are shown; it only keeps whether the
// banner is hidden.
public class AdMobAndroid
{
	public static bool bannerHidden;

	public static void hideBanner( bool hide )
	{
		bannerHidden = hide;
	}

	public static void refreshAd()
	{
	}
}
