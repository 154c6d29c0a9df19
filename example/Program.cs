// Plays the engine's part for the game: registers the build list, builds each scene from the game's
// own classes with blank placeholder art, runs the frames and takes the mouse from typed commands.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// Register has to run first because Load indexes the build list; index 0 is the Main Menu.
Scenes.Register();
Engine.Load(0);
string line;
// Time passes only through wait; the loop ends when input runs out or Engine.quit is set.
while (!Engine.quit && (line = Console.ReadLine()) != null)
{
    // A blank line splits to an empty array, so FirstOrDefault gives null and case null skips it.
    string[] a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    switch (a.FirstOrDefault())
    {
        case "mouse": Input.mousePosition = new Vector3(float.Parse(a[1]), float.Parse(a[2]), 0); break;
        case "down": Input.leftButton = true; break;
        case "up": Input.leftButton = false; break;
        // Run rounds seconds / Time.deltaTime to whole frames, so a wait under half a frame runs
        // none.
        case "wait": Engine.Run(float.Parse(a[1])); break;
        case "click":
            // N counts from 1 among active objects with that name, in creation order, and defaults
            // to the first; past the end, or on an object without a Button, the result is null.
            // The listeners run at once, with no frame in between.
            Button button = Engine.Scene.Where(g => g.name == a[1]).ElementAtOrDefault(a.Length > 2 ? int.Parse(a[2]) - 1 : 0)?.GetComponent<Button>();
            if (button == null)
                Console.WriteLine("No button " + a[1]);
            else
                button.onClick.Invoke();
            break;
        case "look":
            // Lists active objects that have something to show, with tag and screen position; only
            // a Text adds its text.
            foreach (GameObject g in Engine.Scene.Where(g => g.GetComponent<SpriteRenderer>() || g.GetComponent<Image>() || g.GetComponent<Text>() || g.GetComponent<TrailRenderer>()))
            {
                Vector3 p = Camera.main.WorldToScreenPoint(g.transform.position);
                Console.WriteLine($"{g.name} [{g.tag}] ({p.x:0}, {p.y:0}) {g.GetComponent<Text>()?.text}");
            }
            break;
        case null: break;
        default: Console.WriteLine("Commands: mouse X Y, down, up, wait S, click NAME [N], look"); break;
    }
}

public static class Scenes
{
    /// <summary>
    /// Shared effect prefabs, remade by Effects at the start of every build; MenuFruit and Fruit
    /// copy these references, so Effects must run before them.
    /// </summary>
    static ParticleSystem burst;
    static GameObject splash, piece;

    /// <summary>
    /// Both levels use one builder, so build indices 1 and 2, the menu's level_0 and level_1, give
    /// the same scene.
    /// </summary>
    public static void Register() => Engine.Register(("Main Menu", MainMenu), ("Level 1", Level), ("Level 2", Level));

    /// <summary>
    /// x and y are world coordinates: the parent is set after the position, and setting it does not
    /// move the object.
    /// </summary>
    static GameObject Make(string name, float x, float y, Transform parent = null, string tag = "Untagged")
    {
        GameObject g = new GameObject(name) { tag = tag };
        g.transform.position = new Vector3(x, y, 0);
        g.transform.parent = parent;
        return g;
    }

    static Sprite Blank(string name) => new Sprite { name = name };

