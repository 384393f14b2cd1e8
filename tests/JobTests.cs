/*
 * Drives the example's scenes frame by frame through the static Engine and asserts on what they
 * leave behind: scene names, positions, texts, sprites, layers and components. Each test loads a
 * scene with Load, moves game time on with Run or its own Engine.Frame loop, and sets input
 * between steps with Input.SetAxis and Input.Press. Engine, Time, Input and StaticVar keep their
 * values between tests, so the constructor resets the parts that tests change. The timings in the
 * asserts rest on each frame adding 0.02 s times Time.timeScale.
 */
using System;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// One test a job of ../shared/DESIGN.md, through the example's scenes; the engine is static, so they run one at a time.
public class JobTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so this runs before every one. Axes keep their
    /// last value until set again, so a Vertical left at 1 would otherwise drive the next test's
    /// artists.
    /// </summary>
    public JobTests()
    {
        foreach (string axis in new[] { "Horizontal", "Vertical", "Horizontal2", "Vertical2" }) Input.SetAxis(axis, 0);
        // The classic round ends with timeScale below 1, and Frame multiplies every step by it.
        Time.timeScale = 1;
        StaticVar.isDrawing = false;
    }

    /// <summary>
    /// LoadScene only records the name. This Frame runs the old scene once and then builds the new
    /// one at its end, so none of the new scripts has had Start yet; that happens in the next
    /// frame.
    /// </summary>
    static void Load(string scene)
    {
        Engine.BuildScene = Scenes.Build;
        SceneManager.LoadScene(scene);
        Engine.Frame();
    }

    /// <summary>
    /// Rounds instead of truncating, so float error cannot drop a frame: Run(0.06f) is 3 frames and
    /// Run(2.9f) is 145. Seconds equal game time only while timeScale is 1.
    /// </summary>
    static void Run(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds / 0.02f); i++) Engine.Frame();
    }

    static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();

    [Fact]
    public void IntroOpensMenuAfterItsDelay()
    {
        Load("Intro");
        // 145 frames still in Intro and 10 more in Menu put the switch between 2.9 s and 3.1 s.
        Run(2.9f);
        Assert.Equal("Intro", Engine.sceneName);
        Run(0.2f);
        Assert.Equal("Menu", Engine.sceneName);
    }

    [Fact]
    public void MenuSetsModeOpensTutorialAndQuits()
    {
        Load("Menu");
        Find<MainMenu>("Menu").PlayGame(true);
        // One frame is needed because the requested scene only loads at the end of a frame.
        Run(0.02f);
        Assert.True(StaticVar.isDrawing);
        Assert.Equal("TutorialDrawing", Engine.sceneName);
        Load("Menu");
        Find<MainMenu>("Menu").PlayGame(false);
        Run(0.02f);
        Assert.False(StaticVar.isDrawing);
        Assert.Equal("TutorialClassic", Engine.sceneName);
        Load("Menu");
        Find<MainMenu>("Menu").QuitGame();
        Assert.True(Engine.ended);
        // Nothing else clears ended, so later tests would see the quit.
        Engine.ended = false;
    }

    [Fact]
    public void TutorialAnimatesAndSpaceOrEscapeLeaveIt()
    {
        Load("TutorialClassic");
        // Six frames, the first of which runs Start, and the image must already show the second
        // sprite.
        Run(0.12f);
        Assert.Equal("tutorial-classic-2", Find<Image>("Tutorial").sprite.name);
        Input.Press(KeyCode.Escape);
        // A pressed key is down only in the frame after Press. Three frames cover that frame and
        // the end-of-frame load.
        Run(0.06f);
        Assert.Equal("Menu", Engine.sceneName);
        Load("TutorialDrawing");
        Input.Press(KeyCode.Space);
        Run(0.06f);
        Assert.Equal("Race", Engine.sceneName);
    }

    [Fact]
    public void MusicPlaysClipsInTurnWrapsAndTakesTheVolume()
    {
        Load("Menu");
        AudioSource source = Find<AudioSource>("Music");
        var played = new System.Collections.Generic.List<string>();
        // 400 frames are 8 s of game time. A name is added only when the clip changes, so the list
        // records the order of clips and the wrap back to the first.
        for (int i = 0; i < 400; i++)
        {
            Engine.Frame();
            if (played.LastOrDefault() != source.clip.name) played.Add(source.clip.name);
        }
        Assert.Equal(new[] { "menu-theme-1", "menu-theme-2", "menu-theme-3", "menu-theme-1" }, played);
        // The volume is checked without a frame in between, so it must apply at once.
        Find<MusicPlayer>("Music").ChangeVolume(0.25f);
        Assert.Equal(0.25f, source.volume);
    }

    [Fact]
    public void RaceStartsWithPaintingsCountdownAndZoom()
    {
        Load("Race");
        Run(0.02f);
        GameObject[] spots = GameObject.FindGameObjectsWithTag("PaintingSpot");
        // Each pickup must be a child of one of the painting spots.
        Assert.Contains(GameObject.FindGameObjectsWithTag("PickupFirst").Single().transform.parent.gameObject, spots);
        Assert.Contains(GameObject.FindGameObjectsWithTag("PickupSecond").Single().transform.parent.gameObject, spots);
        TMP_Text countdown = Find<TMP_Text>("Countdown");
        Transform artist = GameObject.Find("Artist1").transform;
        // Throttle is held through the countdown, yet y must stay 0 on every frame until the text
        // reads GO!.
        Input.SetAxis("Vertical", 1);
        var shown = new System.Collections.Generic.List<string> { countdown.text };
        while (countdown.text != "GO!")
        {
            Engine.Frame();
            if (shown.Last() != countdown.text) shown.Add(countdown.text);
            Assert.Equal(0, artist.position.y);
        }
        Assert.Equal(new[] { "5", "4", "3", "2", "1", "GO!" }, shown);
        Run(1);
        Assert.True(artist.position.y > 1);
        Assert.True(Camera.main.GetComponent<CameraPolish>().enabled);
    }

    [Fact]
    public void AxesDriveAndSteerAndTheFasterArtistPushesTheSlower()
    {
        Load("Race");
        Run(5.2f);
        Rigidbody2D first = Find<Rigidbody2D>("Artist1"), second = Find<Rigidbody2D>("Artist2");
        // Placing the second artist at the same x as the first and ahead of it puts it on the
        // first artist's straight path.
        second.position = new Vector2(-1.2f, 17);
        Input.SetAxis("Vertical", 1);
        float top = 0;
        for (int i = 0; i < 200; i++)
        {
            Engine.Frame();
            top = Math.Max(top, first.velocity.magnitude);
        }
        // 200 frames (4 s) with full throttle must reach a top speed just under or at 5, with no
        // sideways drift.
        Assert.InRange(top, 4.8f, 5.001f);
        Assert.Equal(-1.2f, first.position.x, 3);
        Assert.Equal(0, second.velocity.magnitude);
        Run(0.6f);
        // The second artist was still, so upward speed after contact comes from the push.
        Assert.True(second.velocity.y > 1);
        Input.SetAxis("Horizontal", 1);
        Run(0.5f);
        // Steering right turns the body to a negative angle.
        Assert.True(first.rotation < -30);
    }

    [Fact]
    public void ClassicRoundPicksUpBanksSpawnsAndWins()
    {
        Load("Race");
        Run(5.2f);
        ArtistController artist = Find<ArtistController>("Artist1");
        Input.SetAxis("Vertical", 1);
        // Driving forward for 1.5 s reaches the first pickup, and the carried painting is shown as
        // one child.
        Run(1.5f);
        Assert.Equal(1, artist.carriedPaintings);
        Assert.Single(artist.GetComponentsInChildren<ImageRemover>());
        Run(1.5f);
        Input.SetAxis("Vertical", -1);
        // Reversing for 5 s returns to the safehouse, which banks the painting and sets its
        // delivered flag.
        Run(5);
        Assert.Equal(0, artist.carriedPaintings);
        Assert.True(Find<Animator>("Safehouse").GetBool("delivered"));
        Input.SetAxis("Vertical", 1);
        Run(1.5f);
        Assert.Single(GameObject.FindGameObjectsWithTag("PickupFirst"));
        Run(3);
        Assert.True(Find<Image>("Player1Safe0").color.a > 0.6f);
        Input.SetAxis("Vertical", -1);
        Run(5);
        Input.SetAxis("Vertical", 1);
        Run(4.5f);
        Input.SetAxis("Vertical", -1);
        Run(5.1f);
        // After the last bank, the round slows time and zooms the camera in. Seven more seconds
        // then return to Menu.
        Assert.True(Time.timeScale < 1);
        Assert.True(Camera.main.orthographicSize < 8);
        Run(7);
        Assert.Equal("Menu", Engine.sceneName);
    }

    [Fact]
    public void DrawingRoundShowsFreezesCountsBanksAndShowsResults()
    {
        // Set after the constructor's reset and before Load, so the new scene's scripts read
        // drawing mode from their first frame.
        StaticVar.isDrawing = true;
        Load("Race");
        Run(5.2f);
        ArtistController artist = Find<ArtistController>("Artist1");
        Input.SetAxis("Vertical", 1);
        Run(1.5f);
        Assert.Equal(PaintingsManager.instance.GetPainting(Player.First, 0).sprite, Find<Image>("Player1Painting").sprite);
        float frozenAt = artist.transform.position.y;
        Run(1);
        // In drawing mode the pickup shows that player's painting and holds the artist still for
        // at least a second.
        Assert.Equal(frozenAt, artist.transform.position.y);
        Run(2);
        Assert.Equal(1, artist.carriedPaintings);
        // Three cycles of banking and fetching. The last cycle leaves throttle at 0 so the artist
        // stays.
        for (int round = 0; round < 3; round++)
        {
            Input.SetAxis("Vertical", -1);
            Run(4.5f);
            Assert.Equal(0, artist.carriedPaintings);
            Input.SetAxis("Vertical", 1);
            Run(1.2f);
            Input.SetAxis("Vertical", 0);
            Run(0.5f);
            Input.SetAxis("Vertical", round < 2 ? 1 : 0);
            Run(6);
        }
        for (int i = 0; i < 3; i++)
            Assert.Equal(PaintingsManager.instance.GetPainting(Player.First, i).question, Find<TMP_Text>($"Player1Question{i}").text);
        Input.Press(KeyCode.Space);
        Run(0.06f);
        Assert.Equal("Menu", Engine.sceneName);
    }

    [Fact]
    public void HazardsMoveSwitchAndKnockPaintingsOff()
    {
        Load("Race");
        Transform patrol = GameObject.Find("PatrolHazard").transform;
        Timed timed = Find<Timed>("TimedHazard");
        Run(0.1f);
        // At first the timed hazard has its collider off and is untagged. After 250 frames (5 s)
        // both are switched on.
        Assert.False(timed.collider2D.enabled);
        Assert.Equal("Untagged", timed.tag);
        float far = 0;
        for (int i = 0; i < 250; i++)
        {
            Engine.Frame();
            far = Math.Max(far, patrol.position.y);
        }
        Assert.True(timed.collider2D.enabled);
        Assert.Equal("Hazard", timed.tag);
        // The patrol must have passed y 4.7 and come back at least 1 below its highest point.
        Assert.True(far > 4.7f && patrol.position.y < far - 1);
        ArtistController artist = Find<ArtistController>("Artist1");
        Rigidbody2D body = artist.GetComponent<Rigidbody2D>();
        Run(0.1f);
        // Gives the artist two paintings directly, through the manager call and the counter,
        // without driving to pickups.
        for (int i = 0; i < 2; i++)
        {
            GameManager.instance.PaintingPicked(Player.First);
            artist.carriedPaintings++;
        }
        // Expected count after each of three hits. A hit 0.5 s after the previous one takes
        // nothing, while one 2.5 s later takes the last painting.
        int[] carried = { 1, 1, 0 };
        foreach (float wait in new[] { 0.02f, 0.5f, 2.5f })
        {
            Run(wait);
            body.position = patrol.position;
            Run(0.02f);
            Assert.Equal(carried[0], artist.carriedPaintings);
            Assert.Equal(carried[0], artist.GetComponentsInChildren<ImageRemover>().Length);
            if (wait < 0.1f) Assert.True(body.velocity.x > 4);
            // Shifts the expectations so that carried[0] belongs to the next hit.
            carried = carried.Skip(1).ToArray();
        }
    }

    [Fact]
    public void BridgePartsSetAndRestoreTheLayers()
    {
        Load("Race");
        Run(5.2f);
        GameObject artist = GameObject.Find("Artist2");
        Rigidbody2D body = artist.GetComponent<Rigidbody2D>();
        SpriteRenderer look = artist.GetComponent<SpriteRenderer>();
        // Visited in order, so the last point checks that leaving the bridge restores layer 0 and
        // the Players sorting layer.
        foreach (var (y, layer, sorting) in new[] { (5.2f, 9, "PlayerNaMoste"), (3.2f, 9, "PlayerNaMoste"), (1.6f, 0, "Players") })
        {
            body.position = new Vector2(5, y);
            Run(0.02f);
            Assert.Equal(layer, artist.layer);
            Assert.Equal(sorting, look.sortingLayerName);
        }
    }

    [Fact]
    public void ModeratorHeadPopsUpWithAQuoteAndGoes()
    {
        Load("Race");
        GameObject head = null;
        // Up to 500 frames (10 s) for a head clone to appear. Within 7.5 s after that it must be
        // destroyed, which makes it test false.
        for (int i = 0; i < 500 && head == null; i++)
        {
            Engine.Frame();
            head = GameObject.Find("ModeratorHead(Clone)");
        }
        Assert.Contains(head.GetComponentInChildren<TMP_Text>().text, Find<ModeratorManager>("Moderators").quotes);
        Run(7.5f);
        Assert.False(head);
    }

    [Fact]
    public void PaintingsManagerReportsTooFewPaintingsAndStaysUnset()
    {
        StaticVar.isDrawing = true;
        Load("Race");
        PaintingsManager manager = Find<PaintingsManager>("Paintings");
        // Cut to five paintings before the first frame, so the scripts start with too few.
        manager.paintings = manager.paintings.Take(5).ToArray();
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        Run(0.02f);
        // Restored before the asserts, so a failing assert leaves the console as it was.
        Console.SetOut(console);
        Assert.Contains("MALO PAINTINGS", output.ToString());
        Assert.Throws<ArgumentOutOfRangeException>(() => manager.GetPainting(Player.First, 0));
    }

    [Fact]
    public void GameManagerKeepsExtraPaintingsAndSpawnsOneAtATime()
    {
        Load("Race");
        Run(0.02f);
        GameManager.instance.FinishCrossed(Player.First);
        Run(0.02f);
        Assert.Single(GameObject.FindGameObjectsWithTag("PickupFirst"));
        // After the finish is crossed with nothing carried, exactly one pickup exists. Four picks
        // and a save of four must leave exactly one painting child on the artist.
        for (int i = 0; i < 4; i++) GameManager.instance.PaintingPicked(Player.First);
        GameManager.instance.SaveScore(4, Player.First);
        Assert.Single(GameObject.Find("Artist1").GetComponentsInChildren<ImageRemover>());
    }
}
