/*
 * Checks the game end to end through Program. Each test queues a scene and lets Load run one frame
 * to build it. It then sends the typed commands a player would and reads object state, PlayerPrefs
 * or captured console output. The engine's object list, the PlayerPrefs file and the static clock
 * are shared, so tests run one at a time, and each constructor call wipes saved values and
 * restores timeScale.
 */
using System;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test loads a scene as Play does and drives it with Play's typed commands.
public class GameTests
{
    /// <summary>
    /// Runs once per process because Setup adds Build to sceneLoaded with +=; calling it per test
    /// would build every scene once more for each earlier call.
    /// </summary>
    static GameTests() => Program.Setup(1920, 1080);

    public GameTests()
    {
        // xUnit makes a new instance for each test, so every test starts with no saved progress or
        // character and an unpaused clock.
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
    }

    static string Load(string scene, params string[] commands)
    {
        SceneManager.LoadScene(scene);
        // LoadScene only queues the scene; the leading "wait 1" runs the frame that builds it and
        // starts its scripts before the given commands run.
        return Run(commands.Prepend("wait 1").ToArray());
    }

    static string Run(params string[] commands)
    {
        var output = new StringWriter();
        // Output stays redirected after this returns. It catches Debug.Log lines and Run's error
        // messages, which are printed rather than thrown.
        Console.SetOut(output);
        foreach (var command in commands) Program.Run(command);
        return output.ToString();
    }

    static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
    /// <summary>
    /// Vector2.ToString drops trailing zeros, so a launch reads as "(20, 0)".
    /// </summary>
    static string Velocity => Get<Rigidbody2D>("Player").velocity.ToString();
    static string Score => Get<TextMeshProUGUI>("Score").text;

    [Fact]
    public void Camera_fits_the_screen_aspect()
    {
        Load("Menu");
        Assert.Equal(5, Get<Camera>("Main Camera").orthographicSize);
        (Screen.width, Screen.height) = (1440, 960);
        Load("Menu");
        (Screen.width, Screen.height) = (1920, 1080);
        // The camera was built at 1440×960 during the second load; 5.93 matches 5 × (16/9) ÷ (3/2)
        // to two places.
        Assert.Equal(5.93f, Get<Camera>("Main Camera").orthographicSize, 2);
    }

    [Fact]
    public void Buttons_change_the_scene_and_exit()
    {
        Load("Menu", "click ChangeScene.LoadScene Levels");
        // Levels is third in the build list, at index 2.
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        Assert.False(Program.Run("click ChangeScene.Exit"));
    }

    [Fact]
    public void Level_select_shows_one_page_at_a_time()
    {
        Load("Levels", "click ChangeScene.MostrarPanel7to12");
        Assert.NotNull(GameObject.Find("BTN_LVL7"));
        Assert.Null(GameObject.Find("BTN_LVL1"));
        Run("click ChangeScene.MostrarPanel1to6");
        Assert.NotNull(GameObject.Find("BTN_LVL1"));
        Assert.Null(GameObject.Find("BTN_LVL7"));
    }

    [Fact]
    public void Locked_levels_follow_saved_progress()
    {
        Load("Levels");
        Assert.False(Get<Button>("BTN_LVL2").interactable);
        PlayerPrefs.SetInt("nivel", 5);
        Load("Levels");
        // The saved values line up with build indices: LVL1 is 3, so 5 reaches LVL3, leaving
        // levels 1 to 3 open and 4 locked.
        Assert.Equal(new[] { true, true, true, false }, Enumerable.Range(1, 4).Select(i => Get<Button>("BTN_LVL" + i).interactable));
    }

    [Fact]
    public void Choosing_a_character_shows_and_saves_it()
    {
        Load("Characters", "click CharacterManager.SelectOption3");
        Assert.Equal("Character3", Get<SpriteRenderer>("Artwork").sprite.name);
        // The saved choice is zero-based: option 3 saves 2.
        Assert.Equal(2, PlayerPrefs.GetInt("selectedOption"));
    }