    static Text Label(string name, string text, float x, float y, Transform parent = null)
    {
        Text label = Make(name, x, y, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static void Button(string name, float x, float y, Transform parent, Action onClick)
    {
        GameObject g = Label(name, name, x, y, parent).gameObject;
        g.AddComponent<Image>();
        g.AddComponent<Button>().onClick.AddListener(onClick);
    }

    // The effects that every fruit shares: the burst, the splash and the cut piece.
    static void Effects()
    {
        // Prefab takes each effect out of the scene, so it neither runs nor shows in look; only
        // Instantiated copies do.
        burst = Engine.Prefab(new GameObject("Burst")).AddComponent<ParticleSystem>();
        splash = Engine.Prefab(new GameObject("Splash"));
        splash.AddComponent<SpriteRenderer>().sprite = Blank("Splash");
        splash.AddComponent<SplashInfo>();
        // The piece gets no sprite here; GetCuts gives each copy its own.
        piece = Engine.Prefab(new GameObject("Piece"));
        piece.AddComponent<SpriteRenderer>();
        piece.AddComponent<Rigidbody2D>();
        piece.AddComponent<Collider2D>();
        piece.AddComponent<DestroyCut>();
    }

    /// <summary>
    /// Both AudioSources sit on one object, where GetComponent finds only the first, so they are
    /// handed out through out parameters.
    /// </summary>
    static Camera MainCamera(out AudioSource audioCut, out AudioSource bombBlast)
    {
        GameObject g = Make("Main Camera", 0, 0, null, "MainCamera");
        audioCut = g.AddComponent<AudioSource>();
        bombBlast = g.AddComponent<AudioSource>();
        MouseUI mouse = g.AddComponent<MouseUI>();
        mouse.audioCut = audioCut;
        mouse.bombBlast = bombBlast;
        return g.AddComponent<Camera>();
    }

    static void Slicer()
    {
        SpriteSlicer slicer = Make("SpriteSlicer", 0, 0).AddComponent<SpriteSlicer>();
        // The last two names match the Fire Trail and Ice Trail shop items.
        slicer.psTrail = new[] { "Trail", "Fire Trail", "Ice Trail" }.Select(n => Engine.Prefab(new GameObject(n))).ToArray();
        foreach (GameObject trail in slicer.psTrail)
            trail.AddComponent<TrailRenderer>();
    }

    /// <summary>
    /// The outer object has no Rigidbody2D, so it stays put; the child Sprite has one without
    /// gravity, so it does not fall. The two cut sprites match maxCuts of 2.
    /// </summary>
    static FruitUI MenuFruit(string name, string tag, float x, float y, Transform parent, Color color)
    {
        GameObject g = Make(name, x, y, parent, tag);
        g.AddComponent<SpriteRenderer>().sprite = Blank(name);
        g.AddComponent<Collider2D>();
        GameObject rotate = Make(name + " Sprite", x, y, g.transform);
        rotate.AddComponent<Rigidbody2D>().gravityScale = 0;
        FruitUI fruit = g.AddComponent<FruitUI>();
        fruit.nameButton = name;
        fruit.objectRotate = rotate;
        fruit.parentRot = g.transform;
        fruit.maxCuts = 2;
        fruit.spriteCut = new[] { Blank(name + " Top"), Blank(name + " Bottom") };
        fruit.cut = piece;
        fruit.psEffect = burst;
        fruit.splashFruit = splash;
        fruit.colorFruit = color;
        if (tag == "Bomb")
            g.AddComponent<BombInformation>().psBlast = burst;
        return fruit;
    }

    static GameObject Flying(string name, string tag = "Untagged")
    {
        // Make adds the object to the scene and Prefab takes it straight out, so only copies run.
        GameObject g = Engine.Prefab(Make(name, 0, 0, null, tag));
        g.AddComponent<SpriteRenderer>().sprite = Blank(name);
        g.AddComponent<Rigidbody2D>();
        g.AddComponent<Collider2D>();
        return g;
    }

    /// <summary>
    /// Each slice takes one health point, so the default fruit dies to one slice and the boss, at
    /// 20, to twenty.
    /// </summary>
    static FruitInformation Fruit(string name, Color color, int maxHealth = 1)
    {
        FruitInformation fruit = Flying(name).AddComponent<FruitInformation>();
        fruit.maxHealth = maxHealth;
        fruit.colorFruit = color;
        fruit.psEffect = burst;
        fruit.splashFruit = splash;
        fruit.cut = piece;
        // GetCuts sends even-indexed pieces left and odd ones right, so Left must come first.
        fruit.spriteCut = new[] { Blank(name + " Left"), Blank(name + " Right") };
        return fruit;
    }

    static Shop.Item Item(string name, string keySave, int numeberSave, int price, int saveRoom = 1)
        => new Shop.Item { nameItem = name, imgButton = Blank(name), keySave = keySave, numeberSave = numeberSave, price = price, saveRoom = saveRoom };

    static void MainMenu()
    {
        Effects();
        MainCamera(out _, out _);
        Slicer();
        GameObject g = Make("Menu", 0, 0);
        MainMenu menu = g.AddComponent<MainMenu>();
        Shop shop = g.AddComponent<Shop>();
        g.AddComponent<CoinsStore>();
        menu.level_0 = 1;
        menu.level_1 = 2;
        menu.uiSprites = Make("Fruits", 0, 0);
        Transform fruits = menu.uiSprites.transform;
        menu.fruitSprite = new[]
        {
            MenuFruit("Level_0", "Level", -4, 0, fruits, Color.green),
            MenuFruit("Level_1", "Level", -1.5f, 0, fruits, Color.red),
            MenuFruit("Store", "Store", 1.5f, 0, fruits, Color.cyan),
            MenuFruit("Credits", "Credits", 4, 0, fruits, new Color(1, 1, 0)),
            MenuFruit("Bomb", "Bomb", 0, -3, fruits, Color.red),
        };
        Text title = Label("Title", "Fruit Slicing", 0, 3.5f);
        GameObject fade = Make("Fade", 0, 0, title.transform);
        fade.AddComponent<Image>();
        ImageEffect effect = fade.AddComponent<ImageEffect>();
        effect.curve = new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 0));
        effect.playOnAwake = true;
        menu.uiHide = new[] { title.gameObject };

        // One panel is both the menu's store screen and the shop's; the Coins label and Back
        // button sit under it.
        menu.uiStore = shop.uiShop = Make("Store", 0, 0);
        shop.parent = menu.uiStore.transform;
        shop.textCoins = Label("Coins", "", 0, 4, shop.parent);
        // The template's ButtonInfo points at components on its own object, so Instantiate remaps
        // them onto each copy.
        GameObject item = Engine.Prefab(Make("Item", 0, 1));
        shop.templeButton = item.AddComponent<ButtonInfo>();
        shop.templeButton.imgButton = item.AddComponent<Image>();
        shop.templeButton.textPrice = item.AddComponent<Text>();
        shop.templeButton.button = item.AddComponent<Button>();
        shop.items = new[]
        {
            Item("Fire Trail", "Trail", 1, 20),
            Item("Ice Trail", "Trail", 1, 30, 2),
            Item("Free Fruit", "FreeFruit", 1, 0),
            Item("Timer Fruit", "SuperFruit", 1, 10),
            Item("Slow Fruit", "SuperFruit", 2, 15),
            Item("Killer Fruit", "SuperFruit", 3, 25),
        };
        // The chain passes true from right to left: Free Fruit gets isFree, and Fire Trail and Ice
        // Trail get selectedSystem.
        shop.items[0].selectedSystem = shop.items[1].selectedSystem = shop.items[2].isFree = true;
        Button("Back", 0, -4, shop.parent, menu.ActiveButtons);
        // The panel is hidden before the build ends, so Load's wake pass skips it and its
        // behaviours get Awake only when it is shown; the credits panel works the same way.
        menu.uiStore.SetActive(false);

        menu.uiCredits = Make("Credits Panel", 0, 0);
        UIManager ui = menu.uiCredits.AddComponent<UIManager>();
        Label("Thanks", "Made with blank art", 0, 2, menu.uiCredits.transform);
        Button("Link", 0, 1, menu.uiCredits.transform, () => ui.OpenURL("https://example.com/fruit-slicing"));
        Button("Play", 0, 0, menu.uiCredits.transform, ui.ApplyNextLevel);
        Button("Back", 0, -4, menu.uiCredits.transform, menu.ActiveButtons);
        menu.uiCredits.SetActive(false);
    }

