/*
 * The tests play the game through example/'s Host the way a player would: they load a scene, click
 * buttons by name, and then read card sprites, Text values, audio state and PlayerPrefs. The
 * assembly attribute turns off parallel runs, because Host's fields and the stub's list of live
 * objects are static and shared by every test. The constructor points PlayerPrefs at a new empty
 * temporary file, so each test starts with no stored values. Face, Shown and Alpha read state
 * through Host.Find, which only sees active objects.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The game, played through example/'s scenes as a player clicks them.
public class GameTests
{
    public GameTests()
    {
        // xUnit builds a new instance for each test, so each test gets its own fresh file; an
        // empty file loads as an empty dictionary and every Get falls back to its default.
        Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", Path.GetTempFileName());
    }

    static string Face(int card)
    {
        return Host.Find<Button>("button" + card).image.sprite.name;
    }

    static string Shown(string name)
    {
        return Host.Find<Text>(name).text;
    }

    static byte Alpha(string colour)
    {
        return Host.Find<Button>(colour).colors.normalColor.a;
    }

    // Clicks every card in turn, reading each as it shows.
    static string[] Reveal()
    {
        // Click returns null when a click worked, so the ?? reads the card's face right after its
        // click; a missing or hidden card puts Click's message in that slot instead.
        return Enumerable.Range(1, 20).Select(n => Host.Click("button" + n) ?? Face(n)).ToArray();
    }

    static void PlayGame()
    {
        Host.Load(0);
        Host.Click("play");
        string[] faces = Reveal();
        // Sorting by face puts equal faces next to each other, so the 20 clicks match the 10 pairs
        // one after another and the last match ends the game.
        foreach (int card in Enumerable.Range(1, 20).OrderBy(n => faces[n - 1]))
        {
            Host.Click("button" + card);
        }
    }

    [Fact]
    public void MemoryGameShowsCardsTurnsBackMismatchesAndKeepsPairs()
    {
        Host.Load(1);
        string[] faces = Reveal();
        // Each face must appear exactly twice, and there must be 10 of them across the 20 cards.
        Assert.All(faces.GroupBy(f => f), g => Assert.Equal(2, g.Count()));
        Assert.Equal(10, faces.Distinct().Count());

        // a: a card of 1-18 that the reveal turned back; c: its pair; b: another turned back card.
        int a = Enumerable.Range(1, 18).First(n => Face(n) == "present");
        int c = Enumerable.Range(1, 20).Single(n => n != a && faces[n - 1] == faces[a - 1]);
        int b = Enumerable.Range(1, 18).First(n => Face(n) == "present" && n != a && n != c);
        AudioSource unwrap = Host.Find<AudioSource>("unwrap");
        // Stop clears isPlaying first, so the next assertion only reflects this one click.
        unwrap.Stop();
        Host.Click("button" + a);
        Assert.True(unwrap.isPlaying);
        unwrap.Stop();
        // Clicking a card that is already face up must not play the unwrap sound again.
        Host.Click("button" + a);
        Assert.False(unwrap.isPlaying);
        Host.Click("button" + b);
        Assert.True(unwrap.isPlaying);
        Assert.Equal(faces[b - 1], Face(b));
        // A and b are a mismatch, and they stay up until the next click; that click, on c, turns
        // both back to present.
        Host.Click("button" + c);
        Assert.Equal("present", Face(a));
        Assert.Equal("present", Face(b));
        // A now matches c and both stay shown as a kept pair, while b ends face up after the later
        // clicks.
        Host.Click("button" + a);
        Host.Click("button" + b);
        Host.Click("button" + a);
        Host.Click("button" + Enumerable.Range(1, 20).First(n => Face(n) == "present"));
        Assert.Equal(faces[a - 1], Face(a));
        Assert.Equal(faces[c - 1], Face(c));
        Assert.Equal(faces[b - 1], Face(b));

        Host.Click("menu");
        Assert.Equal(0, Host.scene);
    }

    [Fact]
    public void FinishingAGameStoresTheTimesGamesAndUnlocks()
    {
        PlayGame();
        // Matching the last pair loads the score screen, scene 4.
        Assert.Equal(4, Host.scene);
        float last = PlayerPrefs.GetFloat("LastScore");
        Assert.True(last > 0);
        Assert.Equal(last, PlayerPrefs.GetFloat("HighScore"));
        Assert.Equal(1, PlayerPrefs.GetInt("GamesPlayed"));

        // A high score of 0.0001 s cannot be beaten, so it must survive the game; GamesPlayed goes
        // from 4 to 5, which must give Unlocks 2.
        PlayerPrefs.SetFloat("HighScore", 0.0001f);
        PlayerPrefs.SetInt("GamesPlayed", 4);
        PlayGame();
        Assert.Equal(0.0001f, PlayerPrefs.GetFloat("HighScore"));
        Assert.NotEqual(last, PlayerPrefs.GetFloat("LastScore"));
        Assert.Equal(5, PlayerPrefs.GetInt("GamesPlayed"));
        Assert.Equal(2, PlayerPrefs.GetInt("Unlocks"));

        // Going from 14 to 15 games played must raise Unlocks to 3.
        PlayerPrefs.SetInt("GamesPlayed", 14);
        PlayGame();
        Assert.Equal(3, PlayerPrefs.GetInt("Unlocks"));
    }

    [Fact]
    public void MenuPicksThePresentAndLoadsScenes()
    {
        PlayerPrefs.SetFloat("HighScore", 12);
        PlayerPrefs.SetInt("Unlocks", 3);
        string[] colours = { "red", "blue", "golden" };
        Host.Load(0);
        Assert.Equal("12 s", Shown("highScore"));
        // With Unlocks 3 all three presents show; the chosen one, red by default, has alpha 255
        // and the others 90.
        Assert.Equal(new byte[] { 255, 90, 90 }, colours.Select(Alpha));
        Host.Click("play");
        Assert.Equal(1, Host.scene);

        // The order 2, 3, 1 makes each choice differ from the last one; "menu" comes first because
        // "play" left scene 0.
        foreach (int colour in new[] { 2, 3, 1 })
        {
            Host.Click("menu");
            Host.Click(colours[colour - 1]);
            Assert.Equal(colours.Select(c => c == colours[colour - 1] ? (byte)255 : (byte)90), colours.Select(Alpha));
            Host.Click("play");
            Assert.Equal(colour, Host.scene);
        }

        Host.Click("menu");
        Host.Click("highscore");
        Assert.Equal(4, Host.scene);
        Host.Click("menu");
        Assert.Equal(0, Host.scene);
        bool quit = false;
        Application.quitting += () => quit = true;
        Host.Click("quit");
        Assert.True(quit);
    }

    [Fact]
    public void PresentsShowOnlyWhenUnlocked()
    {
        Host.Load(0);
        Assert.NotNull(Host.Find<Button>("red"));
        // With no Unlocks stored, blue is hidden, so Click returns a message instead of null, and
        // Colour keeps its default of 1.
        Assert.NotNull(Host.Click("blue"));
        Assert.Null(Host.Find<Button>("golden"));
        Assert.Equal(1, PlayerPrefs.GetInt("Colour", 1));

        // Unlocks 2 reveals blue, but golden stays hidden.
        PlayerPrefs.SetInt("Unlocks", 2);
        Host.Load(0);
        Assert.Null(Host.Click("blue"));
        Assert.Null(Host.Find<Button>("golden"));
    }

    [Fact]
    public void ScoreScreenShowsTheTimesAndGames()
    {
        PlayerPrefs.SetFloat("HighScore", 12);
        PlayerPrefs.SetFloat("LastScore", 20);
        PlayerPrefs.SetInt("GamesPlayed", 3);
        Host.Load(4);
        Assert.Equal(new[] { "12 s.", "20 s.", "3" }, new[] { Shown("high"), Shown("lastScore"), Shown("games") });
    }

    [Fact]
    public void TimerShowsTheSecondsSinceTheSceneLoaded()
    {
        Host.Load(1);
        // LoadScene restarts the stub's clock, so a reading taken at load is under one second;
        // after a 50 ms sleep and a Frame it must have grown by at least 0.05.
        float first = float.Parse(Shown("timer"));
        Thread.Sleep(50);
        Host.Frame();
        Assert.InRange(first, 0f, 1f);
        Assert.True(float.Parse(Shown("timer")) >= first + 0.05f);
    }

    [Fact]
    public void MenuMusicLivesOnAndStaysOne()
    {
        Host.Load(0);
        GameObject music = GameObject.FindGameObjectsWithTag("music").Single();
        Host.Click("play");
        Host.Click("menu");
        // A round trip to a game and back must leave the very same music object as the only one
        // tagged "music".
        Assert.Same(music, GameObject.FindGameObjectsWithTag("music").Single());
    }

    [Fact]
    public void ScriptPrintsItsNumberWhenItStarts()
    {
        // This object is added directly rather than through Host, so nothing sends Start; the test
        // sends it itself and captures Console output to read what print wrote.
        script debug = (script)new GameObject("script").AddComponent(typeof(script));
        debug.i = 8;
        StringWriter output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        Host.Send(debug, "Start");
        // The real console is put back before the assertion, so a failing assertion does not leave
        // output redirected.
        Console.SetOut(console);
        Assert.Equal("8", output.ToString().Trim());
    }
}
