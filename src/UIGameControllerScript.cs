/*
 * Drives the in-game UI of a Unity scene: pause, sound, control-mode choice, exit prompt, swipe or
 * button steering, and a Google Mobile Ads interstitial and banner. Steering is published through
 * the static turnLeft and turnRight flags, which WheelRotation reads every frame, and firing
 * through the static FireButtonClick event. Start requests both ads; going to the main menu then
 * hands off to MettleLib, whose static events come back here to show or destroy the interstitial,
 * and the handlers here end that path by reloading the current scene at normal time scale.
 * Settings persist in PlayerPrefs under the Sound, ControlSelected and loadGameAvailable keys.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using GoogleMobileAds.Api;

public class UIGameControllerScript : MonoBehaviour
{
    /// <summary>
    /// Created once per scene load in RequestInterstitial; the main-menu flow shows it, and the
    /// close and leave handlers destroy it before the reload.
    /// </summary>
    private InterstitialAd interstitial;
	//Adding for banner
	private BannerView bannerView;
    /// <summary>
    /// Static, so they keep their values across a scene reload, which is why Start clears them.
    /// </summary>
    public static bool turnRight, turnLeft;
    public GameObject PlaymodePanel, PausedPanel, GameOverPanel, LowCoinAlertPanel, ExitAlertPanel, SoundButtonOffImage,
        ControlPanel, loadGameButtonObj;
    /// <summary>
    /// Kept in fields because the press and the release arrive in different frames.
    /// </summary>
    Vector2 firstPressPos, secondPressPos, currentSwipe;
    public delegate void EventActionOnMenuButtonClick();
    public delegate void EventActionLoadGameButtonClick();
    public delegate void EventActionFireButtonClick();
    /// <summary>
    /// Raised for other scripts: the menu event only when PlayerMovement.loadNewValue is set, the
    /// load event from LoadGame, and the fire event on a tap without movement.
    /// </summary>
    public static event EventActionOnMenuButtonClick OnMenuButtonClick;
    public static event EventActionLoadGameButtonClick LoadGameButtonClick;
    public static event EventActionFireButtonClick FireButtonClick;
    /// <summary>
    /// Set when the player asks for the main menu, so that a later load failure reloads the scene;
    /// a failure during the request from Start only logs. Cleared by NoInterstitialFoundFunc.
    /// </summary>
    bool mainmenuButtonClick = false;
    public AudioSource backGoundSound;
    /// <summary>
    /// Read by LateUpdate to decide whether touch swipes steer; set by the two control-mode
    /// methods.
    /// </summary>
    public static bool swipeControlEnabled;
    public GameObject buttonControlPanel;
    public static bool Paused;

    /// <summary>
    /// Runs before Start, so the load button, sound icon and control mode are all set before the
    /// first frame.
    /// </summary>
    void Awake()
    {
        // MainMenuButton writes YES here when PlayerMovement.loadNewValue is set.
        if (PlayerPrefs.GetString("loadGameAvailable") == "YES")
        {
            loadGameButtonObj.SetActive(true);
        }
        else
        {
            loadGameButtonObj.SetActive(false);
        }
        //Disabling sleep mode
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // Sets only the icon, leaving backGoundSound untouched.
        SoundCheckForButtonImage();
        // While the key holds neither value, iPad models default to on-screen buttons and other
        // devices to swipes; both control methods save their choice, so later loads take the saved
        // branch.
        if (PlayerPrefs.GetString("ControlSelected") != "swipe" && PlayerPrefs.GetString("ControlSelected") != "button")
        {
            if (SystemInfo.deviceModel.Contains("iPad"))
            {
                ButtonControlButton();
            }
            else
            {
                SwipeControlButton();
            }
        }
        else if (PlayerPrefs.GetString("ControlSelected") == "swipe")
        {
            SwipeControlButton();
        }
        else if (PlayerPrefs.GetString("ControlSelected") == "button")
        {
            ButtonControlButton();
        }
    }

    /// <summary>
    /// These events are static and outlive this object, so OnDisable removes the same handlers;
    /// otherwise they would keep calling a destroyed instance after the scene reloads.
    /// </summary>
    void OnEnable()
    {
        PlayerMovement.StartButtonClickSoundCheck += SoundCheck;
        MettleLib.RedirectAfterInterstitialClosed += RedirectAfterInterstitialClosedFunc;
        MettleLib.NoInterstitialFound += NoInterstitialFoundFunc;
        // Lets MettleLib show or destroy this script's interstitial and trigger the reload.
        MettleLib.ShowGoogleInterstitial += ShowInterstitial;
        MettleLib.DestroyGoogleInterstitial += DestroyInterstitial;
    }

    void OnDisable()
    {
        PlayerMovement.StartButtonClickSoundCheck -= SoundCheck;
        MettleLib.RedirectAfterInterstitialClosed -= RedirectAfterInterstitialClosedFunc;
        MettleLib.NoInterstitialFound -= NoInterstitialFoundFunc;
        MettleLib.ShowGoogleInterstitial -= ShowInterstitial;
        MettleLib.DestroyGoogleInterstitial -= DestroyInterstitial;
    }

    /// <summary>
    /// The banner is a native view that outlives the scene, so the scene that made it releases it.
    /// </summary>
    void OnDestroy()
    {
        if (bannerView != null)
        {
            bannerView.Destroy();
        }
    }

   
    void Start()
    {
        // A turn still held when the scene reloaded would otherwise carry over into the new run.
        turnRight = false;
        turnLeft = false;
		//Google ads requested when game start
		RequestInterstitial();
		//Adding for banner
		RequestBanner();
    }

    /// <summary>
    /// A time scale of 0 makes Time.deltaTime zero, which stops WheelRotation and any other
    /// deltaTime-driven motion.
    /// </summary>
    public void PauseButton()
    {
        Paused = true;
        Time.timeScale = 0;
        PlaymodePanel.SetActive(false);
        PausedPanel.SetActive(true);
    }
    public void ResumeButton()
    {
        PlaymodePanel.SetActive(true);
        PausedPanel.SetActive(false);
        Time.timeScale = 1f;
        Paused = false;
    }

    public void LowCoinAlertOkButton()
    {
        LowCoinAlertPanel.SetActive(false);
    }

    public void MainMenuButton()
    {
        // Only when PlayerMovement reports something new is the load button marked available for
        // later loads and OnMenuButtonClick raised.
        if (PlayerMovement.loadNewValue == true)
        {
            PlayerPrefs.SetString("loadGameAvailable", "YES");
            if (OnMenuButtonClick != null)
            {
                OnMenuButtonClick();
            }

        }
        // Cleared here because the reload does not pass through ResumeButton; the reload paths
        // restore the time scale.
        Paused = false;
        mainmenuButtonClick = true;
        // Offline there is no ad to wait for, so the scene reloads at once.
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            MettleLib.showInterstitialByChartBoostOrGoogleAdmob();
            Debug.Log("ShowInterstitial in button click");
        }
        else
        {
            NoInterstitialFoundFunc();
        }
    }

    public void LoadGame()
    {
        if (LoadGameButtonClick != null)
        {
            LoadGameButtonClick();
        }
        // Starts the background music unless Sound is OFF.
        SoundCheck();
    }

    public void ControlsButton()
    {
        ControlPanel.SetActive(true);
    }

    /// <summary>
    /// Saving the choice makes Awake reuse it on later loads instead of the device default.
    /// </summary>
    public void SwipeControlButton()
    {
        swipeControlEnabled = true;
        buttonControlPanel.SetActive(false);
        ControlPanel.SetActive(false);
        PlayerPrefs.SetString("ControlSelected", "swipe");
    }

    public void ButtonControlButton()
    {
        swipeControlEnabled = false;
        buttonControlPanel.SetActive(true);
        ControlPanel.SetActive(false);
        PlayerPrefs.SetString("ControlSelected", "button");
    }

    public void RightButtonPressed()
    {
        turnRight = true;
        Debug.Log("Right Button Click");
    }
    public void RightButtonReleased()
    {
        // Reached both from the button and from the delayed Invoke a swipe schedules; cancelling
        // here drops any other pending timed release.
        CancelInvoke("RightButtonReleased");
        turnRight = false;
        Debug.Log("Right Button Up");
    }
    public void LeftButtonPressed()
    {
        turnLeft = true;
        Debug.Log("left Button Click");
    }
    public void LeftButtonReleased()
    {
        CancelInvoke("LeftButtonReleased");
        turnLeft = false;
        Debug.Log("Left Button Up");
    }

    /// <summary>
    /// This only writes the preference and the icon; SoundCheck starts or stops the music. A
    /// missing key counts as ON here, the same state SoundCheck treats it as, so it goes to OFF.
    /// </summary>
    public void SoundButtonClick()
    {
        if (PlayerPrefs.GetString("Sound") != "OFF")
        {
            PlayerPrefs.SetString("Sound", "OFF");
            SoundButtonOffImage.SetActive(true);
            Debug.Log("Sound Off");
        }
        else
        {
            PlayerPrefs.SetString("Sound", "ON");
            SoundButtonOffImage.SetActive(false);
            Debug.Log("Sound On");
        }
    }

    /// <summary>
    /// Applies the saved Sound setting to both the music and the icon; it runs from LoadGame and
    /// from PlayerMovement's StartButtonClickSoundCheck event.
    /// </summary>
    public void SoundCheck()
    {
        if (PlayerPrefs.GetString("Sound") == "OFF")
        {
            backGoundSound.Stop();
            SoundButtonOffImage.SetActive(true);
        }
        else
        {
            backGoundSound.Play();
            SoundButtonOffImage.SetActive(false);
        }
    }

    public void SoundCheckForButtonImage()
    {
        if (PlayerPrefs.GetString("Sound") == "OFF")
        {
            SoundButtonOffImage.SetActive(true);
        }
        else
        {
            SoundButtonOffImage.SetActive(false);
        }
    }

    /// <summary>
    /// The fallback when no interstitial will be shown: it clears the menu flag, undoes a pause's
    /// zero time scale and reloads the current scene by index.
    /// </summary>
    void NoInterstitialFoundFunc()
    {
        mainmenuButtonClick = false;
        Time.timeScale = 1f;
        SceneManager.LoadScene(Application.loadedLevel);
    }
    /// <summary>
    /// The ad closing, or the player leaving the app (which unhooks the later close), ends here.
    /// The ad is destroyed, then the current scene reloads.
    /// </summary>
    public void RedirectAfterInterstitialClosedFunc()
    {
        // Time scale stays set across scene loads, so it is reset before reloading.
        Time.timeScale = 1f;
        //adding for interstitial on new game start
        DestroyInterstitial();
        SceneManager.LoadScene(Application.loadedLevel);
    }
	//To hold instance of interstitial ad we create the RequestInterstitial method
	public void RequestInterstitial()
	{
		string adUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";

		// Create an interstitial.
		interstitial = new InterstitialAd(adUnitId);
		
		// Register for ad events.
		interstitial.OnAdLoaded += HandleInterstitialLoaded;
		// The loaded, opened and closing handlers only log; failure, close and leaving the app can
		// end the main-menu flow.
		interstitial.OnAdFailedToLoad += HandleInterstitialFailedToLoad;
		interstitial.OnAdOpening += HandleInterstitialOpened;
		interstitial.OnAdClosed += HandleInterstitialClosed;
		interstitial.OnAdLeavingApplication += HandleInterstitialLeftApplication;
		// Load an interstitial ad.
		interstitial.LoadAd(createAdRequest());
		
		Debug.Log("Request Interstitial Called");
		
	}
	// Returns an empty ad request.
	public AdRequest createAdRequest()
	{
		// No targeting, keywords or test devices are set on the request.
		return new AdRequest.Builder()
				.Build();
	}
	/// <summary>
	/// The ad is destroyed even after it has been shown, when it no longer reports as loaded.
	/// </summary>
	public void DestroyInterstitial()
	{
		
		Debug.Log("Destroy Interstitial Called At total UI");
		//to continue playing the game, we Destroy the interstitial and start the new level.
		if (interstitial != null)
		{
			Debug.Log("Interstitial is  ready");
			interstitial.Destroy();
		}
	}

	public void ShowInterstitial()
	{
		Debug.Log("ShowInterstitial Called");
		// If the load from Start has not finished or has failed, the player is not kept waiting:
		// the scene reloads without an ad.
		if (interstitial.IsLoaded())
		{
			Debug.Log("Interstitial is  ready");
			interstitial.Show();

		}
		else
		{
			NoInterstitialFoundFunc();
			Debug.Log("Interstitial is not ready yet.");
		}
	}
	
	#region Interstitial callback handlers
	
	public void HandleInterstitialLoaded(object sender, System.EventArgs args)
	{
		Debug.Log("HandleInterstitialLoaded event received.");
	}
	
	public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		Debug.Log("HandleInterstitialFailedToLoad event received with message: " + args.Message);
		// Offline, MainMenuButton has already reloaded the scene without an ad, so this path only
		// acts when the device is online and the player has asked for the main menu.
		if (Application.internetReachability != NetworkReachability.NotReachable && mainmenuButtonClick == true)
		{
			NoInterstitialFoundFunc();
		}
	}
	
	public void HandleInterstitialOpened(object sender, System.EventArgs args)
	{
		
		Debug.Log("HandleInterstitialOpened event received");
	}
	void HandleInterstitialClosing(object sender, System.EventArgs args)
	{
		Debug.Log("HandleInterstitialClosing event received");
	}

	public void HandleInterstitialClosed(object sender, System.EventArgs args)
	{
		Debug.Log("HandleInterstitialClosed event received");
		RedirectAfterInterstitialClosedFunc();
	}

	public void HandleInterstitialLeftApplication(object sender, System.EventArgs args)
	{
		Debug.Log("HandleInterstitialLeftApplication event received");
		// Without removing the close handler, the ad closing after the player returns would run
		// the reload a second time.
		interstitial.OnAdClosed -= HandleInterstitialClosed;
		RedirectAfterInterstitialClosedFunc();
	}

	#endregion	
    /// <summary>
    /// Runs after every Update each frame; swipes are read only in swipe mode, while button mode
    /// relies on the press and release handlers.
    /// </summary>
    void LateUpdate()
    {
        if (swipeControlEnabled)
        {
            SwipeInDevice();
        }
    }

    public void SwipeInDevice()
    {
        // Only the first touch is tracked; its Began and Ended phases come in separate frames.
        if (Input.touches.Length > 0)
        {
            Touch t = Input.GetTouch(0);
            if (t.phase == TouchPhase.Began)
            {
                firstPressPos = new Vector2(t.position.x, t.position.y);
            }
            if (t.phase == TouchPhase.Ended)
            {
                secondPressPos = new Vector2(t.position.x, t.position.y);
                currentSwipe = new Vector2(secondPressPos.x - firstPressPos.x, secondPressPos.y - firstPressPos.y);

                // A swipe from (100, 200) to (300, 250) gives a difference of (200, 50), about
                // (0.97, 0.24) once normalized, so x > 0 with |y| < 0.5 counts as a right turn;
                // |y| < 0.5 means within 30 degrees of horizontal.
                currentSwipe.Normalize();
                // A release at the exact press position leaves a zero difference, which Normalize
                // keeps at zero, so it counts as a tap and fires.
                if (currentSwipe.y == 0 && currentSwipe.x == 0)
                {
                    if (FireButtonClick != null)
                    {
                        FireButtonClick();

                    }
                }
                if (currentSwipe.x < 0 && currentSwipe.y > -0.5f && currentSwipe.y < 0.5f)
                {
                    CancelInvoke("LeftButtonReleased");
                    turnLeft = true;
                    // The swipe holds the turn flag for 0.2 seconds; cancelling first lets a new
                    // swipe restart that window instead of being cut short by an earlier pending
                    // release.
                    Invoke("LeftButtonReleased", 0.2f);
                }
                if (currentSwipe.x > 0 && currentSwipe.y > -0.5f && currentSwipe.y < 0.5f)
                {
                    CancelInvoke("RightButtonReleased");
                    turnRight = true;
                    Invoke("RightButtonReleased", 0.2f);
                }
            }
        }
    }

    // To use this method , need to instantiate a firebullet which is not given in 3D version of game.
    //So we are using mobile inputs methods here
    public void SwipeInUnity()
    {
        // Same rules as SwipeInDevice, with mouse button 0 in place of the first touch, going
        // through the press methods so that turns are logged.
        if (Input.GetMouseButtonDown(0))
        {
            firstPressPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        }
        if (Input.GetMouseButtonUp(0))
        {
            secondPressPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
            currentSwipe = new Vector2(secondPressPos.x - firstPressPos.x, secondPressPos.y - firstPressPos.y);

            currentSwipe.Normalize();
            if (currentSwipe.y == 0 && currentSwipe.x == 0)
            {
                if (FireButtonClick != null)
                {
                    FireButtonClick();

                }
            }
            if (currentSwipe.x < 0 && currentSwipe.y > -0.5f && currentSwipe.y < 0.5f)
            {
                Debug.Log("left swipe");
                CancelInvoke("LeftButtonReleased");
                LeftButtonPressed();
                Invoke("LeftButtonReleased", 0.2f);
            }
            if (currentSwipe.x > 0 && currentSwipe.y > -0.5f && currentSwipe.y < 0.5f)
            {
                Debug.Log("right swipe");
                CancelInvoke("RightButtonReleased");
                RightButtonPressed();
                Invoke("RightButtonReleased", 0.2f);
            }
        }
    }

    /// <summary>
    /// Opens the exit prompt; YesMeth quits the app and NoMeth closes the prompt.
    /// </summary>
    public void ExitMeth()
    {
        ExitAlertPanel.SetActive(true);
    }

    public void YesMeth()
    {
        Application.Quit();
    }

    public void NoMeth()
    {
        ExitAlertPanel.SetActive(false);
    }
	public void RequestBanner()
	{
		// Offline the banner is never created and bannerView stays null, which the check in
		// OnDestroy allows for.
		if (Application.internetReachability != NetworkReachability.NotReachable)
		{
			string adUnitId = "YOUR_BANNER_AD_UNIT_ID";
			
			// Create a 320x50 banner at the bottom of the screen.
			bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.Bottom);
			// Create an empty ad request.
			AdRequest request = new AdRequest.Builder().Build();
			// Load the banner with the request.
			bannerView.LoadAd(request);
		}
		
	}
}
