/*
 * Runs the game scene through scripted commands and checks its results: the menu, throwing,
 * scoring, game over, continue, pause, sound, store, moving patterns, pooling and popups. Each
 * test calls Load to rebuild the scene, sends text commands through Run, and then reads three
 * things: static fields on GameScript, components found by name, and console lines that start with
 * "activity:" or "sound:". Console output and player prefs are shared, so the constructor resets
 * both before every test and Dispose restores the console afterwards.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test loads the start's own scene from empty prefs and drives it with the start's commands.
/// </summary>
public class GameTests : IDisposable
{
    /// <summary>
    /// Collects everything written to the console during one test, so the Out property can search
    /// it for "activity:" and "sound:" lines.
    /// </summary>
    readonly StringWriter output = new StringWriter();
    /// <summary>
    /// Keeps the console writer that was active before this test, so Dispose can put it back.
    /// </summary>
    readonly TextWriter console = Console.Out;
    Scene scene;

    /// <summary>
    /// xUnit builds a new instance for each test, so this setup runs once per test, before Load.
    /// </summary>
    public GameTests()
    {
        // Points player prefs at one temp file and then clears it. A value saved in an earlier
        // test cannot reach this one.
        Environment.SetEnvironmentVariable("PLAYERPREFS", Path.Combine(Path.GetTempPath(), "game-tests-playerprefs.txt"));
        // Tests that leave this variable unset expect a video to be available, for example
        // VideoNet_WithAVideo… and Continue_…. Tests that need no video set it to "false" before
        // Load.
        Environment.SetEnvironmentVariable("VIDEO_AD_READY", null);
        PlayerPrefs.DeleteAll();
        Console.SetOut(output);
    }

    /// <summary>
    /// Restores the console after each test and clears the video flag, so a "false" set by one test
    /// does not carry over.
    /// </summary>
    public void Dispose()
    {
        Console.SetOut(console);
        Environment.SetEnvironmentVariable("VIDEO_AD_READY", null);
    }

    /// <summary>Loads the scene as a new start of the program would, with its statics fresh.</summary>
    void Load()
    {
        // These statics outlive a scene. Without these resets, a score, star count, ball count or
        // game-over flag from the previous test would be seen by the new scene.
        Player.Clear();
        GameScript.score = GameScript.star = GameScript.upcomingScore = GameScript.totalBalls = 0;
        GameScript.isGameOver = GameScript.isPatternSelected = GameScript.isScoreUpdating = false;
        Platform.reward = 0;
        // Load ends with one frame. The Launch test checks the texts, prefs and console lines
        // straight after Load and sends no other command first.
        scene = Scene.Load();
        Player.Frame();
    }

    /// <summary>
    /// Sends each command to the scene in order. The tests use the forms "send &lt;object&gt;
    /// &lt;method&gt;", "wait &lt;seconds&gt;", "hit &lt;name&gt;" and "key &lt;key&gt;".
    /// </summary>
    void Run(params string[] commands) => Array.ForEach(commands, scene.Run);

    /// <summary>
    /// Tests that call Play expect exactly one pattern to be shown once the one-second wait ends.
    /// </summary>
    void Play() => Run("send Game Play", "wait 1");

    /// <summary>
    /// One run starts with three balls. Miss_AfterTheLastBall shows that the first three ground
    /// hits only hide the ball icons, and the fourth hit ends the game, so MissAll always reaches
    /// game over.
    /// </summary>
    void MissAll() => Run("hit Ground", "hit Ground", "hit Ground", "hit Ground");

    /// <summary>Leaves in play only the patterns with a net of that code, so the random pick shows one.</summary>
    void Only(string code) => scene.Game.patternList.RemoveAll(p => !p.transform.Cast<Transform>().Any(h => h.Find("Net_" + code) != null));

    /// <summary>
    /// Looks up a name among every object the player knows about, including hidden ones. This lets
    /// tests check activeSelf on panels such as Store, Pause and SaveMe. First throws if no object
    /// has that name.
    /// </summary>
    static GameObject Object(string name) => Player.Objects.First(o => o.name == name);

    static string Text(string name) => Object(name).GetComponent<Text>().text;

    /// <summary>
    /// Single throws unless exactly one pattern is active, so reading Shown also checks that only
    /// one pattern is showing.
    /// </summary>
    GameObject Shown => scene.Game.patternList.Single(p => p.activeSelf);

    string Out => output.ToString();

    /// <summary>
    /// Compares two positions by distance. Tests that check a sliding pattern allow 1.01 units
    /// instead of the default 0.01.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual, float tolerance = 0.01f) =>
        Assert.True((expected - actual).magnitude <= tolerance, actual + " is not near " + expected);

    [Fact]
    public void Launch_ShowsSavedStarsAndBestSignsInAndHidesThePanels()
    {
        PlayerPrefs.SetInt("star", 7);
        PlayerPrefs.SetInt("bestscore", 12);
        Load();
        Assert.Equal("7", Text("MenuStarText"));
        Assert.Equal("12", Text("MenuBestText"));
        Assert.True(PlayerPrefs.HasKey("FirstLandTime"));
        Assert.Contains("activity: LoginGameCenter", Out);
        Assert.Contains("sound: music volume 1", Out);
        Assert.Equal(scene.Game.themColor.m_Color[0], scene.Game.ScoreText.color);
        Assert.Equal("Background0", scene.Game._Bg.sprite.name);
        Assert.False(Object("Store").activeSelf || Object("Pause").activeSelf || Object("SaveMe").activeSelf);
    }

    [Theory]
    [InlineData(1, "TomorrowTurnOn")]
    [InlineData(2, "ThreeDaysTurnOn")]
    public void Launch_RemindsOneAndTwoDaysAfterTheFirstLaunch(int days, string call)
    {
        // Stores the first-launch day as a count of days since DateTime.MinValue. Today's count
        // minus 1 means the first launch was yesterday; minus 2 means two days ago.
        PlayerPrefs.SetInt("FirstLandTime", (DateTime.Now - DateTime.MinValue).Days - days);
        Load();
        // Keeps only the output lines that end in "TurnOn" and expects exactly the one reminder
        // call. The other reminder must not appear.
        Assert.Equal(new[] { "activity: " + call }, Out.Split('\n').Where(l => l.EndsWith("TurnOn")));
    }

    [Fact]
    public void Play_ShowsTheBallsMovesTheMenuAwayAndSlidesInOnePattern()
    {
        Load();
        Run("send Game Play");
        Assert.Contains("sound: gameMusic volume 1", Out);
        Assert.All(scene.Game.ballsList, b => Assert.Equal("Ball0", b.GetComponent<Image>().sprite.name));
        Assert.DoesNotContain("showBanner", Out);
        GameObject shown = Shown;
        // Half a second after Play, the menu should sit at pointC and the banner should be
        // requested. The banner must not be requested before this.
        Player.Run(0.5f);
        Near(scene.Game.pointC.transform.position, scene.Game.mainMenuScreen.transform.position);
        Assert.Contains("activity: showBanner", Out);
        Near(scene.Game.pointB.transform.position, shown.transform.position, 1.01f);
    }

    [Fact]
    public void Throw_ChargesWhileHeldAndPushesTheBallOnRelease()
    {
        Load();
        Play();
        Run("send Game ClickedStart");
        // Holds the press for one sixtieth of a second under 0.4 s. The ranges below allow some
        // room around a bucket scale of 0.8 and a power of 2000.
        Player.Run(0.4f - 1f / 60f);
        Assert.InRange(scene.Game.bucket.transform.localScale.y, 0.799f, 0.801f);
        Assert.InRange(scene.Game.power, 1990f, 2010f);
        Run("send Game ClickedEnd");
        Assert.Contains("sound: flick", Out);
        Assert.Equal(1f, scene.Game.bucket.transform.localScale.y);
        Assert.False(scene.Game.currentBallRB.isKinematic);
        // On release, a power near 2000 goes with an upward speed near 40, and the bucket returns
        // to full height.
        Assert.InRange(scene.Game.currentBallRB.velocity.y, 39.8f, 40.2f);
    }

    [Fact]
    public void Throw_RefusesAPressAwayFromTheStartAndAReleaseWithoutAPress()
    {
        Load();
        Play();
        // The release comes with no press before it. Then the ball is moved 0.2 units above
        // BallStart, so the next press starts away from the start point.
        Run("send Game ClickedEnd");
        scene.Ball.transform.position = scene.Game.BallStart.transform.position + new Vector3(0f, 0.2f, 0f);
        Run("send Game ClickedStart", "wait 0.5", "send Game ClickedEnd");
        Assert.Equal(1f, scene.Game.bucket.transform.localScale.y);
        Assert.DoesNotContain("flick", Out);
        Assert.Equal(0f, scene.Game.currentBallRB.velocity.y);
    }

    [Fact]
    public void Throw_PowerStopsAt4500()
    {
        Load();
        Play();
        Run("send Game ClickedStart", "wait 2");
        Assert.Equal(4500f, scene.Game.power);
        // After two seconds of holding, power is capped at exactly 4500. By then the bucket has
        // shrunk to about a tenth of its height.
        Assert.InRange(scene.Game.bucket.transform.localScale.y, 0.05f, 0.15f);
    }

    [Fact]
    public void Basket_PlainNetScoresOnePerfectTwoMoreThenThePatternLeaves()
    {
        Load();
        Play();
        GameObject first = Shown;
        // A net hit with no wall before it scores 1 at once and shows one comment popup. The
        // perfect bonus of 2 arrives later, for a total of 3.
        Run("hit Net_er");
        Assert.Equal(1, GameScript.score);
        Assert.Single(scene.Ball.commentsList, c => c.activeSelf);
        // Steps up to 300 frames until the scored pattern hides. The cap stops the test from
        // looping forever if the pattern never leaves.
        for (int i = 0; i < 300 && first.activeSelf; i++)
        {
            Player.Frame();
        }
        Assert.Equal(3, GameScript.score);
        Near(scene.Game.pointA.transform.position, first.transform.position, 1.01f);
        Run("wait 0.1");
        Assert.Equal("3", Text("ScoreText"));
        Assert.Single(scene.Game.patternList, p => p.activeSelf);
        // After the score, a new pattern is shown and the ball is back at BallStart.
        Assert.Equal(scene.Game.BallStart.transform.position, scene.Ball.transform.position);
    }

    [Fact]
    public void Basket_AWallFirstTakesThePerfectBonusAway()
    {
        Load();
        Play();
        // Touching the wall first leaves only the plain point of 1, with no perfect sound.
        Run("hit Wall", "hit Net_er", "wait 3");
        Assert.Equal(1, GameScript.score);
        Assert.DoesNotContain("sound: perfect", Out);
    }

    [Theory]
    [InlineData("+2", 12, 0, "Plus2")]
    [InlineData("-2", 8, 0, "Minus2")]
    [InlineData("+5", 15, 0, "Plus5")]
    [InlineData("-5", 5, 0, "Minus5")]
    [InlineData("10", 20, 0, "Plus10")]
    [InlineData("ss", 11, 1, "Star")]
    [InlineData("sb", 11, 5, "StarBundle")]
    public void Basket_EachBonusCodeChangesScoreOrStarsThroughAPickup(string code, int score, int stars, string icon)
    {
        Load();
        Only(code);
        Play();
        // The score is set after Play, so Play cannot reset it. The wall hit removes the perfect
        // bonus. The expected values show that a bonus net replaces the plain point: "+2" gives 10
        // + 2 = 12, "-5" gives 10 − 5 = 5, and "ss" gives 11 plus one star.
        GameScript.score = 10;
        Run("hit Wall", "hit Net_" + code);
        // The icon's holder is found through the hit net's parent. Just after the hit, the icon is
        // hidden and a "(Clone)" pickup sits beside it. Two seconds later the change has been
        // applied and the icon is shown again.
        GameObject hoop = GameObject.Find("Net_" + code).transform.parent.gameObject;
        Assert.False(hoop.transform.Find(icon).gameObject.activeSelf);
        Assert.NotNull(hoop.transform.Cast<Transform>().FirstOrDefault(t => t.gameObject.name.EndsWith("(Clone)")));
        Run("wait 2");
        Assert.Equal(score, GameScript.score);
        Assert.Equal(stars, GameScript.star);
        Assert.True(hoop.transform.Find(icon).gameObject.activeSelf);
    }

    [Fact]
    public void Basket_TheHudNeverShowsAScoreBelowZero()
    {
        Load();
        Only("-5");
        Play();
        // Worked case: a score of 1 and a "-5" net gives 1 − 5 = −4, but the score text must read
        // "0".
        GameScript.score = 1;
        Run("hit Wall", "hit Net_-5", "wait 1.5");
        Assert.Equal("0", Text("ScoreText"));
    }

    [Fact]
    public void VideoNet_WithAVideoGivesTenStarsAndAPopupThatClears()
    {
        Load();
        Only("ad");
        Play();
        // With a video available, this net requests the video, pays 10 stars and leaves a
        // Reward(Clone) popup.
        Run("hit Wall", "hit Net_ad");
        Assert.Contains("activity: showVideo", Out);
        Run("wait 2");
        Assert.Equal(10, GameScript.star);
        Run("send Reward(Clone) Clear");
        Assert.Null(GameObject.Find("Reward(Clone)"));
        // If the send found no Reward(Clone), the output would contain "no active object". Its
        // absence shows that the Clear command reached the popup.
        Assert.DoesNotContain("no active object", Out);
    }

    [Fact]
    public void VideoNet_WithoutAVideoGivesFiveScore()
    {
        Environment.SetEnvironmentVariable("VIDEO_AD_READY", "false");
        Load();
        Only("ad");
        Play();
        // Without a video, the same net gives 5 points from 0 and no stars.
        Run("hit Wall", "hit Net_ad", "wait 2");
        Assert.Equal(5, GameScript.score);
        Assert.Equal(0, GameScript.star);
        Assert.DoesNotContain("showVideo", Out);
    }

    [Fact]
    public void Miss_HidesABallIconAndTheBallCanBeThrownAgain()
    {
        Load();
        Play();
        Run("send Game ClickedStart", "send Game ClickedEnd", "hit Ground");
        // The first miss hides the last ball icon, at index 2. The ball returns to BallStart and
        // can be charged again.
        Assert.False(scene.Game.ballsList[2].activeSelf);
        Assert.Equal(scene.Game.BallStart.transform.position, scene.Ball.transform.position);
        Run("send Game ClickedStart", "wait 0.5");
        Assert.True(scene.Game.bucket.transform.localScale.y < 1f);
    }

    [Fact]
    public void Miss_AfterTheLastBallIsGameOver()
    {
        Load();
        Play();
        Run("hit Ground", "hit Ground", "hit Ground");
        Assert.All(scene.Game.ballsList, b => Assert.False(b.activeSelf));
        // Three misses hide all icons but do not end the game. The fourth miss submits the score.
        Assert.DoesNotContain("submitScoreByScore", Out);
        Run("hit Ground");
        Assert.Contains("activity: submitScoreByScore 0", Out);
    }

    [Fact]
    public void GameOver_SavesBestAndStarsHidesThePatternAndOffersAContinue()
    {
        Load();
        Play();
        GameObject shown = Shown;
        GameScript.score = 5;
        GameScript.star = 3;
        MissAll();
        // The best score starts at 0, so a score of 5 becomes the new best and is submitted. The
        // star count is saved too. Because a video is available, the continue panel is offered.
        Assert.Equal(5, PlayerPrefs.GetInt("bestscore"));
        Assert.Contains("activity: submitScoreByScore 5", Out);
        Assert.Equal(3, PlayerPrefs.GetInt("star"));
        Assert.True(Object("SaveMe").activeSelf);
        Run("wait 1");
        Assert.False(shown.activeSelf);
        // While the continue panel waits, the game-over screen stays at pointA_GameOver and the
        // pattern hides.
        Near(scene.Game.pointA_GameOver.transform.position, scene.Game.gameOverScreen.transform.position);
    }

    [Theory]
    [InlineData(4, true)]
    [InlineData(3, false)]
    public void GameOver_ATieStillSavesAndSubmitsTheBestAndALowerScoreDoesNot(int score, bool submitted)
    {
        // The best score is 4. A score of 4 is still submitted and a score of 3 is not. Either way
        // the saved best stays 4.
        PlayerPrefs.SetInt("bestscore", 4);
        Load();
        Play();
        GameScript.score = score;
        MissAll();
        Assert.Equal(submitted, Out.Contains("activity: submitScoreByScore " + score));
        Assert.Equal(4, PlayerPrefs.GetInt("bestscore"));
    }

    [Fact]
    public void GameOver_WithoutAVideoShowsTheGameOverScreenAndAnInterstitial()
    {
        Environment.SetEnvironmentVariable("VIDEO_AD_READY", "false");
        Load();
        Play();
        GameScript.score = 2;
        MissAll();
        // With no video there is no continue offer. Half a second later the game-over screen
        // reaches pointB_GameOver, its texts show 2, and an interstitial is requested.
        Run("wait 0.5");
        Assert.False(Object("SaveMe").activeSelf);
        Near(scene.Game.pointB_GameOver.transform.position, scene.Game.gameOverScreen.transform.position);
        Assert.Equal("2", Text("GameOverScoreText"));
        Assert.Equal("2", Text("GameOverBestText"));
        Assert.Contains("activity: showInterstitialForGamePage", Out);
    }

    [Fact]
    public void Continue_ResumesTheRunWithItsScoreAndIsNotOfferedTwice()
    {
        Load();
        Play();
        GameScript.score = 6;
        MissAll();
        // Continuing plays a video, keeps the score of 6, refills three balls and shows a new
        // pattern. A second game over in the same run offers no continue and shows the game-over
        // screen.
        Run("wait 1", "send SaveMe ClickedSaveMeBtn");
        Assert.Contains("activity: showVideo", Out);
        Assert.Equal(6, GameScript.score);
        Assert.Equal(3, GameScript.totalBalls);
        Assert.All(scene.Game.ballsList, b => Assert.True(b.activeSelf));
        Assert.Single(scene.Game.patternList, p => p.activeSelf);
        Assert.False(Object("SaveMe").activeSelf);
        Run("wait 1");
        MissAll();
        Assert.False(Object("SaveMe").activeSelf);
        Run("wait 0.5");
        Near(scene.Game.pointB_GameOver.transform.position, scene.Game.gameOverScreen.transform.position);
    }

    [Fact]
    public void Continue_ClosedShowsTheGameOverScreenAndAVideo()
    {
        Load();
        Play();
        MissAll();
        Run("wait 1", "send SaveMe ClickedCloseBtn", "wait 0.5");
        Assert.False(Object("SaveMe").activeSelf);
        Near(scene.Game.pointB_GameOver.transform.position, scene.Game.gameOverScreen.transform.position);
        Assert.Contains("activity: showVideo", Out);
        // Closing the continue panel leaves totalBalls below zero. This test expects that.
        Assert.True(GameScript.totalBalls < 0);
    }

    [Fact]
    public void Replay_StartsANewRunAndMovesTheThemeOn()
    {
        Environment.SetEnvironmentVariable("VIDEO_AD_READY", "false");
        Load();
        Play();
        GameScript.score = 4;
        MissAll();
        Run("wait 1", "send Game Replay", "wait 0.5");
        Near(scene.Game.pointA_GameOver.transform.position, scene.Game.gameOverScreen.transform.position);
        // Only output after the last line containing "Shaozi" is searched, so the banner request
        // must come from the replay itself.
        Assert.Contains("activity: showBanner", Out.Substring(Out.LastIndexOf("Shaozi")));
        Assert.Equal("0", Text("ScoreText"));
        Assert.Equal(3, GameScript.totalBalls);
        Assert.Single(scene.Game.patternList, p => p.activeSelf);
        // The replay moves the theme from entry 0 to entry 1. Both the score text colour and the
        // background change with it.
        Assert.Equal(scene.Game.themColor.m_Color[1], scene.Game.ScoreText.color);
        Assert.Equal("Background1", scene.Game._Bg.sprite.name);
    }

    [Fact]
    public void Home_BringsTheMenuBackWithSavedStarsAndBest()
    {
        Environment.SetEnvironmentVariable("VIDEO_AD_READY", "false");
        Load();
        Play();
        GameScript.score = 4;
        GameScript.star = 2;
        MissAll();
        Run("wait 1", "send Game Home", "wait 0.5");
        // Music must start again at some point after the score is submitted, because only output
        // from that point onward is searched.
        Assert.Contains("sound: music volume 1", Out.Substring(Out.IndexOf("submitScoreByScore")));
        Near(scene.Game.pointB_GameOver.transform.position, scene.Game.mainMenuScreen.transform.position);
        Assert.Equal("2", Text("MenuStarText"));
        Assert.Equal("4", Text("MenuBestText"));
        Assert.Contains("activity: hideBanner", Out);
        // Going home keeps the theme that moved on at game over, so the background stays at
        // Background1.
        Assert.Equal("Background1", scene.Game._Bg.sprite.name);
    }

    [Fact]
    public void Pause_TogglesThePanelAndItsPathsReplayOrGoHome()
    {
        Load();
        Play();
        Run("send Game ClickedPause", "wait 0.1");
        Assert.True(Object("Pause").activeSelf);
        Assert.NotEqual(1f, Object("Pause").transform.localScale.x);
        Run("send Game ClickedPause");
        Assert.False(Object("Pause").activeSelf);
        // Opening and then closing the pause panel requests the pause interstitial exactly once.
        Assert.Single(Out.Split('\n'), l => l == "activity: showInterstitialForPausePage");
        GameScript.score = 5;
        Run("send Game ClickedPause", "send Game PauseReplay");
        Assert.False(Object("Pause").activeSelf);
        Assert.Equal(0, GameScript.score);
        Assert.Single(scene.Game.patternList, p => p.activeSelf);
        // "PaseuHome" is the name this test sends. It hides every pattern and brings the menu
        // back.
        Run("send Game ClickedPause", "send Game PaseuHome", "wait 0.5");
        Assert.DoesNotContain(scene.Game.patternList, p => p.activeSelf);
        Near(scene.Game.pointB_GameOver.transform.position, scene.Game.mainMenuScreen.transform.position);
        Assert.Contains("activity: hideBanner", Out);
    }

    [Fact]
    public void Music_FlipsTheSavedValueTheIconAndEveryVolume()
    {
        Load();
        // Each ClickedMusic switches the saved "music" value between 1 and 0. It also swaps the on
        // and off icons and sets the volume of each static audio source.
        Run("send Game ClickedMusic");
        Assert.Equal(0f, PlayerPrefs.GetFloat("music"));
        Assert.True(Object("MusicOff").activeSelf && !Object("MusicOn").activeSelf);
        Assert.Equal(0f, SoundManagerScript.musicAudioSource.volume);
        Assert.Equal(0f, SoundManagerScript.flickAudioSource.volume);
        Run("send Game ClickedMusic");
        Assert.Equal(1f, PlayerPrefs.GetFloat("music"));
        Assert.True(Object("MusicOn").activeSelf && !Object("MusicOff").activeSelf);
        Assert.Equal(1f, SoundManagerScript.netAudioSource.volume);
    }

    [Fact]
    public void Sounds_PlayAtTheSavedVolume()
    {
        // A saved music value of 0 must carry into every sound played from launch on, including
        // the menu music.
        PlayerPrefs.SetFloat("music", 0);
        Load();
        Assert.Contains("sound: music volume 0", Out);
        Run("send Game Play", "wait 1", "send Game ClickedStart", "send Game ClickedEnd", "hit Net_er");
        Assert.Contains("sound: flick volume 0", Out);
        Assert.Contains("sound: net volume 0", Out);
        Assert.Contains("sound: gameMusic volume 0", Out);
    }

    [Fact]
    public void Store_BuysWithEnoughStarsSelectsASkinAndCloses()
    {
        // Costs are 0, 20 and 50, and item 0 starts selected. With 30 stars, buying item 1 leaves
        // 30 − 20 = 10 stars. Selecting it saves SelBall as 1, and the next Play uses the Ball1
        // sprite.
        PlayerPrefs.SetInt("star", 30);
        Load();
        Run("send Game Quit");
        StoreItem[] items = scene.Store._Item.ToArray();
        Assert.Equal(new[] { "0", "20", "50" }, items.Select(i => i._CountText.text));
        Assert.Equal(new[] { true, false, false }, items.Select(i => i._seled.activeSelf));
        Assert.Equal(new[] { false, true, true }, items.Select(i => i._Buy.activeSelf));
        Assert.All(items, i => Assert.Equal(ThemColor.GetCurColor(), i._IconBox.color));
        Run("send Item1 ClickedBuyBtn");
        Assert.Equal(10, PlayerPrefs.GetInt("star"));
        Assert.Equal("10", Text("MenuStarText"));
        Assert.True(items[1]._Sel.activeSelf);
        Run("send Item1 ClickedSelBtn");
        Assert.Equal(1, PlayerPrefs.GetInt("SelBall"));
        Assert.True(items[1]._seled.activeSelf && items[0]._Sel.activeSelf);
        Run("send Store ClickedCloseBtn", "send Game Play");
        Assert.False(Object("Store").activeSelf);
        Assert.Equal("Ball1", scene.Game.currentBall.GetComponent<SpriteRenderer>().sprite.name);
    }

    [Fact]
    public void Store_TooFewStarsChangeNothingAndItemZeroIsOwned()
    {
        // With 10 stars, item 1 costs 20, so the buy changes nothing and writes no "Buy1" key.
        // Item 0 is selectable without any "Buy0" key.
        PlayerPrefs.SetInt("star", 10);
        Load();
        Run("send Game Quit", "send Item1 ClickedBuyBtn");
        Assert.Equal(10, PlayerPrefs.GetInt("star"));
        Assert.False(PlayerPrefs.HasKey("Buy1"));
        Assert.True(scene.Store._Item[1]._Buy.activeSelf);
        Run("send Item1 ClickedSelBtn", "send Item0 ClickedSelBtn");
        Assert.True(scene.Store._Item[0]._seled.activeSelf);
        Assert.False(PlayerPrefs.HasKey("Buy0"));
    }

    [Fact]
    public void Leaderboard_OpensTheRanking()
    {
        Load();
        Run("send Game ClickedRankBtn");
        Assert.Contains("activity: showRankByScore", Out);
    }

    [Fact]
    public void BackKey_ReachesTheActivity()
    {
        Load();
        Run("key Escape");
        Assert.Contains("activity: Back", Out);
    }

    [Fact]
    public void Patterns_MoveTheirNetsInEndlessLoops()
    {
        Load();
        // Records every object's position before all patterns are switched on. Movement is then
        // measured against this snapshot.
        var before = Player.Objects.ToDictionary(o => o, o => o.transform.position);
        scene.Game.patternList.ForEach(p => p.SetActive(true));
        Run("wait 0.5");
        GameObject pattern10 = Object("Pattern10"), pattern11 = Object("Pattern11");
        Assert.NotEqual(before[pattern10.transform.Find("Hoop1").gameObject], pattern10.transform.Find("Hoop1").position);
        // After half a second, Hoop1 of Pattern10 has moved but Hoop2 has not yet.
        Assert.Equal(before[pattern10.transform.Find("Hoop2").gameObject], pattern10.transform.Find("Hoop2").position);
        Run("wait 10");
        foreach (GameObject pattern in scene.Game.patternList)
        {
            // After ten more seconds, each pattern must have shifted itself or a child by more
            // than 0.05 units, or be rotated.
            bool moved = pattern.transform.Cast<Transform>().Prepend(pattern.transform).Any(t => (t.position - before[t.gameObject]).magnitude > 0.05f);
            Assert.True(moved || pattern.transform.rotation.eulerAngles.z > 0, pattern.name + " stands still");
        }
        Assert.All(Object("Pattern6").transform.Cast<Transform>(), hoop => Assert.Equal(0f, hoop.rotation.eulerAngles.z));
        // The hoops of Pattern11 may only rise, by up to 3 units. Pattern6's hoops stay unrotated.
        Assert.All(pattern11.transform.Cast<Transform>(), hoop => Assert.InRange(hoop.position.y - before[hoop.gameObject].y, -0.01f, 3.01f));
    }

    [Fact]
    public void Pools_HandOutFreeCopiesAndGrowOnlyWithWillGrow()
    {
        Load();
        NewObjectPoolingScript pools = scene.Pools;
        Assert.Same(pools, NewObjectPoolingScript.current);
        GameObject free = pools.GetPooledStarObject();
        // A copy is handed out only while it is inactive, so asking again without activating it
        // returns the same object.
        Assert.Same(free, pools.GetPooledStarObject());
        for (int i = 0; i < 5; i++)
        {
            pools.GetPooledStarObject().SetActive(true);
        }
        // After the five copies handed out have been activated, willGrow is still true, so another
        // copy is returned.
        GameObject grown = pools.GetPooledStarObject();
        Assert.NotNull(grown);
        grown.SetActive(true);
        pools.willGrow = false;
        // With growth off and every handed-out copy active, the pool returns null. Deactivating
        // the first copy makes it available again.
        Assert.Null(pools.GetPooledStarObject());
        free.SetActive(false);
        Assert.Same(free, pools.GetPooledStarObject());
    }

    [Fact]
    public void Popup_RisesFadesAndHidesWhenFaded()
    {
        Load();
        GameObject popup = scene.Ball.commentsList[0];
        popup.SetActive(true);
        float y = popup.transform.position.y;
        Run("wait 0.5");
        Assert.True(popup.transform.position.y > y);
        // After half a second the popup has risen and is partly faded. By 1.5 s it has hidden
        // itself.
        Assert.InRange(popup.GetComponent<SpriteRenderer>().color.a, 0.01f, 0.99f);
        Run("wait 1");
        Assert.False(popup.activeSelf);
    }
}