    static void Level()
    {
        Effects();
        GameObject g = Make("GameManager", 0, 0);
        GameManager game = g.AddComponent<GameManager>();
        game.scoreManager = g.AddComponent<ScoreManager>();
        game.cam = MainCamera(out AudioSource audioCut, out AudioSource bombBlast);
        // Only MouseController handles the mouse in a round; MouseUI stays on the camera,
        // disabled.
        game.cam.GetComponent<MouseUI>().enabled = false;
        MouseController mouse = game.cam.gameObject.AddComponent<MouseController>();
        mouse.audioCut = audioCut;
        mouse.bombBlast = bombBlast;
        game.timer = 30;
        game.textScore = Label("Score", "", -5, 4.5f);
        game.textTimer = Label("Timer", "", 0, 4.5f);
        // Written in the same "x" + lives form that FruitInformation uses after a miss.
        game.X = Label("X", "x3", -5, 3.8f);
        game.imageScore = Make("Last Fruit", -6, 4.5f).AddComponent<Image>();
        Slicer();

        FruitManager manager = Make("FruitManager", 0, -6).AddComponent<FruitManager>();
        manager.timeFruit = 1;
        manager.timeWava = 3;
        manager.fruits = new[] { Fruit("Apple", Color.red), Fruit("Lime", Color.green), Fruit("Orange", new Color(1, 0.5f, 0)) }
            .Select(f => f.transform).ToArray();
        GameObject bomb = Flying("Bomb", "Bomb");
        bomb.AddComponent<BombInformation>().psBlast = burst;
        manager.bomb = bomb.transform;
        FruitInformation boss = Fruit("Boss", Color.red, 20);
        boss.gameObject.AddComponent<BossFruit>();
        manager.boosFruit = new[] { boss.transform };
        // Each super fruit sets one flag, which FruitInformation.RunStoreFunction checks when it
        // is cut.
        FruitInformation timer = Fruit("Timer Fruit", Color.cyan), slow = Fruit("Slow Fruit", Color.cyan), killer = Fruit("Killer Fruit", Color.cyan);
        timer.isFruitTimer = slow.isFruitSlow = killer.isFruitKiller = true;
        manager.superFruitsTimer = timer.transform;
        manager.superFruitSlow = slow.transform;
        manager.supetFruitKiller = killer.transform;
        // Five spawn points at y -6, each tilted by twice its x in degrees: x -4 gives -8, and x 0
        // stays upright.
        manager.points = new[] { -4f, -2f, 0f, 2f, 4f }.Select(x => Make("Point", x, -6, manager.transform).transform).ToArray();
        foreach (Transform point in manager.points)
            point.eulerAngles = new Vector3(0, 0, point.position.x * 2);

        // A trigger 40 by 2 centred at y -9. By the stub's box test, a size-1 fruit touches it
        // once its centre is within 1.5 of that, so at y -7.5 on the way down, and
        // FruitInformation then takes a life.
        Collider2D dead = Make("Dead", 0, -9, null, "Dead").AddComponent<Collider2D>();
        dead.isTrigger = true;
        dead.size = new Vector2(40, 2);
        Text highScore = Label("HighScore", "", 5, -4.5f);
        highScore.gameObject.AddComponent<LoadHighScore>().HighScore = highScore;

        GameObject end = Make("Exit", 0, 0);
        Exit exit = end.AddComponent<Exit>();
        Restart restart = end.AddComponent<Restart>();
        exit.fruitSprite = new[] { MenuFruit("Quit", "Bomb", 6, 4, end.transform, Color.red) };
        Button("Restart", -6, -4.5f, end.transform, restart.nextLevel);
        Button("Again", -4, -4.5f, end.transform, exit.ActiveButtons);
    }
}
