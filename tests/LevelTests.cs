using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test builds the level as the example does and plays it with the example's commands.
/// </summary>
public class LevelTests
{
    public LevelTests()
    {
        var prefs = Path.Combine(Path.GetTempPath(), "story-level-tests.prefs");
        File.Delete(prefs);
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefs);
        // Time.timeScale outlives a scene, as in Unity.
        Time.timeScale = 1f;
    }

    static void Play(params string[] commands)
    {
        Level.Build();
        foreach (var command in commands) Level.Do(command);
    }

    static bool Active(string name) => GameObject.Find(name);

    static string TextOf(string name) => GameObject.Find(name).GetComponent<Text>().text;

    [Theory]
    [InlineData("wait 4")]
    [InlineData("click skip")]
    public void Intro_EndsByItsClipOrTheSkipButton_AndPlayBegins(string end)
    {
        PlayerPrefs.SetInt("gameSelectedWeapon", 2);
        Play(end, "wait 1");
        Assert.False(Active("cutScenes"));
        Assert.True(Active("HUD"));
        Assert.Equal(new Vector3(10, 0, 5), GameObject.Find("Player").transform.position);
        Assert.StartsWith("Go through", TextOf("objective"));
        Assert.Contains("selected weapon: 2", Level.Show());
        Level.Do("wait 6.9");
        Assert.False(Active("spawner1"));
        Level.Do("wait 0.2");
        Assert.True(Active("spawner1"));
    }

    [Fact]
    public void Hud_ShowsTheSavedCashAndGold()
    {
        PlayerPrefs.SetInt("dollars", 250);
        PlayerPrefs.SetInt("goldBar", 40);
        Play("click skip");
        Assert.Contains("cash: \"250\"", Level.Show());
        Assert.Contains("gold: \"40\"", Level.Show());
    }

    [Fact]
    public void Chest_ShowsItsPriceOnEntering_AndHidesTheButtonOnLeaving()
    {
        Play("click skip", "enter chest");
        Assert.Equal("100", GameObject.Find("chestSign").GetComponent<TextMesh>().text);
        Assert.Equal("Open Mystery Box \n[cost: 100]", TextOf("openChestPrice"));
        Level.Do("exit chest");
        Assert.False(Active("openChest"));
    }

    [Fact]
    public void Chest_OpensWhenTheSavedCashCoversItsPrice()
    {
        PlayerPrefs.SetInt("dollars", 100);
        Play("click skip", "enter chest", "click openChest");
        Assert.Equal(0, PlayerPrefs.GetInt("dollars"));
        Assert.Equal("0", TextOf("cash"));
        Assert.True(Active("gift1") ^ Active("gift2"));
        Assert.False(Active("openChest"));
    }

    [Fact]
    public void Chest_RefusesWithoutEnoughCash_AndTakesNothing()
    {
        PlayerPrefs.SetInt("dollars", 99);
        Play("click skip", "enter chest", "click openChest");
        Assert.Equal(99, PlayerPrefs.GetInt("dollars"));
        Assert.False(Active("gift1") || Active("gift2"));
        Assert.True(Active("notEnoughCash"));
        Level.Do("wait 3");
        Assert.False(Active("notEnoughCash"));
    }

    [Fact]
    public void Pause_HaltsTime_AndResumeRestartsIt()
    {
        Play("click skip", "click pause", "wait 20");
        Assert.True(Active("pausePanel"));
        Assert.False(Active("spawner1"));
        Level.Do("click resume");
        Level.Do("wait 8.1");
        Assert.True(Active("spawner1"));
    }

    [Fact]
    public void Restart_BuildsTheLevelAnew()
    {
        Play("click skip", "wait 9", "click pause");
        var before = GameController.instance;
        Level.Do("click restart");
        Assert.NotSame(before, GameController.instance);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Active("clip1"));
        Assert.False(Active("spawner1") || Active("pausePanel") || Active("HUD"));
    }
}