    [Fact]
    public void Player_wears_the_saved_character()
    {
        PlayerPrefs.SetInt("selectedOption", 4);
        Load("LVL5");
        Assert.Equal("Character5", Get<SpriteRenderer>("Player").sprite.name);
    }

    [Fact]
    public void Drag_on_a_floor_shows_a_line_and_release_launches()
    {
        // The press at the screen centre is world (0, 0); dragging 216 pixels left is 2 world
        // units at 10/1080 per pixel.
        Load("LVL1", "touch Floor", "press 960 540", "drag 744 540");
        var line = Get<LineRenderer>("Player");
        Assert.Equal("(0, 0, 15) (-2, 0, 15)", line.GetPosition(0) + " " + line.GetPosition(1));
        Run("release 744 540");
        Assert.Equal("(20, 0)", Velocity);
        Assert.Equal(0, line.positionCount);
    }

    [Fact]
    public void Force_points_against_the_drag_with_each_axis_clamped()
    {
        Load("LVL1", "touch Floor", "press 960 540", "release 0 432");
        // Releasing at (0, 432) pulls about (−8.89, −1) world units. The result keeps x at three
        // times y although the pull is nearly nine times, so x is capped.
        Assert.Equal("(30, 10)", Velocity);
    }

    [Fact]
    public void Off_the_floor_there_is_no_line_launch_or_count()
    {
        Load("LVL1", "press 960 540", "drag 744 540");
        Assert.Equal(0, Get<LineRenderer>("Player").positionCount);
        // Leaving both surfaces removes their contacts, so the second shot also starts off the
        // floor.
        Run("release 744 540", "touch Floor", "touch Platform", "leave Floor", "leave Platform", "press 960 540", "release 744 540");
        Assert.Equal("(0, 0)", Velocity);
        Assert.Equal("0", Score);
    }

    [Fact]
    public void Platform_enables_shooting_as_the_floor_does()
    {
        Load("LVL1", "touch Platform", "press 960 540", "release 744 540");
        Assert.Equal("(20, 0)", Velocity);
    }

    [Fact]
    public void Shot_counter_counts_launches_and_starts_at_zero_on_each_load()
    {
        Load("LVL2", "touch Floor", "press 960 540", "release 900 540", "press 960 540", "release 900 540");
        Assert.Equal("2", Score);
        Load("LVL2");
        Assert.Equal("0", Score);
    }

    [Fact]
    public void Pause_stops_shooting_and_resume_restores_it()
    {
        // Floor contact is made before pausing; timeScale 0 then also holds back contact messages
        // in Engine.Frame.
        Load("LVL1", "touch Floor", "click ChangeScene.MostrarPanelPause", "press 960 540", "release 744 540");
        Assert.NotNull(GameObject.Find("PanelPause"));
        Assert.Null(GameObject.Find("BTN_Pause"));
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("(0, 0)", Velocity);
        Run("click ChangeScene.ReanudePanelPause", "press 960 540", "release 744 540");
        Assert.Null(GameObject.Find("PanelPause"));
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("(20, 0)", Velocity);
    }

    [Fact]
    public void Resume_without_a_pause_changes_nothing()
    {
        Load("LVL1", "click ChangeScene.ReanudePanelPause", "press 960 540", "release 744 540");
        Assert.Equal("(0, 0)", Velocity);
    }

    [Fact]
    public void Reaching_the_goal_ends_the_level_and_unlocks_the_next()
    {
        // The release comes after the goal and leaves the player at rest; 6 is LVL4's build index,
        // the next level.
        var output = Load("LVL3", "touch Floor", "press 960 540", "drag 744 540", "touch Goal", "release 744 540", "touch Water");
        Assert.Contains("spawned GoalParticles(Clone) at (8, 2, 0)", output);
        Assert.Contains("animation PanelNextLVL: AnimationPanelNextLVL", output);
        Assert.Contains("sound: Goal", output);
        Assert.NotNull(GameObject.Find("PanelNextLVL"));
        Assert.Null(GameObject.Find("BTN_Menu"));
        Assert.Null(GameObject.Find("BTN_Restart"));
        Assert.Equal(0, Get<LineRenderer>("Player").positionCount);
        Assert.Equal("(0, 0)", Velocity);
        Assert.Equal(6, PlayerPrefs.GetInt("nivel"));
    }

