using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds.Api;

//You shouldn't change anything in this Class at all (unless you know what you are doing!)
public class MettleLib : MonoBehaviour
{
    private const string SKU = "sku";
    private const string SKU_AMMO = "sku_ammo_general";
    private const string SKU_MEDKIT = "sku_medkit_general";
    private const string SKU_SUBSCRIPTION = "sku_sub_general";

    public delegate void EventAction();

    public delegate void EventActionCbGetReward();

    public delegate void EventActionDismissedReward();

    public delegate void EventActionDismissRewardVideo();

    public static event EventAction CBRewardToUser;

    public static event EventAction CBGetReward;

    public static event EventAction DismissedReward;

    public static event EventAction DismissRewardVideo;

    public delegate void EventActionInterstitial();

    public static event EventActionInterstitial RedirectAfterInterstitialClosed;

    public delegate void EventActionNoInterstitial();

    public static event EventActionNoInterstitial NoInterstitialFound;

    public delegate void EventActionShowGoogleInterstitial();

    public static event EventActionShowGoogleInterstitial ShowGoogleInterstitial;

    public delegate void EventActionDestroyGoogleInterstitial();

    public static event EventActionDestroyGoogleInterstitial DestroyGoogleInterstitial;

    public static Text msgTxt;

    private int coinIncrement;
    private int frameCount;

    private static MettleLib adobj;

    public static bool IsInternet;

    public static bool IsIpad;

    //** Do not change these SKUs **
    public static string[] IOSSKU = new string[] { "mtsar002", "mtsar003", "mtsar004" };
    //*****************************


    private bool showRewardedVideo = true;
    private bool showInterstitial = true;
    private bool autocache = true;

    //set this variable to check if rewarded ad or rewarded video is loaded or not
    public static bool hasRewardedVideo = false;

    //variable to check if the admob banner or interstitial ad loaded or not..so that button can be created accordingly.
    public static bool AdLoadedOnce = false;

    private BannerView bannerView;
    private InterstitialAd interstitial;

    /// <summary>
    /// The match is case-sensitive. Any model name without "iPad", including non-Apple devices,
    /// leaves IsIpad false.
    /// </summary>
    public static void IphoneIPadChecking()
    {
        string deviceCheck = SystemInfo.deviceModel;

        if (deviceCheck.Contains("iPad"))
            //IPad device
            IsIpad = true;
        else
            //Iphone device
            IsIpad = false;
    }

    public static void InternetCheck() //Check for internet
    {
        string isAvailable = Application.internetReachability.ToString();

        // This compares the enum's name as text. Any state other than NotReachable, whether
        // carrier data or local network, counts as connected.
        if (isAvailable.Contains("NotReachable"))
            IsInternet = false;
        else
            IsInternet = true;
    }

    public static bool purchaseComplete;
    public static bool activeAgeGate;
    public static string ErrorString;
    bool IsCompleted;

    /// <summary>
    /// Every new instance resets the static purchaseComplete, so a scene load clears it for all
    /// readers.
    /// </summary>
    void Start()
    {
        IphoneIPadChecking();
        purchaseComplete = false;
        IsCompleted = false;
    }

    // Update is called once per frame
    void Update()
    {
        // Polled every frame so IsInternet stays current. The flag is static, so it only updates
        // while some MettleLib instance is active.
        InternetCheck();
    }
   
    /// <summary>
    /// Asks for an ad only when the last per-frame check found a connection; offline, nothing is
    /// raised and no other event fires.
    /// </summary>
    public static void showInterstitialByChartBoostOrGoogleAdmob()
    {
        if (IsInternet)
            loadAd();
    }

    /// <summary>
    /// The null check is needed because raising an event with no subscribers would throw. With no
    /// handler attached, this call does nothing.
    /// </summary>
    public static void loadAd()
    {
        if (ShowGoogleInterstitial != null)
        {
            ShowGoogleInterstitial();
        }
    }

    void AddLog(string text)
    {
        Debug.Log(text);
    }
}
