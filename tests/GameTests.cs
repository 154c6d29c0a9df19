// One short test a job, through the scenes that the example builds from the game's own classes.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

// The engine's state is static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    public GameTests()
    {
        // xUnit builds a new GameTests for each test, so every test gets this file freshly
        // deleted, and any key it has not set reads as 0 through PlayerPrefs.GetInt.
        string prefs = Path.Combine(Path.GetTempPath(), $"fruit-prefs-{Environment.ProcessId}.txt");
        Environment.SetEnvironmentVariable("PLAYERPREFS", prefs);
        File.Delete(prefs);
        // Cleared here so a test that stopped while a Press or Swipe held the button cannot leave
        // it down for the next test.
        Input.leftButton = false;
        Scenes.Register();
    }

    static GameObject Find(string name) => Engine.Scene.FirstOrDefault(g => g.name == name);
    static int Count(string name) => Engine.Scene.Count(g => g.name == name);
    static Text Label(string name) => Find(name).GetComponent<Text>();
    /// <summary>
    /// n counts from 1 among objects of that name in scene order, so Click("Item", 4) presses the
    /// fourth Item; ElementAt throws if there are fewer.
    /// </summary>
    static void Click(string name, int n = 1) => Engine.Scene.Where(g => g.name == name).ElementAt(n - 1).GetComponent<Button>().onClick.Invoke();
    static Vector3 Pixel(Vector3 world) => Camera.main.WorldToScreenPoint(world);

    // Holds the button down over an object for two frames, as MouseUI needs.
    static void Press(string name)
    {
        Input.mousePosition = Pixel(Find(name).transform.position);
        Input.leftButton = true;
        Engine.Run(2 / 60f);
        Input.leftButton = false;
    }

    // Presses the mouse and moves it onto a point, by the given pixels in one frame.
    static void Swipe(Vector3 world, float pixels = 40)
    {
        // The first frame runs with the button up, so Input records the start point; the second
        // frame moves by exactly `pixels` with the button down. With 40 pixels GetAxisRaw("Mouse
        // X") reads 40 * 0.1 = 4 in that frame, and with 5 pixels it reads 0.5.
        Input.mousePosition = Pixel(world) - new Vector3(pixels, 0, 0);
        Engine.Frame();
        Input.leftButton = true;
        Input.mousePosition = Pixel(world);
        Engine.Frame();
        Input.leftButton = false;
    }

    static void QuitsOneSecondLater()
    {
        // Checking at 0.9 s and again at 1.1 s brackets a delay of about one second, so a quit
        // that is immediate or too late fails one of the two asserts.
        Engine.Run(0.9f);
        Assert.False(Engine.quit);
        Engine.Run(0.2f);
        Assert.True(Engine.quit);
    }

    static FruitManager Level()
    {
        Engine.Load(1);
        FruitManager manager = Object.FindObjectOfType<FruitManager>();
        // Disabled before the first frame so the level spawns nothing of its own; each test then
        // places its fruit with Hold or Instantiate and can count the results exactly.
        manager.enabled = false;
        Engine.Frame();
        return manager;
    }

    static FruitInformation Hold(Transform prefab, float x, float y)
    {
        GameObject fruit = Object.Instantiate(prefab.gameObject, new Vector3(x, y, 0), Quaternion.identity);
        // With zero gravity the fruit stays at (x, y), so a later Swipe aimed at its position
        // still lands on it.
        fruit.GetComponent<Rigidbody2D>().gravityScale = 0;
        return fruit.GetComponent<FruitInformation>();
    }

    [Fact]
    public void MenuFruitCutShowsBurstTintedSplashAndPiecesThenHides()
    {
        Engine.Load(0);
        FruitUI fruit = Find("Credits").GetComponent<FruitUI>();
        Press("Credits");
        Assert.False(fruit.gameObject.activeSelf);
        Assert.Equal(1, Count("Burst"));
        Assert.Equal(2, Count("Piece"));
        SpriteRenderer splash = Find("Splash").GetComponent<SpriteRenderer>();
        // Only the RGB channels are compared, because the splash alpha is expected to fade: after
        // one second it should sit between 0.45 and 0.5, and both pieces and splash should be gone
        // after three seconds.
        Assert.Equal((fruit.colorFruit.r, fruit.colorFruit.g, fruit.colorFruit.b), (splash.color.r, splash.color.g, splash.color.b));
        Engine.Run(1);
        Assert.InRange(splash.color.a, 0.45f, 0.5f);
        Engine.Run(2);
        Assert.Equal(0, Count("Piece") + Count("Splash"));
    }

    [Theory]
    [InlineData("Level_0", 1)]
    [InlineData("Level_1", 2)]
    public void LevelFruitLoadsItsLevelHalfASecondLater(string fruit, int level)
    {
        Engine.Load(0);
        Press(fruit);
        // The level switch is expected at 0.5 s, which these checks bracket: the menu is still
        // loaded at 0.4 s and the level at 0.6 s.
        Engine.Run(0.4f);
        Assert.Equal(0, Application.loadedLevel);
        Engine.Run(0.2f);
        Assert.Equal(level, Application.loadedLevel);
    }

    [Fact]
    public void StoreAndCreditsFruitOpenTheirPanelsAndBackRestoresTheMenu()
    {
        Engine.Load(0);
        Press("Store");
        Assert.Null(Find("Fruits"));
        Assert.NotNull(Find("Coins"));
        Click("Back");
        Assert.Null(Find("Coins"));
        Press("Credits");
        Assert.Null(Find("Title"));
        Assert.NotNull(Find("Link"));
        Click("Back");
        Assert.Null(Find("Link"));
        Assert.NotNull(Find("Title"));
        Assert.True(Find("Credits").activeSelf);
    }

    [Fact]
    public void MenuBombQuitsAfterASecond()
    {
        Engine.Load(0);
        Press("Bomb");
        QuitsOneSecondLater();
    }

    [Fact]
    public void StoreSellsForBankedCoinsOnlyWhenThereAreEnough()
    {
        PlayerPrefs.SetInt("HighScore", 25);
        Engine.Load(0);
        Press("Store");
        Assert.Equal("Coins: $25", Label("Coins").text);
        // The third Item label is read straight away, since the Label helper only ever returns the
        // first object with a name.
        Assert.Equal("Free", Engine.Scene.Where(g => g.name == "Item").ElementAt(2).GetComponent<Text>().text);
        // At 25 banked coins the first item is bought: the coins drop to 5, so it costs 20, and
        // the same number is saved back to HighScore. The fourth item is then refused at 5 coins,
        // leaving both the label and SuperFruit1 unchanged.
        Click("Item", 1);
        Assert.Equal("Coins: $5", Label("Coins").text);
        Assert.Equal(5, PlayerPrefs.GetInt("HighScore"));
        Assert.Equal(1, PlayerPrefs.GetInt("Trail1"));
        Assert.Equal("Selected", Label("Item").text);
        Click("Item", 4);
        Assert.Equal("Coins: $5", Label("Coins").text);
        Assert.Equal(0, PlayerPrefs.GetInt("SuperFruit1"));

        GameObject bank = new GameObject("Bank");
        // The object stays inactive while deleteHighScore is set, so the flag is already true when
        // activation runs the component's setup. The checks then expect both the bank and the
        // saved HighScore to be 0.
        bank.SetActive(false);
        CoinsStore store = bank.AddComponent<CoinsStore>();
        store.deleteHighScore = true;
        bank.SetActive(true);
        Assert.Equal(0, store.HighCoins);
        Assert.Equal(0, PlayerPrefs.GetInt("HighScore"));
    }

    [Fact]
    public void TrailBoughtInTheStoreIsPutUpInTheLevelAndFollowsTheMouse()
    {
        PlayerPrefs.SetInt("HighScore", 30);
        Engine.Load(0);
        Press("Store");
        Click("Item", 2);
        Level();
        TrailRenderer trail = Object.FindObjectOfType<TrailRenderer>();
        Assert.Equal("Ice Trail", trail.name);
        Swipe(new Vector3(2, 1, 0));
        // Both coordinates are rounded to two places because Pixel converts world to screen and
        // Input converts back, which divides and then multiplies by the camera's unit and leaves
        // float error.
        Assert.Equal((2f, 1f), ((float)Math.Round(trail.transform.position.x, 2), (float)Math.Round(trail.transform.position.y, 2)));
    }

    [Fact]
    public void CreditsLinkOpensItsAddressAndPlayLoadsTheNextLevel()
    {
        Engine.Load(0);
        Press("Credits");
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        // Application.OpenURL in the stub only writes "Opened " and the address to the console.
        // Console.Out is therefore swapped for a StringWriter to capture that line, and it is
        // restored before the assert.
        Console.SetOut(output);
        Click("Link");
        Console.SetOut(console);
        Assert.StartsWith("Opened https://", output.ToString());
        Click("Play");
        // One frame runs before the check, because the load goes through Engine.Request rather
        // than taking effect inside the Click.
        Engine.Frame();
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void TitleImageFadesAlongItsCurveAndHidesAtTheEnd()
    {
        Engine.Load(0);
        Image fade = Find("Fade").GetComponent<Image>();
        Engine.Run(0.5f);
        // Halfway through the curve the alpha should be near 0.5, and by 1.05 s the image should
        // be hidden.
        Assert.InRange(fade.color.a, 0.45f, 0.55f);
        Engine.Run(0.55f);
        Assert.False(fade.gameObject.activeSelf);
    }

    [Fact]
    public void RoundClockCountsDownFromGreenToRedAndLoadsLevelTwo()
    {
        Engine.Load(1);
        Object.FindObjectOfType<FruitManager>().enabled = false;
        GameManager game = GameManager.instance;
        // With the clock at 2, one second later the text reads "Timer: 1" and red is near 0.5,
        // halfway between green and red. The level-two load is expected once the clock runs out
        // after another second.
        game.timer = 2;
        Engine.Frame();
        Assert.Equal("Timer: 2", game.textTimer.text);
        Assert.True(game.textTimer.color.g > 0.95f);
        Engine.Run(1);
        Assert.Equal("Timer: 1", game.textTimer.text);
        Assert.InRange(game.textTimer.color.r, 0.45f, 0.55f);
        Engine.Run(1);
        Assert.Equal(2, Application.loadedLevel);
    }

    [Fact]
    public void FruitManagerShootsFruitWavesBombsBoughtSuperFruitAndTheBoss()
    {
        PlayerPrefs.SetInt("SuperFruit2", 1);
        Engine.Load(1);
        FruitManager manager = Object.FindObjectOfType<FruitManager>();
        string[] fruit = manager.fruits.Select(f => f.name).ToArray();
        Engine.Frame();
        // Single fails if the first frame shot more or fewer than one fruit, so this also checks
        // that exactly one fruit leaves per frame at the start.
        GameObject shot = Engine.Scene.Single(g => fruit.Contains(g.name));
        Assert.Contains(manager.points, p => Math.Abs(p.position.x - shot.transform.position.x) < 0.1f);
        Assert.True(shot.GetComponent<Rigidbody2D>().velocity.y > 12);
        // With SuperFruit2 bought, the opening frame is expected to bring one Bomb and one Slow
        // Fruit, but neither of the other two super fruit.
        Assert.Equal((1, 1, 0, 0), (Count("Bomb"), Count("Slow Fruit"), Count("Timer Fruit"), Count("Killer Fruit")));

        // Raising the score to 5 is expected to make the next waves larger: 4 or 5 fruit are on
        // screen 1.1 s later.
        GameManager.instance.scoreManager.score = 5;
        Engine.Run(1.1f);
        Assert.InRange(Engine.Scene.Count(g => fruit.Contains(g.name)), 4, 5);

        GameManager.instance.enabled = false;
        GameManager.instance.timer = 0;
        Engine.Frame();
        Assert.Equal(1, Count("Boss"));
        // Every object with a Rigidbody2D is counted as a shot. While the Boss is out, the count
        // must not grow over three seconds, so no new fruit are launched.
        int shots = Engine.Scene.Count(g => g.GetComponent<Rigidbody2D>());
        Engine.Run(3);
        Assert.Equal(1, Count("Boss"));
        Assert.True(Engine.Scene.Count(g => g.GetComponent<Rigidbody2D>()) <= shots);
    }

    [Fact]
    public void FastSwipeCutsAndScoresAFruitButASlowDragDoesNot()
    {
        FruitManager manager = Level();
        FruitInformation fruit = Hold(manager.fruits[0], 0, 0);
        // The 5-pixel drag must leave maxHealth at 1, while the 40-pixel swipe that follows must
        // remove the fruit and leave two pieces.
        Swipe(fruit.transform.position, 5);
        Assert.Equal(1, fruit.maxHealth);
        Swipe(fruit.transform.position);
        Assert.True(fruit == null);
        Assert.Equal(2, Count("Piece"));
        GameManager game = GameManager.instance;
        Assert.Equal("Score: 1", game.textScore.text);
        // The fruit's fields are still read after it is cut, to check that the score text and
        // image copied its colour and sprite.
        Assert.Equal(fruit.colorFruit, game.textScore.color);
        Assert.Equal(fruit.GetComponent<SpriteRenderer>().sprite, game.imageScore.sprite);
    }

    [Fact]
    public void MissesCostLivesAndTheLastEndsTheRoundBankingTheScoreOnce()
    {
        PlayerPrefs.SetInt("HighScore", 10);
        FruitManager manager = Level();
        GameManager game = GameManager.instance;
        for (int i = 0; i < 4; i++)
        {
            Object.Instantiate(manager.fruits[0].gameObject, new Vector3(0, -9, 0), Quaternion.identity);
            Engine.Frame();
            // Each fruit dropped at y = -9 is expected to cost a life. The round is still on after
            // the first two misses and over from the third, and the fourth is dropped after game
            // over.
            Assert.Equal(i < 2, !game.gameOver);
        }
        Assert.Equal("x0", game.X.text);
        Engine.Run(0.9f);
        Assert.True(game.cam.GetComponent<MouseController>().enabled);
        Engine.Run(0.2f);
        Assert.False(game.cam.GetComponent<MouseController>().enabled);
        Assert.True(game.cam.GetComponent<MouseUI>().enabled);
        // Expecting 11 from the saved 10 checks that banking ran a single time, even though a
        // fourth fruit was missed after game over.
        Assert.Equal(11, PlayerPrefs.GetInt("HighScore"));
    }

    [Fact]
    public void SlicedBombEndsTheRound()
    {
        FruitManager manager = Level();
        GameObject bomb = Object.Instantiate(manager.bomb.gameObject, new Vector3(0, 0, 0), Quaternion.identity);
        bomb.GetComponent<Rigidbody2D>().gravityScale = 0;
        Swipe(bomb.transform.position);
        Assert.True(GameManager.instance.gameOver);
    }

    [Fact]
    public void SuperFruitAddTimeStopTheClockOrCutEveryFruitButTheBoss()
    {
        FruitManager manager = Level();
        GameManager game = GameManager.instance;
        float timer = game.timer;
        Hold(manager.superFruitsTimer, 0, 0).maxHealth = 0;
        Engine.Frame();
        // The Timer super fruit must add between 1.9 and 4 seconds to the clock.
        Assert.InRange(game.timer - timer, 1.9f, 4);

        Hold(manager.superFruitSlow, 0, 0).maxHealth = 0;
        Engine.Frame();
        timer = game.timer;
        Engine.Run(2.9f);
        // After the Slow super fruit the clock must hold still for about three seconds: it is
        // unchanged at 2.9 s and lower by 3.1 s.
        Assert.Equal(timer, game.timer);
        Engine.Run(0.2f);
        Assert.True(game.timer < timer);

        FruitInformation apple = Hold(manager.fruits[0], -2, 0), boss = Hold(manager.boosFruit[0], 2, 0);
        int score = game.scoreManager.score;
        Hold(manager.supetFruitKiller, 0, 0).maxHealth = 0;
        Engine.Run(2 / 60f);
        Assert.True(apple == null);
        Assert.False(boss == null);
        // The Killer super fruit must remove the apple but not the Boss, and it must raise the
        // score by exactly two.
        Assert.Equal(score + 2, game.scoreManager.score);
    }

    [Fact]
    public void BossHoversWhileTheCameraZoomsAndIsCutFourSecondsLater()
    {
        FruitManager manager = Level();
        FruitInformation boss = Hold(manager.boosFruit[0], 0, -6);
        Rigidbody2D body = boss.GetComponent<Rigidbody2D>();
        Engine.Run(4.5f);
        Assert.False(boss == null);
        // Gravity and an upward speed of 10 are given back so the Boss moves. Within two seconds
        // its gravity is expected to be zeroed, the Boss held above y = -3, and the camera zoomed
        // to a size of about 3.
        body.gravityScale = 1;
        body.velocity = new Vector2(0, 10);
        Engine.Run(2);
        Assert.Equal(0, body.gravityScale);
        Assert.True(boss.transform.position.y > -3);
        Assert.InRange(Camera.main.orthographicSize, 3, 3.1f);
        Engine.Run(2.2f);
        Assert.False(boss == null);
        // Summing the runs, the Boss is still there at 8.7 s and cut by 9 s, with two pieces left
        // behind.
        Engine.Run(0.3f);
        Assert.True(boss == null);
        Assert.Equal(2, Count("Piece"));
    }

    [Fact]
    public void EndPanelShowsTheScoreQuitsOnlyOnceQuitIsCutAndRestartLoadsTheMenu()
    {
        Level();
        Engine.Run(1.5f);
        Assert.False(Engine.quit);
        // The end-panel label uses "Score:" with no space, unlike the round's "Score: 1", and it
        // reads 0 because nothing was cut.
        Assert.Equal("Score:0", Label("HighScore").text);
        GameManager.instance.gameOver = true;
        Engine.Run(1.1f);
        Press("Quit");
        QuitsOneSecondLater();
        Click("Restart");
        // One frame runs so the Restart load can take effect before loadedLevel is checked for the
        // menu.
        Engine.Frame();
        Assert.Equal(0, Application.loadedLevel);
    }
}