    [Fact]
    public void Goal_never_lowers_progress_and_the_last_level_saves_nothing()
    {
        PlayerPrefs.SetInt("nivel", 10);
        Load("LVL3", "touch Goal");
        Assert.Equal(10, PlayerPrefs.GetInt("nivel"));
        PlayerPrefs.DeleteAll();
        // LVL12 is the last level: it prints gg, and the −1 default shows no progress was saved.
        Assert.Contains("gg", Load("LVL12", "touch Goal"));
        Assert.Equal(-1, PlayerPrefs.GetInt("nivel", -1));
    }

    [Fact]
    public void Reset_clears_progress_and_the_chosen_character()
    {
        PlayerPrefs.SetInt("nivel", 8);
        PlayerPrefs.SetInt("selectedOption", 3);
        Load("LVL1", "click PNL_NextLVL.reset");
        Assert.Equal(-1, PlayerPrefs.GetInt("nivel", -1));
        Assert.Equal(-1, PlayerPrefs.GetInt("selectedOption", -1));
    }

    [Fact]
    public void Water_restarts_the_level()
    {
        Load("LVL4", "touch Floor", "press 960 540", "release 744 540", "touch Water");
        Assert.Equal("(0, 0)", Velocity);
        Assert.Equal("LVL4", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void One_music_track_resumes_in_the_menu_and_stops_in_levels()
    {
        Load("LVL1");
        Assert.Contains("sound: Theme", Load("Menu"));
        Assert.DoesNotContain("Theme", Load("Characters") + Load("Menu"));
        // Only one Music object remains, although LVL1 and both Menu loads each built one.
        Assert.Single(Engine.objects, o => o.name == "Music");
        Assert.Contains("sound stopped: Theme", Load("LVL2"));
    }

    [Fact]
    public void Button_click_sound_survives_a_scene_change()
    {
        Load("Menu");
        Assert.Contains("sound: Click", Run("click ButtonSounds.SoundButton", "click ChangeScene.LoadScene Levels"));
        // The click's sound is still playing after the scene change, and later loads leave a
        // single ButtonSounds.
        Assert.True(Get<AudioSource>("ButtonSounds").isPlaying);
        Load("Menu");
        Load("Levels");
        Assert.Single(Engine.objects, o => o.name == "ButtonSounds");
    }

    [Fact]
    public void Impact_sound_plays_only_above_its_speed()
    {
        Assert.Contains("sound: Impact", Load("LVL1", "touch Floor 6"));
        // The typed speed becomes the Collision2D relative velocity: 6 plays the impact and 5 does
        // not.
        Assert.DoesNotContain("Impact", Run("touch Platform 5"));
    }

    [Fact]
    public void Level_1_help_disappears_at_the_first_click()
    {
        Load("LVL1");
        Assert.NotNull(GameObject.Find("HelpAnimation"));
        Run("press 100 100", "release 100 100");
        Assert.Null(GameObject.Find("HelpAnimation"));
    }

    [Fact]
    public void Menu_background_scrolls()
    {
        Load("Menu", "wait 60");
        // Sixty frames of 1/60 s at a speed of 0.1 move the offset by 0.1.
        Assert.Equal(0.1f, Get<RawImage>("Background").uvRect.x, 2);
    }

    [Fact]
    public void Showcase_wears_the_skin_its_enum_names()
    {
        Load("Menu");
        Assert.Equal("Character4", Get<SpriteRenderer>("Showcase").sprite.name);
    }
}
