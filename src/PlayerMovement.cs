/*
 * Drives the player's run: it moves the rigidbody forward each physics step, turns that motion
 * into a distance score, and handles the pickups, obstacles, pipe spawning, firing, game over and
 * revive. Starting a run goes through StartButtonAction and DelayedStart, while a loaded run goes
 * through LoadGameClick and LoadGameEnable, and the two paths meet in FixedUpdate. Coin totals,
 * best distance, the load-game snapshot and settings all live in PlayerPrefs, and the code writes
 * them at once on every change. The UI controller, the obstacle script and the ad library call
 * into this class through static events, Unity messages and the rewarded-ad listener.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerMovement : MonoBehaviour {

    public delegate void EventActionStartButtonClick();
    /// <summary>
    /// Raised by localSoundCheck when a run begins or is loaded, so that any subscriber can react
    /// to the start click.
    /// </summary>
    public static event EventActionStartButtonClick StartButtonClickSoundCheck;

    #region CONTROL

    public GameObject ControlPanel;
    public GameObject buttonControlPanel;

    #endregion


    #region LOAD_GAME

    /// <summary>
    /// True while a loaded run is being fast-forwarded to its saved distance. During that time
    /// coins, obstacles and collisions are ignored.
    /// </summary>
    bool loadGameEnabled = false;

    //in PipeInstantiate to know whether a new pipe is instatntiated by load game
    public static bool loadNewValue = false;

    int nextPipeNo;
    int previousPipeNo;
    float nextPipePositionX = 333.7f;
    float nextPipePositionY = 137f;
    float nextPipePositionZ = 1167f;
    float nextPipeRotationX;
    float nextPipeRotationY;
    float nextPipeRotationZ;
    float prevPipePositionX;
    float prevPipePositionY;
    float prevPipePositionZ;

    float lastDistance;
    int lastDistanceCounter = 0;

    int lastLocalBestScore;

    #endregion


    #region END_GAME

    //Lid game object. one System is on it
    public GameObject lidObj;

    #endregion

    #region SOUND

    public AudioSource CoinSound;
    public AudioSource FireSound;
    public AudioSource ExplosionSound;

    #endregion

    /// <summary>
    /// Fetched only in StartButtonAction or LoadGameClick, so FixedUpdate must not reach its
    /// movement branches before one of them has run.
    /// </summary>
    Rigidbody PlayerRigidbody;

    public GameObject playerShield;
    private Renderer rend;
    /// <summary>
    /// True once the shield has absorbed a hit. The next obstacle trigger then ends the run.
    /// </summary>
    private bool shieldOff = false;

    int totalDistanceTravelledLocal;
    /// <summary>
    /// Kept as a float and scaled by 0.1 per step in normal play. It is rounded only for the
    /// best-distance check.
    /// </summary>
    float distanceTravelled;
    /// <summary>
    /// Overwritten to 40 in Start, raised by 5 on every fifth pipe, and restored from lastSpeed
    /// after a load replay.
    /// </summary>
    public float moveSpeed;

    /// <summary>
    /// Counts the pipe triggers passed. Every fifth one speeds the player up.
    /// </summary>
    int distanceCounter;

    public GameObject startPipe;
    public Rigidbody bullet;
    public GameObject bulletInstancePosition;
    public GameObject explosiveParticle;
    GameObject bulletInstance;
    public GameObject[] Pipe;
    public GameObject pipeInstanceCollider;

    public ParticleSystem ps;
    bool GameStart = false;
    bool GameOver = false;

    public GameObject startModel;
    public GameObject getDoubleCoinParticle;
    /// <summary>
    /// True during the post-revive blink window. Obstacle triggers (once the shield is off) and
    /// collisions are then ignored.
    /// </summary>
    bool ignoreTrigger;

    /// <summary>
    /// Set to 2 by a DoubleCoin pickup and back to 1 by ResetCoinMultiplier or game over.
    /// </summary>
    int extraCoinMultiplier = 1;

    int coinsInSession;
    /// <summary>
    /// Mirrors PlayerPrefs TotalCoins. Every change writes both, which is why SaveLifeButton can
    /// test one and subtract from the other.
    /// </summary>
    int TotalCoinsLocal;
    /// <summary>
    /// Set to 2 when the device reports any network reachability, and to 1 otherwise, just before
    /// each coin award.
    /// </summary>
    int internetMultiplier = 0;
    /// <summary>
    /// Index of the next step in the particle colour cycle, 0 to 6.
    /// </summary>
    int changed;
    Color psColor;
    public float bulletSpeed = 100f;

    /// <summary>
    /// Position where the player died. Reposition puts the player back 20 units further along z
    /// from here.
    /// </summary>
    Vector3 GameoverPosition;

    bool blinkOn = false;
    /// <summary>
    /// Counts how many times the renderer was turned back on. At 5 the blink ends.
    /// </summary>
    int blinkCounter = 0;

    #region ANIMATION

    public GameObject playerRenderer;
    public Animator playerAnimator;
    public GameObject gameOverParticle;
    public GameObject coinEarnParticle;
    public Animator startCameraAnimator;
    public Animator startLidAnimator;
    public Animator startPlatformAnimator;
    public Animator roomAnimator;

    #endregion

    public GameObject Hints;

    #region UI

    GameObject StartPanel;
    GameObject GameOverPanel;
    GameObject PlayModePanel;
    GameObject PausedPanel;
    GameObject WatchVideoObj;//at gameover panel/shield and coins are wasted after playerdeath and watchvideo to save life panel
    GameObject loadingVideoPanelObj;//loading panel after watchvideo button at gameover panel
    GameObject lowCoinAlert;//low coin alert at gameover panel
    GameObject TotalScoreGameOverPanelTextObj;//total score at game over
    public GameObject TapToFireTextObj;

    //at start panel
    public Text TotalScoreStartPanelValue;//total coins at start panel
    public Text BestDistanceValueStartPanel;

    //inGamePlay

    public Text scoreValueText;//total coins in play mode panel
    public Text distanceValueText;//Distance walked till now at play mode panel

    GameObject loadingPanelAtStart;
    GameObject watchVideoButtonObjAtStart;

    #endregion
    // Use this for initialization
    void Awake()
    {
        // Must run before UIPanelStatusAtStart, because GameObject.Find only returns active
        // objects, so the panels must be found before any are disabled.
        AssignUIVariable();
        UIPanelStatusAtStart();

        GameStart = false;
        playerRenderer.SetActive(false);
        // Reading rend.material gives this renderer its own material instance, so the tint changes
        // made in OnTriggerEnter do not touch the shared asset.
        rend = playerShield.GetComponent<Renderer>();

        // Uses a shader that exposes _TintColor, which the coin pickups set.
        rend.material.shader = Shader.Find("Particles/Additive");
        
    }

    /// <summary>
    /// Looks the panels up by scene name. A renamed or initially inactive object would leave its
    /// field null.
    /// </summary>
    void AssignUIVariable()
    {
        //at start panel
        StartPanel = GameObject.Find("StartPanel");

        //InGame 
        PlayModePanel = GameObject.Find("PlayModePanel");
        GameOverPanel = GameObject.Find("GameOverPanel");
        PausedPanel = GameObject.Find("PausedPanel");
        WatchVideoObj = GameObject.Find("WatchVideo");
        loadingVideoPanelObj = GameObject.Find("Loading");
        lowCoinAlert = GameObject.Find("LowCoinAlertPanel");

        //gameover panel
        TotalScoreGameOverPanelTextObj = GameObject.Find("TotalScoreValueGameOverPanel");

        watchVideoButtonObjAtStart = GameObject.Find("WatchVideoBtnAtStart");
        loadingPanelAtStart = GameObject.Find("loadingPanelAtStart");
    }

    /// <summary>
    /// Only the start panel and hints stay visible until a run begins.
    /// </summary>
    void UIPanelStatusAtStart()
    {
        Hints.SetActive(true);
        StartPanel.SetActive(true);
        PlayModePanel.SetActive(false);
        GameOverPanel.SetActive(false);
        PausedPanel.SetActive(false);
        loadingVideoPanelObj.SetActive(false);
        lowCoinAlert.SetActive(false);
        loadingPanelAtStart.SetActive(false);
    }

    #region ENABLE_DISABLE

    /// <summary>
    /// Subscribes to static events. OnDisable mirrors each subscription so that a disabled or
    /// destroyed player is not left attached.
    /// </summary>
    void OnEnable()
    {
        DestroyByBulletObstacle.EarnCoinOnDestroy += EarnCoinOnObstacleDestroy;
        UIGameControllerScript.FireButtonClick += Fire;
        UIGameControllerScript.OnMenuButtonClick += StoreDataForLoadGame;
        UIGameControllerScript.LoadGameButtonClick += LoadGameClick;
        DestroyByBulletObstacle.PlayExplosionSound += PlayExplosionSoundFunc;
    }

    void OnDisable()
    {
        DestroyByBulletObstacle.EarnCoinOnDestroy -= EarnCoinOnObstacleDestroy;
        UIGameControllerScript.FireButtonClick -= Fire;
        UIGameControllerScript.OnMenuButtonClick -= StoreDataForLoadGame;
        UIGameControllerScript.LoadGameButtonClick -= LoadGameClick;
        DestroyByBulletObstacle.PlayExplosionSound -= PlayExplosionSoundFunc;
    }

    #endregion

    // Use this for initialization
    void Start()
    {
        
        loadNewValue = false;

        shieldOff = false;
        getDoubleCoinParticle.SetActive(false);
        
        // Registers this object's name as the ad listener, so the library delivers its events to
        // onAppLovinEventReceived, then preloads a rewarded ad.
        AppLovin.InitializeSdk();
        AppLovin.SetUnityAdListener(gameObject.name);
        AppLovin.LoadRewardedInterstitial();

        // Totals are read once here and afterwards kept in memory alongside PlayerPrefs.
        TotalCoinsLocal = PlayerPrefs.GetInt("TotalCoins");
        scoreValueText.text = TotalCoinsLocal.ToString();

        // Replaces any inspector value, so every session starts at 40.
        moveSpeed = 40f;
        distanceCounter = 0;

        TotalScoreStartPanelValue.text = TotalCoinsLocal.ToString();
        BestDistanceValueStartPanel.text = PlayerPrefs.GetInt("BestDistance").ToString();

    }

    public void StartButtonAction()
    {
        // Marks that no saved run is available, because a fresh run is starting.
        PlayerPrefs.SetString("loadGameAvailable", "NO");
        localSoundCheck();
        StartPanel.SetActive(false);
        Hints.SetActive(false);

        startCameraAnimator.SetBool("start", true);
        startLidAnimator.SetBool("start", true);
        startPlatformAnimator.SetBool("start", true);

        PlayerRigidbody = GetComponent<Rigidbody>();
        // Invoke uses scaled time. Movement begins only when DelayedStart sets GameStart, 6 s
        // later.
        Invoke("DelayedStart", 6f);

    }

    void DelayedStart()
    {
        PlayModePanel.SetActive(true);
        playerRenderer.SetActive(true);
        startModel.SetActive(false);
        roomAnimator.SetBool("start", true);
        GameStart = true;
        Invoke("ChangeParticleColour", 20f);
        TapToFireTextObj.SetActive(true);
    }

    /// <summary>
    /// Inside FixedUpdate, Time.deltaTime returns the fixed step. With the default 0.02 s step and
    /// speed 40, a normal run adds 40 × 0.02 × 0.1 = 0.08 distance per step, which is 4 per second.
    /// </summary>
    void FixedUpdate()
    {

        // Load replay: the player is driven at a fixed 400 or 500 units/s until distanceTravelled
        // catches up with the saved distance. Pickups and hits are skipped because of the
        // loadGameEnabled checks in the handlers.
        if (loadGameEnabled)
        {
            Debug.Log("lastdistance=" + PlayerPrefs.GetFloat("lastdistance") + "Distance Travelled" + distanceTravelled);
            if (distanceTravelled < PlayerPrefs.GetFloat("lastdistance"))
            {
                if (PlayerPrefs.GetFloat("lastdistance") < 1000)
                {
                    PlayerRigidbody.MovePosition(transform.position + transform.forward * Time.deltaTime * (400));

                    // The distance gain uses moveSpeed, which is still 40 from Start, so a saved
                    // distance under 1000 grows by 40 × 0.02 × 5 = 4 per step.
                    distanceTravelled += (moveSpeed * Time.deltaTime * 5);
                }
                if (PlayerPrefs.GetFloat("lastdistance") >= 1000)
                {
                    PlayerRigidbody.MovePosition(transform.position + transform.forward * Time.deltaTime * (500));

                    distanceTravelled += (moveSpeed * Time.deltaTime * 10);
                }
                    distanceValueText.text = distanceTravelled.ToString("#.");
                
            }
            else
            {
                Debug.Log("Loadgame false");
                loadGameEnabled = false;
                GameStart = true;
                // The replay is done, so the saved speed replaces any speed-ups the replayed pipes
                // caused.
                moveSpeed = PlayerPrefs.GetFloat("lastSpeed");

                // A snapshot taken after death replays the same death sequence as OnTriggerEnter,
                // so the game-over panel comes back.
                if(PlayerPrefs.GetString("loadFromGameOver") == "YES")
                {
                    playerAnimator.SetBool("antFall", true);
                    gameOverParticle.SetActive(true);
                    GameOver = true;
                    GameoverPosition = transform.position;
                    PlayModePanel.SetActive(false);
                    Invoke("GameOverOptions", 1f);
                    UIGameControllerScript.turnRight = false;
                    UIGameControllerScript.turnLeft = false;

                    CancelInvoke("ReformShield");
                }

                
            }

        }
        else
        {
            // No movement happens before DelayedStart or after death. Time.timeScale 0 at game
            // over also stops physics steps.
            if (!GameOver && GameStart)
            {
                PlayerRigidbody.MovePosition(transform.position + transform.forward * Time.deltaTime * (moveSpeed));

                distanceTravelled += (moveSpeed * Time.deltaTime * 0.1f);
                distanceValueText.text = distanceTravelled.ToString("#.");
            }
        }
    }

    #region REWARD_ADS

    /// <summary>
    /// Only before a run starts, the start-screen video button is shown, and only when an ad is
    /// ready and a network is reachable.
    /// </summary>
    void LateUpdate()
    {
        if (!GameStart)
        {
            if (AppLovin.IsIncentInterstitialReady())
            {
                if (Application.internetReachability != NetworkReachability.NotReachable)
                {
                    watchVideoButtonObjAtStart.SetActive(true);
                }
                else
                {
                    watchVideoButtonObjAtStart.SetActive(false);
                }
            }
            else
            {
                watchVideoButtonObjAtStart.SetActive(false);
            }
        }
    }

    #endregion

    /// <summary>
    /// The tap hint is hidden on any call, but a bullet spawns only during an active, unpaused run.
    /// </summary>
    public void Fire()
    {
        TapToFireTextObj.SetActive(false);
        if (GameStart && !GameOver && !UIGameControllerScript.Paused)
        {
            FireSoundPlay();

            // Switching the effect off and on again reactivates it for every shot.
            explosiveParticle.SetActive(false);
            Rigidbody bulletinstance = Instantiate(bullet, bulletInstancePosition.transform.position, bulletInstancePosition.transform.rotation);
            // Bullet speed is given in local forward terms and turned into world space, so bullets
            // follow the player's facing.
            bulletinstance.velocity = transform.TransformDirection(Vector3.forward * bulletSpeed);
            explosiveParticle.SetActive(true);
        }
    }

    /// <summary>
    /// Each coin tag tints the shield and, outside a load replay, awards its base value × network
    /// multiplier × coin multiplier. For example, a RedCoin while online with double coins gives 15
    /// × 2 × 2 = 60.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {

        if (other.CompareTag("Coin"))
        {
            Color color = new Color(0, 1, 0, 0.2f);
            rend.material.SetColor("_TintColor", color);

            // During a load replay coins are not collected or destroyed, but the tint above still
            // changes.
            if (!loadGameEnabled)
            {
                CoinSoundPlay();

                if (Application.internetReachability != NetworkReachability.NotReachable)
                {
                    internetMultiplier = 2;
                }
                else
                {
                    internetMultiplier = 1;
                }
                // The base value is 10 here, 20 for WhiteCoin, 12 for MagentaCoin, 15 for RedCoin
                // and 14 for BlueCoin. The session count and the saved total grow by the same
                // amount.
                coinsInSession += 10 * internetMultiplier * extraCoinMultiplier;
                TotalCoinsLocal += ((10 * internetMultiplier) * extraCoinMultiplier);
                PlayerPrefs.SetInt("TotalCoins", TotalCoinsLocal);

                scoreValueText.text = TotalCoinsLocal.ToString();


                coinEarnParticle.SetActive(false);
                // Destroy takes effect at the end of the frame, and the particle toggle around it
                // replays the pickup effect.
                Destroy(other.gameObject);
                coinEarnParticle.SetActive(true);
            }
        }

        if (other.CompareTag("WhiteCoin"))
        {
            Color color = new Color(1, 1, 1, 0.3f);
            rend.material.SetColor("_TintColor", color);
            if (!loadGameEnabled)
            {
                CoinSoundPlay();
                if (Application.internetReachability != NetworkReachability.NotReachable)
                {
                    internetMultiplier = 2;
                }
                else
                {
                    internetMultiplier = 1;
                }
                coinsInSession += 20 * internetMultiplier * extraCoinMultiplier;
                TotalCoinsLocal += ((20 * internetMultiplier) * extraCoinMultiplier);
                PlayerPrefs.SetInt("TotalCoins", TotalCoinsLocal);

                scoreValueText.text = TotalCoinsLocal.ToString();

                coinEarnParticle.SetActive(false);
                Destroy(other.gameObject);
                coinEarnParticle.SetActive(true);
            }
        }

        if (other.CompareTag("MagentaCoin"))
        {
            Color color = new Color(0, 0, 1, 0.3f);
            rend.material.SetColor("_TintColor", color);
            if (!loadGameEnabled)
            {
                CoinSoundPlay();
                if (Application.internetReachability != NetworkReachability.NotReachable)
                {
                    internetMultiplier = 2;
                }
                else
                {
                    internetMultiplier = 1;
                }
                coinsInSession += 12 * internetMultiplier * extraCoinMultiplier;
                TotalCoinsLocal += ((12 * internetMultiplier) * extraCoinMultiplier);
                PlayerPrefs.SetInt("TotalCoins", TotalCoinsLocal);

                scoreValueText.text = TotalCoinsLocal.ToString();


                coinEarnParticle.SetActive(false);
                Destroy(other.gameObject);
                coinEarnParticle.SetActive(true);
            }
        }

        if (other.CompareTag("RedCoin"))
        {
            Color color = new Color(1, 0, 0, 0.2f);
            rend.material.SetColor("_TintColor", color);
            if (!loadGameEnabled)
            {
                CoinSoundPlay();
                if (Application.internetReachability != NetworkReachability.NotReachable)
                {
                    internetMultiplier = 2;
                }
                else
                {
                    internetMultiplier = 1;
                }
                coinsInSession += 15 * internetMultiplier * extraCoinMultiplier;
                TotalCoinsLocal += ((15 * internetMultiplier) * extraCoinMultiplier);
                PlayerPrefs.SetInt("TotalCoins", TotalCoinsLocal);

                scoreValueText.text = TotalCoinsLocal.ToString();


                coinEarnParticle.SetActive(false);

                Destroy(other.gameObject);
                coinEarnParticle.SetActive(true);
            }
        }

        if (other.CompareTag("BlueCoin"))
        {
            Color color = new Color(0, 1, 0.5f, 0.3f);
            rend.material.SetColor("_TintColor", color);
            if (!loadGameEnabled)
            {
                CoinSoundPlay();
                if (Application.internetReachability != NetworkReachability.NotReachable)
                {
                    internetMultiplier = 2;
                }
                else
                {
                    internetMultiplier = 1;
                }
                coinsInSession += 14 * internetMultiplier * extraCoinMultiplier;
                TotalCoinsLocal += ((14 * internetMultiplier) * extraCoinMultiplier);
                PlayerPrefs.SetInt("TotalCoins", TotalCoinsLocal);

                scoreValueText.text = TotalCoinsLocal.ToString();


                coinEarnParticle.SetActive(false);
                Destroy(other.gameObject);
                coinEarnParticle.SetActive(true);
            }
        }

        if (other.CompareTag("DoubleCoin"))
        {

            if (!loadGameEnabled)
            {
                CoinSoundPlay();
                getDoubleCoinParticle.SetActive(true);
                // A second DoubleCoin within 10 s queues another reset, but the first reset
                // cancels every pending one, so the bonus ends 10 s after the first pickup.
                extraCoinMultiplier = 2;
                Destroy(other.gameObject);
                Invoke("ResetCoinMultiplier", 10f);
            }
        }

        //instantiating pipes
        if (other.CompareTag("pipeInstantiate"))
        {
            loadNewValue = true;
            // The integer overload excludes the maximum, so this picks pipe indices 1 through 9,
            // and Pipe needs at least 10 entries.
            int randomPipeIndex = Random.Range(1, 10);
            // The new pipe and its next spawn trigger are placed 705 units lower in world z than
            // this trigger.
            Vector3 instancingPosition = new Vector3(other.transform.position.x, other.transform.position.y, other.transform.position.z - 705);

            //instatiating the pipe length behind
            Destroy(other.gameObject);

            // other.transform is still readable here because the Destroy above is deferred until
            // the end of the frame.
            Instantiate(Pipe[randomPipeIndex], instancingPosition, other.transform.rotation);
            Instantiate(pipeInstanceCollider, instancingPosition, other.transform.rotation);
            distanceCounter += 1;
            // Every fifth pipe adds 5 speed. For example, after 10 pipes a run that started at 40
            // moves at 50.
            if (distanceCounter%5 == 0)
            {
                moveSpeed += 5f;
            }

            

        }

        // Destroys the marker object that triggered this.
        if (other.CompareTag("pipeDestroyer"))
        {
            Destroy(other.gameObject);
        }

        //Obstacle collider detection with obstacle tag

         if (other.CompareTag("obstacleCollider"))
        {

            if (!loadGameEnabled)
            {
                // The first obstacle hit only removes the shield and queues its return in 20 s. A
                // hit with the shield already down ends the run, unless the revive blink is
                // active.
                if (shieldOff)
                {

                    if (!ignoreTrigger)
                    {
                        Debug.Log("Trigger with obstacle"+other.gameObject.name);
                        playerAnimator.SetBool("antFall", true);
                        gameOverParticle.SetActive(true);
                        GameOver = true;
                        GameoverPosition = transform.position;
                        PlayModePanel.SetActive(false);
                        Invoke("GameOverOptions", 1f);
                        UIGameControllerScript.turnRight = false;
                        UIGameControllerScript.turnLeft = false;

                        CancelInvoke("ReformShield");
                    }
                }
                else
                {
                    // This branch does not check ignoreTrigger, so an obstacle during the blink
                    // still strips the revived shield.
                    shieldOff = true;
                    playerShield.SetActive(false);
                    Invoke("ReformShield", 20f);
                }
            }
        }
    }

    /// <summary>
    /// Any physical, non-trigger collision ends the run whether or not the shield is up. The tag is
    /// not checked.
    /// </summary>
    void OnCollisionEnter(Collision other)
    {
        if (!loadGameEnabled)
        {
            if (!ignoreTrigger)
            {
                Debug.Log("Coolider with obstacle" + other.gameObject.name);
                playerAnimator.SetBool("antFall", true);
                gameOverParticle.SetActive(true);
                GameOver = true;
                GameoverPosition = transform.position;
                PlayModePanel.SetActive(false);
                Invoke("GameOverOptions", 1f);
                UIGameControllerScript.turnRight = false;
                UIGameControllerScript.turnLeft = false;

                // A pending shield return is dropped so the shield stays hidden during game over.
                CancelInvoke("ReformShield");
                playerShield.SetActive(false);
                shieldOff = true;
            }
        }
    }

    /// <summary>
    /// Restores the shield and clears any other pending ReformShield calls.
    /// </summary>
    void ReformShield()
    {
        playerShield.SetActive(true);
        shieldOff = false;
        CancelInvoke("ReformShield");
    }
    void ResetCoinMultiplier()
    {
        CancelInvoke("ResetCoinMultiplier");
        extraCoinMultiplier = 1;
        getDoubleCoinParticle.SetActive(false);
    }

    /// <summary>
    /// Runs 1 s after death, in scaled time. It records best distance, shows the coin total and
    /// freezes the game until a revive.
    /// </summary>
    void GameOverOptions()
    {
        extraCoinMultiplier = 1;
        getDoubleCoinParticle.SetActive(false);
        // For example, a distanceTravelled of 123.6 rounds to 124 before the comparison with
        // BestDistance.
        totalDistanceTravelledLocal = Mathf.RoundToInt(distanceTravelled);
        if (PlayerPrefs.GetInt("BestDistance") < totalDistanceTravelledLocal)
        {
            PlayerPrefs.SetInt("BestDistance", (totalDistanceTravelledLocal));
            Debug.Log("Best Distance"+ PlayerPrefs.GetInt("BestDistance"));
        }
        TotalScoreGameOverPanelTextObj.GetComponent<Text>().text = PlayerPrefs.GetInt("TotalCoins").ToString();
        extraCoinMultiplier = 1;
        // Freezing time stops FixedUpdate movement and every Invoke timer until Reposition
        // restores the scale.
        Time.timeScale = 0;

        //Game over Panel
        if (AppLovin.IsIncentInterstitialReady())
        {
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
                WatchVideoObj.SetActive(false);
            }
            else
            {
                WatchVideoObj.SetActive(false);
            }
           
        }
        else
        {
            WatchVideoObj.SetActive(false);
        }
       
        GameOverPanel.SetActive(true);
        gameOverParticle.SetActive(false);
    }

    public void DismissRewardVideoFunc()
    {
        loadingVideoPanelObj.SetActive(false);
    }

    /// <summary>
    /// Shows the loading overlay while the ad library presents the rewarded ad.
    /// </summary>
    public void WatchVideoBtn()
    {
        loadingVideoPanelObj.SetActive(true);
        AppLovin.ShowRewardedInterstitial();
    }

    /// <summary>
    /// Hides the overlay and revives the player as the reward.
    /// </summary>
    public void CBRewardToUserFunc()
    {
        loadingVideoPanelObj.SetActive(false);
        Reposition();
    }

    /// <summary>
    /// A revive costs 500 coins. With 730 saved the total drops to 230. With fewer than 500 the
    /// low-coin alert shows and nothing changes.
    /// </summary>
    public void SaveLifeButton()
    {
        if (PlayerPrefs.GetInt("TotalCoins") >= 500)
        {
            TotalCoinsLocal -= 500;
            PlayerPrefs.SetInt("TotalCoins", TotalCoinsLocal);

            scoreValueText.text = TotalCoinsLocal.ToString();
            Reposition();
        }
        else
        {
            lowCoinAlert.SetActive(true);
        }
    }

    /// <summary>
    /// Revives the player just past the death point with a fresh shield and a short grace period.
    /// </summary>
    public void Reposition()
    {
        playerShield.SetActive(true);
        shieldOff = false;
        ignoreTrigger = true;

        Time.timeScale = 1f;
        playerAnimator.SetBool("antFall", false);
        // Moves the player 20 units forward in z, which keeps the revive clear of whatever caused
        // the death.
        transform.position = new Vector3(GameoverPosition.x, GameoverPosition.y, GameoverPosition.z + 20);
        GameOver = false;
        explosiveParticle.SetActive(false);
        GameOverPanel.SetActive(false);
        PlayModePanel.SetActive(true);
        // In trigger mode the box collider passes through obstacles, so OnCollisionEnter cannot
        // end the run again until Blink switches it back.
        GetComponent<BoxCollider>().isTrigger = true;
        // Blink runs every 0.25 s starting at once. It shows the renderer 5 times and ends on its
        // 10th call, about 2.25 s after the revive.
        InvokeRepeating("Blink", 0f, 0.25f);
    }

    void Blink()
    {
        if (blinkCounter < 5)
        {
            if (blinkOn)
            {
                playerRenderer.SetActive(false);
                blinkOn = false;
            }
            else
            {
                playerRenderer.SetActive(true);
                blinkOn = true;
                blinkCounter += 1;
            }
        }
        else
        {
            blinkCounter = 0;
            ignoreTrigger = false;
            GetComponent<BoxCollider>().isTrigger = false;
            CancelInvoke("Blink");
        }
    }

    /// <summary>
    /// Reschedules itself every 20 s and steps the start colour of ps through a seven-colour cycle.
    /// </summary>
    void ChangeParticleColour()
    {
        CancelInvoke("ChangeParticleColour");
        switch (changed)
        {
            case 0:
                // The first call comes at least 26 s after launch, and Lerp clamps t at 1, so each
                // case yields its second colour. Case 0 gives red, then green, and so on.
                psColor = Color.Lerp(Color.blue, Color.red, Time.time / 5f);
                changed = 1;
                break;
            case 1:
                psColor = Color.Lerp(Color.red, Color.green, Time.time / 5f);
                changed = 2;
                break;
            case 2:
                psColor = Color.Lerp(Color.green, Color.cyan, Time.time / 5f);
                changed = 3;
                break;
            case 3:
                psColor = Color.Lerp(Color.cyan, Color.yellow, Time.time / 5f);
                changed = 4;
                break;
            case 4:
                psColor = Color.Lerp(Color.yellow, Color.grey, Time.time / 5f);
                changed = 5;
                break;
            case 5:
                psColor = Color.Lerp(Color.grey, Color.magenta, Time.time / 5f);
                changed = 6;
                break;
            case 6:
                psColor = Color.Lerp(Color.magenta, Color.blue, Time.time / 5f);
                changed = 0;
                break;
            default:
                Debug.Log("Default");
                break;
        }
        ps.startColor = psColor;
        Invoke("ChangeParticleColour", 20f);
    }

    /// <summary>
    /// Starts the start-screen rewarded ad. The result arrives through onAppLovinEventReceived.
    /// </summary>
    public void WatchVideoButtonAtStart()
    {
        AppLovin.ShowRewardedInterstitial();
    }

    /// <summary>
    /// Grants 1000 coins. For example, 250 saved becomes 1250, and both coin labels are refreshed.
    /// </summary>
    void CBGetRewardFunc()
    {
        loadingPanelAtStart.SetActive(false);
        int coinsval = PlayerPrefs.GetInt("TotalCoins");
        coinsval = coinsval + 1000;
        PlayerPrefs.SetInt("TotalCoins", coinsval);
        TotalCoinsLocal = coinsval;
        scoreValueText.text = TotalCoinsLocal.ToString();
        TotalScoreStartPanelValue.text = PlayerPrefs.GetInt("TotalCoins").ToString();
    }

    void DismissedRewardAndEarnCoinFunc()
    {
        loadingPanelAtStart.SetActive(false);
    }
    #region SOUND_METHODS

    /// <summary>
    /// Sound plays unless the stored Sound setting is exactly OFF.
    /// </summary>
    void CoinSoundPlay()
    {
        if (PlayerPrefs.GetString("Sound") != "OFF")
        {
            CoinSound.Play();
        }
    }

    void FireSoundPlay()
    {
        if (PlayerPrefs.GetString("Sound") != "OFF")
        {
            FireSound.Play();
        }

    }

    public void PlayExplosionSoundFunc()
    {
        if (PlayerPrefs.GetString("Sound") != "OFF")
        {
            ExplosionSound.Play();
        }
    }
    #endregion

    //set the costom speed in locale
    //They will be loaded at load game
    //In load game, according to these values the loaded game will be regenerated
    public void StoreDataForLoadGame()
    {
        // A snapshot for load game: speed and distance are enough to fast-forward the run in
        // FixedUpdate.
        PlayerPrefs.SetFloat("lastSpeed", moveSpeed);
        PlayerPrefs.SetFloat("lastdistance", distanceTravelled);

        // Records whether the snapshot was taken after death, so that loading it replays the game
        // over.
        if (GameOver)
        {
            PlayerPrefs.SetString("loadFromGameOver", "YES");
        }
        else
        {
            PlayerPrefs.SetString("loadFromGameOver", "NO");
        }
        
    }

    /// <summary>
    /// Mirrors StartButtonAction, except that after 6 s it enables the replay instead of setting
    /// GameStart.
    /// </summary>
    public void LoadGameClick()
    {
        localSoundCheck();
        Hints.SetActive(false);
        StartPanel.SetActive(false);

        startCameraAnimator.SetBool("start", true);
        startLidAnimator.SetBool("start", true);
        startPlatformAnimator.SetBool("start", true);

        PlayerRigidbody = GetComponent<Rigidbody>();
        Invoke("LoadGameEnable", 6f);
    }

    void LoadGameEnable()
    {
        PlayModePanel.SetActive(true);
        playerRenderer.SetActive(true);
        startModel.SetActive(false);
        roomAnimator.SetBool("start", true);
        Invoke("ChangeParticleColour", 20f);
        Debug.Log("LoadGameEnabled");
        // FixedUpdate now replays up to lastdistance and sets GameStart only when the replay ends.
        loadGameEnabled = true;
    }

    public void localSoundCheck()
    {
        if (StartButtonClickSoundCheck != null)
            StartButtonClickSoundCheck();
    }

    /// <summary>
    /// Awards 5 × network multiplier × coin multiplier per destroyed obstacle, so 20 when online
    /// with double coins.
    /// </summary>
    public void EarnCoinOnObstacleDestroy()
    {
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            internetMultiplier = 2;
        }
        else
        {
            internetMultiplier = 1;
        }
        coinsInSession += 5 * internetMultiplier * extraCoinMultiplier;
        TotalCoinsLocal += ((5 * internetMultiplier) * extraCoinMultiplier);
        PlayerPrefs.SetInt("TotalCoins", TotalCoinsLocal);

        scoreValueText.text = TotalCoinsLocal.ToString();
    }

    #region CONTROL

    public void ControlsButton()
    {
        ControlPanel.SetActive(true);
    }

    /// <summary>
    /// Stores the chosen control scheme and starts the run straight away. ButtonControlButton does
    /// the same for buttons.
    /// </summary>
    public void SwipeControlButton()
    {
        UIGameControllerScript.swipeControlEnabled = true;
        buttonControlPanel.SetActive(false);
        ControlPanel.SetActive(false);
        PlayerPrefs.SetString("ControlSelected", "swipe");
        StartButtonAction();
    }

    public void ButtonControlButton()
    {
        UIGameControllerScript.swipeControlEnabled = false;
        buttonControlPanel.SetActive(true);
        ControlPanel.SetActive(false);
        PlayerPrefs.SetString("ControlSelected", "button");
        StartButtonAction();
    }

    #endregion

    /// <summary>
    /// The ad library delivers its events to this method by object name. Events are told apart by a
    /// substring match.
    /// </summary>
    public void onAppLovinEventReceived(string ev)
    {
        Debug.Log("======enter listener=========");

        // An approved reward always goes to CBGetRewardFunc.
        if (ev.Contains("REWARDAPPROVEDINFO"))
        {
            //got it and congratulate here
            CBGetRewardFunc();
        }
        else if (ev.Contains("LOADEDREWARDED"))
        {
            //when rewarded video is loaded
        }
        else if (ev.Contains("LOADREWARDEDFAILED"))
        {
            //when rewarded video failed to load
        }
        else if (ev.Contains("HIDDENREWARDED"))
        {
            loadingPanelAtStart.SetActive(false);
            // Once an ad is hidden, the next rewarded ad is preloaded so the buttons can show
            // again.
            AppLovin.LoadRewardedInterstitial();
        }
    }

}
