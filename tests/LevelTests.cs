/*
 * Tests that play the level through the example's Build and Do and check the resulting objects,
 * texts and saved values. Everything they touch is static: the scene, Time.timeScale and the
 * PlayerPrefs file. For that reason parallel runs are turned off, and the constructor resets the
 * prefs file and the time scale before each test. The command chains build on one another, so each
 * later stage of the story starts from a known earlier one. Across the tests, the gold checks show
 * 20 gold per completed objective.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test builds the level as the example does and plays it with the example's commands.
/// </summary>
public class LevelTests
{
    /// <summary>
    /// xUnit creates a new instance for every test, so this reset runs before each one.
    /// </summary>
    public LevelTests()
    {
        var prefs = Path.Combine(Path.GetTempPath(), "story-level-tests.prefs");
        // Deleting the file makes every saved value start at 0, since PlayerPrefs gives 0 for a
        // missing key.
        File.Delete(prefs);
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefs);
        // Time.timeScale outlives a scene, as in Unity.
        Time.timeScale = 1f;
    }

    /// <summary>
    /// Skips the intro and picks up the ammo and the map.
    /// </summary>
    const string ToJeep = "click skip|enter ammo|enter map";
    /// <summary>
    /// The first enterCar comes before the battery and the second after it.
    /// </summary>
    const string Driving = ToJeep + "|stay carDoor|click enterCar|enter battery|click enterCar";
    const string AtGirl = Driving + "|stay destination|enter girl";

    /// <summary>Builds the level and runs the commands, one a line or split by '|'.</summary>
    static void Play(params string[] commands)
    {
        Level.Build();
        // Joining and splitting lets arguments mix whole commands and '|' lists; empty pieces are
        // dropped, so Play() only builds.
        foreach (var command in string.Join("|", commands).Split('|', StringSplitOptions.RemoveEmptyEntries)) Level.Do(command);
    }

    static int Gold => PlayerPrefs.GetInt("goldBar");

    /// <summary>
    /// Relies on the implicit bool of the result: true only when an active object has this name.
    /// </summary>
    static bool Active(string name) => GameObject.Find(name);

    /// <summary>
    /// Throws when no active object has the name.
    /// </summary>
    static string TextOf(string name) => GameObject.Find(name).GetComponent<Text>().text;

    [Theory]
    [InlineData("wait 4")]
    [InlineData("click skip")]
    public void Intro_EndsByItsClipOrTheSkipButton_AndPlayBegins(string end)
    {
        // Saved before Build, so the level reads weapon 2 at start and Show reports it.
        PlayerPrefs.SetInt("gameSelectedWeapon", 2);
        Play(end, "wait 1");
        Assert.False(Active("cutScenes"));
        Assert.True(Active("HUD"));
        Assert.Equal(new Vector3(10, 0, 5), GameObject.Find("Player").transform.position);
        Assert.StartsWith("Go through", TextOf("objective"));
        Assert.Contains("selected weapon: 2", Level.Show());
        // Together with the wait of 1, this brackets the moment spawner1 turns on: still off 7.9
        // seconds after the intro ends, on by 8.1.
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
        // Exactly the price of 100, so the check cash >= openPrice passes and leaves 0.
        PlayerPrefs.SetInt("dollars", 100);
        Play("click skip", "enter chest", "click openChest");
        Assert.Equal(0, PlayerPrefs.GetInt("dollars"));
        Assert.Equal("0", TextOf("cash"));
        // The exclusive or holds only when exactly one of the two gifts was shown.
        Assert.True(Active("gift1") ^ Active("gift2"));
        Assert.False(Active("openChest"));
    }

    [Fact]
    public void Chest_RefusesWithoutEnoughCash_AndTakesNothing()
    {
        // One short of the price, so nothing is paid.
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
        // Twenty seconds pass while paused and spawner1 still has not appeared, which shows that
        // paused frames advance no game time.
        Play("click skip", "click pause", "wait 20");
        Assert.True(Active("pausePanel"));
        Assert.False(Active("spawner1"));
        Level.Do("click resume");
        // The same 8.1 seconds as in the intro test, counted after the resume.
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
        // The level is rebuilt, but the time scale is not reset by the rebuild, so this checks
        // that restarting puts it back to 1.
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Active("clip1"));
        Assert.False(Active("spawner1") || Active("pausePanel") || Active("HUD"));
    }

    [Fact]
    public void Pickups_CompleteTheirObjectives_AndAreGone()
    {
        Play(ToJeep);
        Assert.False(Active("ammo") || Active("map"));
        Assert.True(Active("miniMap") && Active("jeep") && Active("spawner3"));
        // Two objectives at 20 each.
        Assert.Equal(40, Gold);
        Level.Do("stay carDoor");
        Level.Do("click enterCar");
        Level.Do("enter battery");
        Assert.False(Active("battery"));
        Assert.True(CarToFPSSwitcher._instance.isBatteryFound);
        // Ammo, map, the first car entry and the battery: four objectives, 80 gold.
        Assert.Equal(80, Gold);
    }

    [Fact]
    public void CarDoor_ShowsTheEnterButtonWhileThePlayerStays_AndHidesItOnLeaving()
    {
        Play(ToJeep, "stay carDoor");
        Assert.True(Active("enterCar"));
        Level.Do("exit carDoor");
        Assert.False(Active("enterCar"));
    }

    [Fact]
    public void EnterButton_BeforeTheBattery_CompletesObjective3Once()
    {
        // The second click must add nothing: 40 + 20 = 60.
        Play(ToJeep, "stay carDoor|click enterCar|click enterCar");
        Assert.True(Active("battery"));
        Assert.Equal(60, Gold);
    }

    [Fact]
    public void Car_IsEnteredWithTheBattery_AndLeftWhereTheCarIs()
    {
        Play(Driving);
        Assert.False(Active("Player") || Active("Player Character Model(Clone)"));
        Assert.True(Active("carControls") && Active("exitCar") && Active("destination"));
        Level.Do("click exitCar");
        Assert.False(Active("carControls"));
        Assert.Equal(GameObject.Find("jeep").transform.position, GameObject.Find("Player").transform.position);
        Level.Do("stay carDoor");
        Level.Do("click enterCar");
        Assert.True(Active("carControls"));
        // Driving already ends at 100, so leaving and entering again adds nothing.
        Assert.Equal(100, Gold);
    }

    [Fact]
    public void Destination_CompletesObjective6Once()
    {
        Play(Driving, "stay destination|stay destination");
        Assert.False(Active("destination"));
        Assert.True(Active("girlArea"));
        // The destination adds one objective, 100 + 20; the second stay adds none.
        Assert.Equal(120, Gold);
    }

    [Theory]
    [InlineData("wait 4")]
    [InlineData("click skip")]
    public void Girl_PlaysCutscene2_AndItsEndCompletesObjective7(string end)
    {
        Play(AtGirl);
        Assert.True(Active("clip2"));
        Assert.False(Active("HUD"));
        Level.Do(end);
        Assert.True(Active("HUD") && Active("girlMission") && Active("safeZone"));
        Assert.False(Active("jeep") || Active("girlArea") || Active("cutScenes"));
        // The girl's cutscene adds one objective: 120 + 20.
        Assert.Equal(140, Gold);
    }

    [Fact]
    public void Girl_EnteredTwiceBeforeTheClipEnds_CompletesObjective7Once()
    {
        Play(AtGirl, "enter girl|wait 4");
        // The second entry before the clip ends adds nothing.
        Assert.Equal(140, Gold);
    }

    [Theory]
    [InlineData("wait 4")]
    [InlineData("click skip")]
    public void SafeZone_PlaysTheLastCutscene_AndItsEndShowsTheGameCompletePanel(string end)
    {
        Play(AtGirl, "wait 4|enter safeZone");
        Assert.True(Active("clip3"));
        Assert.False(Active("HUD"));
        Level.Do(end);
        Assert.True(Active("gameComplete") && Active("HUD"));
        Assert.False(Active("cutScenes"));
        // Finishing the last cutscene adds no gold.
        Assert.Equal(140, Gold);
    }

    [Fact]
    public void MainMenuButton_LoadsTheMainMenuScene()
    {
        Play("click skip|click pause");
        int loaded = -1;
        SceneManager.loader = index => loaded = index;
        Level.Do("click mainMenu");
        // The main menu button asks for build index 1; the replaced loader only records it.
        Assert.Equal(1, loaded);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void UpgradesButton_ShowsThatWeaponsStatsInTheArsenal()
    {
        Play("click pistolUpgrades");
        // Line ends are stripped because AppendLine writes Environment.NewLine, which is "\r\n" on
        // Windows.
        Assert.Contains("txt_WeaponName: \"pistol\"\ntxt_TotalWeponUpgradeCount: \"4\"\ntxt_CurrentWeaponUpgradeCount: \"0\"\n" +
            "txt_CurrentWeaponDamage: \"20\"\ntxt_MaxWeaponDamage: \"45\"\ntxt_WeaponAccuracy: \"60\"\ntxt_WeaponRange: \"30\"\n" +
            "txt_WeaponMagazine: \"12\"", Level.Show().Replace("\r", ""));
        Level.Do("click rifleUpgrades");
        Assert.Equal("rifle", TextOf("txt_WeaponName"));
        Assert.Equal("35", TextOf("txt_CurrentWeaponDamage"));
    }

    [Fact]
    public void UpgradesPanel_MakesAsManyItemsAsAsked()
    {
        Play();
        // Building alone makes the panel clone its item template five times.
        Assert.Contains("upgradeItem(Clone) x5", Level.Show());
    }
}
