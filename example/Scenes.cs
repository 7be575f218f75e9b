/*
 * Builds each scene in code and registers it under its scene name in SceneManager.buildSettings.
 * The builders create objects, add components and fill the scripts' fields. Bubble, Fish and the
 * shell are built as ordinary objects and then passed to Engine.MakePrefab, which takes them out
 * of the scene: they get no messages, contacts or lookups until Instantiate copies them. Child,
 * Collider and Clip are small helpers that every builder uses.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Sets up the four scenes as their scene files would: the objects, their components, the
/// Inspector values and the prefabs, with blank clips named after the field they fill.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        SceneManager.buildSettings["StartScene"] = StartScene;
        SceneManager.buildSettings["SampleScene"] = SampleScene;
        // Both ending names share one builder, so the two ending scenes get identical objects.
        SceneManager.buildSettings["GoodEndingScene"] = EndingScene;
        SceneManager.buildSettings["BadEndingScene"] = EndingScene;
    }

    private static void StartScene()
    {
        MainCamera();
        MainMenuManager menu = new GameObject("MainMenu").AddComponent<MainMenuManager>();
        menu.PlayButton = new GameObject("PlayButton").AddComponent<Button>();
        menu.QuitButton = new GameObject("QuitButton").AddComponent<Button>();
        menu.hoverSound = Clip("hoverSound");
        menu.soundtrack = Clip("soundtrack");
    }

    private static void SampleScene()
    {
        MainCamera();
        GameObject menu = new GameObject("Menu");
        MenuManager intro = new GameObject("IntroManager").AddComponent<MenuManager>();
        intro.menu = menu;
        intro.images = new[] { Child(menu, "Slide1", 0f), Child(menu, "Slide2", 0f), Child(menu, "Slide3", 0f) };
        intro.continueButton = Child(menu, "ContinueButton", 0f).AddComponent<Button>();
        intro.audioSource = intro.gameObject.AddComponent<AudioSource>();
        intro.clickSound = Clip("clickSound");

        // Shell.OnTriggerEnter2D checks for the "Player" tag. With gravityScale 0, Simulate leaves
        // velocity.y alone; at the default scale of 1 it would lose 9.81 × 0.02 ≈ 0.196 each
        // frame.
        GameObject player = new GameObject("Player") { tag = "Player" };
        player.AddComponent<Rigidbody2D>().gravityScale = 0f;
        player.AddComponent<CircleCollider2D>();
        SpriteRenderer sprite = player.AddComponent<SpriteRenderer>();
        player.AddComponent<Animator>();
        Movement movement = player.AddComponent<Movement>();
        movement.movementSound = Clip("movementSound");
        movement.bubbleCollisionSound = Clip("bubbleCollisionSound");
        PlayerAbility ability = player.AddComponent<PlayerAbility>();
        ability.bubblePrefab = Bubble();
        // The spawn point is a child one unit along local x. Transform.position rotates that
        // offset by the player's rotation, so the point stays in front of the player as it turns.
        ability.bubbleSpawnPoint = Child(player, "BubbleSpawnPoint", 1f).transform;
        ability.bubbleSound = Clip("bubbleSound");
        PlayerHealthManager health = player.AddComponent<PlayerHealthManager>();
        health.livesUIText = new GameObject("LivesText").AddComponent<Text>();
        health.playerSprite = sprite;
        health.loseAllLivesSound = Clip("loseAllLivesSound");
        health.loseLifeSound = Clip("loseLifeSound");

        FishManager fishManager = new GameObject("FishManager").AddComponent<FishManager>();
        fishManager.fishPool = new[]
        {
            new FishManager.FishSpawnData { fishPrefab = Fish("Fish"), requiresPearls = false, spawnChance = 3f, fishSoundtrack = Clip("fishSoundtrack") },
            new FishManager.FishSpawnData { fishPrefab = Fish("Swordfish"), requiresPearls = false, spawnChance = 1f, fishSoundtrack = Clip("fishSoundtrack") },
            new FishManager.FishSpawnData { fishPrefab = Fish("PearlFish"), requiresPearls = true, pearlsNeeded = 2, fishSoundtrack = Clip("fishSoundtrack") }
        };
        fishManager.spawnArea = new GameObject("Fishes").transform;

        PearlManager pearlManager = new GameObject("PearlManager").AddComponent<PearlManager>();
        pearlManager.pearlCountText = new GameObject("PearlText").AddComponent<Text>();
        pearlManager.fishManager = fishManager;
        pearlManager.pearlThresholds = new[] { 2, 4 };

        ShellManager shellManager = new GameObject("ShellManager").AddComponent<ShellManager>();
        GameObject shell = new GameObject("Shell");
        // The shell and the player's collider both have radius 0.5, so they touch when their
        // centres are less than 1.0 apart. Because the shell is a trigger, Contact sends
        // OnTriggerEnter2D rather than OnCollisionEnter2D.
        Collider(shell, 0.5f, true);
        shell.AddComponent<Shell>();
        // MakePrefab runs after all components are added, because it only removes the object from
        // Engine.objects and does not undo earlier setup.
        shellManager.shellPrefab = Engine.MakePrefab(shell);
        shellManager.spawnArea = new GameObject("Shells").transform;
        shellManager.spawnChance = 50f;
    }

    private static void EndingScene()
    {
        MainCamera();
        GameObject button = new GameObject("TryAgainButton");
        TRYAGAIN tryAgain = button.AddComponent<TRYAGAIN>();
        tryAgain.audioSource = button.AddComponent<AudioSource>();
        tryAgain.clickSound = Clip("clickSound");
        // Program's click command invokes onClick, and this listener carries that call to
        // OnButtonClick.
        button.AddComponent<Button>().onClick.AddListener(tryAgain.OnButtonClick);
    }

    private static void MainCamera()
    {
        // Camera.main looks for this exact tag, and Look reads Camera.main.rect, so the camera
        // must be active and tagged.
        GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        camera.AddComponent<Aspect>();
        camera.AddComponent<ResolutionManager>();
    }

    private static GameObject Bubble()
    {
        GameObject bubble = new GameObject("Bubble") { tag = "PlayerBubble" };
        bubble.AddComponent<Rigidbody2D>().gravityScale = 0f;
        Collider(bubble, 0.3f, true);
        return Engine.MakePrefab(bubble);
    }

    /// <summary>
    /// A fish prefab; the Swordfish also gets its nose.
    /// </summary>
    private static GameObject Fish(string name)
    {
        GameObject fish = new GameObject(name) { tag = "Enemy" };
        fish.AddComponent<Rigidbody2D>().gravityScale = 0f;
        // Contact skips two colliders on the same object. Against the player's 0.5 circle, the 0.6
        // trigger reaches 1.1 and the 0.5 solid reaches 1.0. At a distance of 1.05 only
        // OnTriggerEnter2D fires; closer than 1.0, OnCollisionEnter2D follows.
        Collider(fish, 0.5f, false);
        Collider(fish, 0.6f, true);
        fish.AddComponent<Animator>();
        fish.AddComponent<FishMover>();
        BubbleFish bubbleFish = fish.AddComponent<BubbleFish>();
        bubbleFish.bubbleVisual = Child(fish, "BubbleVisual", 0f);
        // An inactive object fails activeInHierarchy, so FindObjectsOfType, Find and Contact all
        // skip it.
        bubbleFish.bubbleVisual.SetActive(false);
        bubbleFish.bubbleCaughtSound = Clip("bubbleCaughtSound");
        bubbleFish.bubblePoppedSound = Clip("bubblePoppedSound");
        if (name == "Swordfish")
        {
            // The nose is a separate child object, so Contact sends its trigger messages only to
            // SwordfishNose and not to the fish's scripts. MakePrefab recurses, so the nose leaves
            // the scene along with the fish.
            GameObject nose = Child(fish, "Nose", 1f);
            nose.AddComponent<SwordfishNose>();
            Collider(nose, 0.3f, true);
        }
        return Engine.MakePrefab(fish);
    }

    private static GameObject Child(GameObject parent, string name, float x)
    {
        GameObject child = new GameObject(name);
        // The parent is set first because the parent setter preserves world position. Setting
        // localPosition afterwards makes x an offset from the parent even when the parent is away
        // from the origin.
        child.transform.parent = parent.transform;
        child.transform.localPosition = new Vector3(x, 0f, 0f);
        return child;
    }

    private static void Collider(GameObject gameObject, float radius, bool isTrigger)
    {
        CircleCollider2D collider = gameObject.AddComponent<CircleCollider2D>();
        collider.radius = radius;
        collider.isTrigger = isTrigger;
    }

    /// <summary>
    /// 44100 samples at 44100 Hz gives a length of 1 s. A non-looping clip therefore reports
    /// isPlaying for 50 frames of 0.02 s after Play.
    /// </summary>
    private static AudioClip Clip(string name) => AudioClip.Create(name, 44100, 1, 44100, false);
}
