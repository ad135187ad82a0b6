// Stand-in for the ad network, which is not rebuilt: it shows no ad and prints `interstitial ad`.
public class AdsManager
{
    public static readonly AdsManager Instance = new AdsManager();

    public void showInterstatial()
    {
        System.Console.WriteLine("interstitial ad");
    }
}
