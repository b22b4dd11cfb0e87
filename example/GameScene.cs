/*
 * Engine.Load calls Build and then sends Awake, OnEnable and Start to the active objects' scripts,
 * so every field assigned here is set before those messages arrive. Make creates a plain scene
 * object, which can start inactive. Make<T> creates an object carrying one component. Prefab
 * creates an out-of-scene template with a tag and a trigger collider. Panels are made once and
 * handed to both UIGameControllerScript and PlayerMovement, so the two scripts act on the same
 * instances.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scene that the scripts expect, built in code in place of a Unity scene file: blank art
/// (objects with no meshes), named as the scripts find them, public fields set as the editor would.
/// </summary>
public static class GameScene
{
    /// <summary>
    /// An object made inactive is skipped by Engine.Load's Awake and OnEnable pass; the panels,
    /// particles and text created below with false start this way.
    /// </summary>
    static GameObject Make(string name, bool active = true)
    {
        GameObject obj = new GameObject(name);
        obj.SetActive(active);
        return obj;
    }

    /// <summary>
    /// Returns the new component rather than the object; callers reach the object through its
    /// gameObject, as with the pipe, ant and thrower below.
    /// </summary>
    static T Make<T>(string name) where T : Component, new()
    {
        return new GameObject(name).AddComponent<T>();
    }

    /// <summary>
    /// Engine.Prefab keeps the template out of the scene's object list, so it gets no frame
    /// messages and only its clones take part. The tag is what scripts and the host look for;
    /// DestroyByBulletObstacle acts only on Bullet, for example.
    /// </summary>
    static GameObject Prefab(string name, string tag)
    {
        GameObject prefab = Engine.Prefab(name);
        prefab.tag = tag;
        prefab.AddComponent<BoxCollider>().isTrigger = true;
        return prefab;
    }

    public static void Build()
    {
        // Found by name by the scripts, so all active when the scene loads.
        GameObject playModePanel = Make("PlayModePanel");
        GameObject gameOverPanel = Make("GameOverPanel");
        GameObject pausedPanel = Make("PausedPanel");
        GameObject lowCoinAlertPanel = Make("LowCoinAlertPanel");
        Make("StartPanel");
        Make("WatchVideo");
        Make("Loading");
        Make<Text>("TotalScoreValueGameOverPanel");
        Make("WatchVideoBtnAtStart");
        Make("loadingPanelAtStart");
        // ControlPanel starts inactive while ButtonControlPanel starts active; both are assigned
        // to UIGameControllerScript and to PlayerMovement below.
        GameObject controlPanel = Make("ControlPanel", false);
        GameObject buttonControlPanel = Make("ButtonControlPanel");

        new GameObject("MettleLib").AddComponent<MettleLib>();

        UIGameControllerScript ui = Make<UIGameControllerScript>("UI");
        ui.PlaymodePanel = playModePanel;
        ui.PausedPanel = pausedPanel;
        ui.GameOverPanel = gameOverPanel;
        ui.LowCoinAlertPanel = lowCoinAlertPanel;
        ui.ExitAlertPanel = Make("ExitAlertPanel", false);
        ui.SoundButtonOffImage = Make("SoundButtonOffImage");
        ui.ControlPanel = controlPanel;
        ui.loadGameButtonObj = Make("LoadGameButton");
        ui.buttonControlPanel = buttonControlPanel;
        // The host's show command reads isPlaying from the object named Music, which is this
        // AudioSource's object.
        ui.backGoundSound = Make<AudioSource>("Music");

        // The player faces -z, the way the next pipes are laid.
        GameObject playerObj = new GameObject("Player");
        // Euler(0, 180, 0) is the quaternion (0, 1, 0, ~0), which turns (0, 0, 1) into (0, 0, -1).
        playerObj.transform.rotation = Quaternion.Euler(0, 180, 0);
        // The Rigidbody is what Engine.Frame moves by its velocity on each 0.02 s physics step.
        playerObj.AddComponent<Rigidbody>();
        playerObj.AddComponent<BoxCollider>();
        PlayerMovement player = playerObj.AddComponent<PlayerMovement>();
        player.ControlPanel = controlPanel;
        player.buttonControlPanel = buttonControlPanel;
        player.lidObj = Make("Lid");
        player.CoinSound = Make<AudioSource>("CoinSound");
        player.FireSound = Make<AudioSource>("FireSound");
        player.ExplosionSound = Make<AudioSource>("ExplosionSound");
        player.playerShield = Make("Shield");
        player.playerShield.AddComponent<Renderer>();
        player.startPipe = Make("StartPipe");
        GameObject bullet = Prefab("Bullet", "Bullet");
        // The field holds the prefab's Rigidbody, so the bullet template carries both a trigger
        // BoxCollider and a body; the host's hit command finds bullets in flight by the Bullet
        // tag.
        player.bullet = bullet.AddComponent<Rigidbody>();
        // Bullets leave from the player itself: the stand-in has no child objects to follow it.
        player.bulletInstancePosition = playerObj;
        player.explosiveParticle = Make("MuzzleFlash", false);
        // Ten pipe templates, Pipe0 to Pipe9, are all tagged Pipe and kept out of the scene;
        // unlike Prefab's, they get no collider.
        player.Pipe = new GameObject[10];
        for (int i = 0; i < player.Pipe.Length; i++)
        {
            player.Pipe[i] = Engine.Prefab("Pipe" + i);
            player.Pipe[i].tag = "Pipe";
        }
        // The host's touch command can create a trigger object with this same tag at the player's
        // position.
        player.pipeInstanceCollider = Prefab("PipeTrigger", "pipeInstantiate");
        player.ps = Make<ParticleSystem>("Particles");
        player.startModel = Make("StartModel");
        player.getDoubleCoinParticle = Make("DoubleCoinParticle");
        player.playerRenderer = Make("PlayerRenderer");
        player.playerAnimator = player.playerRenderer.AddComponent<Animator>();
        player.gameOverParticle = Make("GameOverParticle", false);
        player.coinEarnParticle = Make("CoinEarnParticle", false);
        player.startCameraAnimator = Make<Animator>("Camera");
        player.startLidAnimator = player.lidObj.AddComponent<Animator>();
        player.startPlatformAnimator = Make<Animator>("Platform");
        player.roomAnimator = Make<Animator>("Room");
        player.Hints = Make("Hints");
        player.TapToFireTextObj = Make("TapToFireText", false);
        player.TotalScoreStartPanelValue = Make<Text>("StartPanelCoins");
        player.BestDistanceValueStartPanel = Make<Text>("StartPanelBestDistance");
        player.scoreValueText = Make<Text>("Coins");
        player.distanceValueText = Make<Text>("Distance");

        // The pipe and the ant also get Rigidbodies, so Engine.Frame moves them by their velocity.
        PipeMovement pipe = Make<PipeMovement>("Pipe");
        pipe.rotationSpeed = 90;
        pipe.gameObject.AddComponent<Rigidbody>();
        WheelRotation wheel = Make<WheelRotation>("Wheel");
        wheel.rotationSpeed = 30;
        wheel.rotateOnButtonClickSpeed = 60;

        // Obstacle, ant and thrower lie along -z, the way the player faces: 100, 150 and 300 units
        // from the origin.
        ObstacleAntMovement ant = Make<ObstacleAntMovement>("Ant");
        ant.moveSpeed = 5;
        ant.gameObject.AddComponent<Rigidbody>();
        ant.transform.position = new Vector3(0, 0, -150);
        ThrowFireBall thrower = Make<ThrowFireBall>("FireballThrower");
        thrower.fireball = Engine.Prefab("Fireball");
        thrower.fireball.tag = "Fireball";
        // Like the player's bullets, fireballs leave from the thrower's own object.
        thrower.bulletInstancePosition = thrower.gameObject;
        thrower.transform.position = new Vector3(0, 0, -300);

        GameObject obstacle = Make("Obstacle");
        // The host's hit command finds this object by the name Obstacle and sends OnTriggerEnter
        // to it with a bullet's collider.
        obstacle.AddComponent<BoxCollider>().isTrigger = true;
        obstacle.AddComponent<DestroyByBulletObstacle>();
        obstacle.transform.position = new Vector3(0, 0, -100);
    }
}
