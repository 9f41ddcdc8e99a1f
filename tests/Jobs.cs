/*
 * Plays each scene through Host.Load and Host.Do the way a console user would, then checks the
 * printed screen, object positions and component fields against exact numbers, so timings in the
 * scripts and step counts in Host both matter. Loading a scene clears PlayerLoop's objects,
 * invokes and clock. PlayerPrefs lives in a file and Advertisement listeners in a static list, so
 * both carry over from one test to the next.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MenuTests
{
    [Fact]
    public void ShowsTheSavedHighScore()
    {
        PlayerPrefs.SetInt("HighScore", 42);
        Assert.Contains("highscore: 42\n", Host.Load(0));
    }

    [Fact]
    public void StartGoesToTheRun()
    {
        Host.Load(0);
        Assert.StartsWith("scene 1\n", Host.Do("click start"));
    }

    [Fact]
    public void EscapeQuits()
    {
        Host.Load(0);
        Host.Do("key escape");
        Assert.True(Application.hasQuit);
    }
}

public class RunTests
{
    static NewBehaviourScript Game => GameObject.Find("player").GetComponent<NewBehaviourScript>();

    static NewBehaviourScript Started()
    {
        Host.Load(1);
        // 255 steps, past the start countdown, so input takes effect from here on.
        Host.Do("wait 5.1");
        return Game;
    }

    static string OutOfBounds()
    {
        // Four left taps at one unit each, as the lane test shows, aim for x -4 from the middle;
        // callers expect the game to be over within the following 0.1 seconds.
        for (int i = 0; i < 4; i++) Host.Do("tap left");
        return Host.Do("wait 0.1");
    }

    [Fact]
    public void CountdownThenScoreAndSecondsCount()
    {
        Host.Load(1);
        Host.Do("tap right");
        // During the countdown input does nothing: after a tap right and a swipe up the player is
        // still at the start, with no animation state.
        Assert.Contains("player: (0.00, 0.60, -42.00) \n", Host.Do("swipe up"));
        var screen = Host.Do("wait 5");
        Assert.Contains("startTimer: G0!\n", screen);
        // The score then drops one a second while sec counts up: 30 when play starts, then 27 and
        // 3 after another three seconds.
        Assert.Contains("ScoreText: 30\n", screen);
        screen = Host.Do("wait 3");
        Assert.Contains("ScoreText: 27\n", screen);
        Assert.Contains("sec: 3\n", screen);
        Assert.DoesNotContain("startTimer", screen);
    }

    [Fact]
    public void TapsChangeLaneAndTheCameraFollowsUntilTheEdge()
    {
        Started();
        Assert.Contains("player: (1.00, 0.60, -42.00) teliport\n", Host.Do("tap right"));
        Assert.Equal(0.92f, GameObject.Find("camera").transform.position.x, 3);
        Assert.Contains("player: (0.00, 0.60, -42.00) moveRight\n", Host.Do("tap left"));
        var screen = OutOfBounds();
        Assert.Contains("startTimer: GameOver\n", screen);
        Assert.Contains("buttons: retry menu\n", screen);
        // Once the game is over the high score is not written again: a value stored afterwards
        // survives 0.1 more seconds.
        PlayerPrefs.SetInt("HighScore", -1);
        Host.Do("wait 0.1");
        Assert.Equal(-1, PlayerPrefs.GetInt("HighScore", 0));
    }

    [Fact]
    public void SwipesJumpFromTheGroundOnlyAndCrouch()
    {
        var rb = Started().rb;
        Assert.Contains("player: (0.00, 0.60, -42.00) crowch\n", Host.Do("swipe down"));
        Host.Do("swipe up");
        Host.Do("wait 0.2");
        Assert.True(rb.position.y > 1);
        // A swipe up in the air (y above 1) crouches and sends the player down faster than -5
        // instead of jumping again.
        Assert.Contains(" crowch\n", Host.Do("swipe up"));
        Assert.True(rb.velocity.y < -5);
        Host.Do("wait 1");
        Assert.Contains("player: (0.00, 0.60, -42.00) jump\n", Host.Do("swipe up"));
    }

    [Fact]
    public void ObstaclesAndCollectorsComeAndGo()
    {
        Host.Load(1);
        Host.Do("wait 2.1");
        var wave = PlayerLoop.objects.Where(o => o.transform.position.z > 50).ToList();
        // The first wave beyond z 50, in PlayerLoop.objects order: seven obstacles at x -3 to 3
        // and an eighth at x -17, whose tag isn't checked.
        Assert.Equal(new[] { -3f, -2f, -1f, 0f, 1f, 2f, 3f, -17f }, wave.Select(o => MathF.Round(o.transform.position.x)));
        var obstacles = new[] { "box", "duck1", "duck2", "jumper" };
        Assert.All(wave.Take(7), o => Assert.Contains(o.tag, obstacles));
        var z = wave[0].transform.position.z;
        Host.Do("wait 3");
        Assert.Equal(14, PlayerLoop.objects.Count(o => obstacles.Contains(o.tag)));
        Assert.InRange(wave[0].transform.position.z, z - 34, z - 32);
        Assert.Single(PlayerLoop.objects, o => o.CompareTag("collector"));
        Host.Do("wait 17");
        Assert.DoesNotContain(wave, PlayerLoop.objects.Contains);
    }

    [Fact]
    public void HittingAnObstacleEndsTheGameAndABetterTimeIsTheHighScore()
    {
        PlayerPrefs.SetInt("HighScore", 0);
        Host.Load(1);
        // No input for 16 seconds; the test relies on an obstacle reaching the player in the
        // middle lane in that time.
        var screen = Host.Do("wait 16");
        Assert.Contains("startTimer: GameOver\n", screen);
        Assert.Contains(" dead anime\n", screen);
        Assert.Contains("buttons: retry menu respawn\n", screen);
        Assert.True(Game.crash.isPlaying && Game.p.isPlaying);
        var survived = Game.sec.text;
        Assert.NotEqual("0", survived);
        // The seconds survived become the menu's high score, and a shorter second game leaves it
        // as it was.
        Assert.Contains($"highscore: {survived}\n", Host.Do("click menu"));

        Host.Do("click start");
        Host.Do("wait 5.1");
        OutOfBounds();
        Assert.Contains($"highscore: {survived}\n", Host.Do("click menu"));
    }

    [Fact]
    public void ACollectorGivesFivePoints()
    {
        var game = Started();
        var collector = GameObject.Find("spawner").GetComponent<randoemgenobs>().collector;
        // Two units in front of the player, z -40 against -42; the test expects the two to touch
        // within half a second.
        var copy = UnityEngine.Object.Instantiate(collector, new Vector3(0, 0.79f, -40), collector.transform.rotation);
        var health = game.health;
        Host.Do("wait 0.5");
        // Five for the collector less 0.5 for the half second of play: health + 4.5, within 0.05.
        Assert.InRange(game.health, health + 4.45f, health + 4.55f);
        Assert.DoesNotContain(copy, PlayerLoop.objects);
        Assert.True(game.pointCollectionSound.isPlaying);
    }

    [Fact]
    public void ScoreReachingZeroEndsTheGame()
    {
        Started().health = 0.5f;
        var screen = Host.Do("wait 1");
        Assert.Contains("startTimer: GameOver\n", screen);
        Assert.Contains("buttons: retry menu respawn\n", screen);
        Assert.False(Game.mainmusic.isPlaying);
    }

    [Fact]
    public void RetryReloadsAndMenuOrEscapeGoBack()
    {
        Started();
        OutOfBounds();
        // Retry rebuilds scene 1: the player is back at the start and the countdown reads 6.
        Assert.Contains("scene 1\nplayer: (0.00, 0.60, -42.00) \nstartTimer: 6\n", Host.Do("click retry"));
        Host.Do("wait 5.1");
        OutOfBounds();
        Assert.StartsWith("scene 0\n", Host.Do("click menu"));
        Host.Load(1);
        Host.Do("click pause");
        Assert.StartsWith("scene 0\n", Host.Do("key escape"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void RespawnOnceAfterTheRewardedAd()
    {
        var ads = new AdsSeen();
        Advertisement.AddListener(ads);
        var game = Started();
        Host.Do("tap right");
        game.health = 0.5f;
        Host.Do("wait 1");
        // A skipped ad must grant nothing, so respawn is still offered.
        game.OnUnityAdsDidFinish("rewardedVideo", ShowResult.Skipped);
        Assert.Contains("buttons: retry menu respawn\n", Host.Do("wait 0.1"));
        // One click shows exactly one rewardedVideo ad and brings the player back at x 0, with
        // health near 10 and only pause shown.
        var screen = Host.Do("click respawn");
        Assert.Equal(new[] { "rewardedVideo" }, ads.shown);
        Assert.Contains("player: (0.00, 0.60, -42.00)", screen);
        Assert.Contains("buttons: pause\n", screen);
        Assert.InRange(game.health, 9.5f, 10);
        Host.Do("click pause");
        Assert.False(game.mainmusic.isPlaying);
        Host.Do("click pause");
        game.health = 0.5f;
        Assert.Contains("buttons: retry menu\n", Host.Do("wait 1"));
    }

    [Fact]
    public void PauseStandsStillWithAnAdAndResumes()
    {
        var ads = new AdsSeen();
        Advertisement.AddListener(ads);
        var game = Started();
        Assert.Contains("pause: PlaY\n", Host.Do("click pause"));
        Assert.Equal(new string[] { null }, ads.shown);
        Assert.False(game.mainmusic.isPlaying);
        var seconds = game.realpoints;
        Host.Do("tap right");
        Assert.Contains("player: (0.00, 0.60, -42.00)", Host.Do("wait 1"));
        // Paused time stands still: realpoints is unchanged, and a tap queued meanwhile doesn't
        // move the player.
        Assert.Equal(seconds, game.realpoints);
        Assert.Contains("pause: PausE\n", Host.Do("click pause"));
        Assert.True(game.mainmusic.isPlaying);
        Assert.Contains("player: (1.00, 0.60, -42.00)", Host.Do("tap right"));
    }

    class AdsSeen : IUnityAdsListener
    {
        public readonly List<string> shown = new List<string>();
        public void OnUnityAdsReady(string placementId) { }
        public void OnUnityAdsDidError(string message) { }
        public void OnUnityAdsDidStart(string placementId) => shown.Add(placementId);
        public void OnUnityAdsDidFinish(string placementId, ShowResult showResult) { }
    }
}

public class BarrelsTests
{
    static List<GameObject> Barrels => PlayerLoop.objects.Where(o => o.CompareTag("obs")).ToList();

    [Fact]
    public void SpaceJumpsFromTheGroundAndABarrelEndsTheGame()
    {
        Host.Load(2);
        var rb = GameObject.Find("player").GetComponent<Rigidbody>();
        Host.Do("key space");
        // Two presses on consecutive steps give one jump's worth, 9 to 10 upward, so the press in
        // the air adds nothing.
        Assert.Contains(" Animation_int=8\n", Host.Do("key space"));
        Assert.InRange(rb.velocity.y, 9, 10);
        Assert.Contains("player: (0.00, 0.60, 0.00) ", Host.Do("wait 1.9"));
        // The test expects a barrel to reach the player within this second, setting Death_b.
        Assert.Contains("Death_b=True", Host.Do("wait 1"));
        var barrel = Assert.Single(Barrels);
        var x = barrel.transform.position.x;
        Host.Do("wait 2.5");
        Assert.Equal(x, Assert.Single(Barrels).transform.position.x);
    }

    [Fact]
    public void PanelPausesRetriesAndGoesBack()
    {
        Host.Load(2);
        var music = GameObject.Find("level").GetComponent<restrtLev>().btnsound;
        var gravity = Physics.gravity;
        Host.Do("wait 2.1");
        var barrel = Assert.Single(Barrels).transform;
        var x = barrel.position.x;
        Assert.Contains("pause: PlaY\n", Host.Do("click pause"));
        Assert.False(music.isPlaying);
        Host.Do("wait 1");
        Assert.Equal(x, barrel.position.x);
        Assert.Contains("pause: PausE\n", Host.Do("click pause"));
        Assert.True(music.isPlaying && barrel.position.x < x);
        Host.Do("click pause");
        Host.Do("click retry");
        Assert.Empty(Barrels);
        // Retry clears the barrels and restores timeScale 1 and the gravity read at load.
        Assert.Equal((1, gravity), (Time.timeScale, Physics.gravity));
        Host.Do("click pause");
        Assert.StartsWith("scene 1\n", Host.Do("click menu"));
        Assert.Equal(1, Time.timeScale);
    }
}
