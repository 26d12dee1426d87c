/*
 * Checks the main_menu scene: browsing and buying in character_selection, the preview character's
 * landing and running, the level buttons chosen from saved progress and mission, and
 * loading_text's count-up before a scene switch. Most checks read state only through which objects
 * are active. character_shown returns 0 when none of character_1 to character_3 is active, and
 * SingleOrDefault throws if more than one is.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class main_menu_tests : game_test
{
    static int character_shown() => Enumerable.Range(1, 3).SingleOrDefault(i => shown("character_" + i));

    /// <summary>
    /// The saved character and coins are set before LoadScene so the scene reads them on load.
    /// </summary>
    static character_selection open_selection(int saved_character, int coins)
    {
        game_data.Instance.set_ist_character_no(saved_character);
        PlayerPrefs.SetInt("total_coins", coins);
        SceneManager.LoadScene("main_menu");
        return find<character_selection>("character_selection");
    }

    [Fact]
    public void opening_the_selection_shows_the_saved_character_and_the_buttons_switch()
    {
        var selection = open_selection(3, 40);
        Assert.Equal(3, character_shown());
        Assert.True(shown("gun_3") && !shown("gun_1"));
        Assert.Equal("40", find<Text>("coins").text);

        // Browsing wraps around: next from 3 goes to 1 and prev from 1 goes back to 3. The shown
        // gun follows the character.
        selection.next_character_btn_click();
        Assert.Equal(1, character_shown());
        Assert.True(shown("gun_1") && !shown("gun_3"));
        selection.prev_character_btn_click();
        Assert.Equal(3, character_shown());
        selection.character_btn_click(2);
        Assert.Equal(2, character_shown());
    }

    [Fact]
    public void buying_a_character_spends_coins_or_shows_the_notice()
    {
        // Character 2 costs 300 here: 500 coins drop to 200. Buying also unlocks it, selects it
        // and updates the coins text.
        var selection = open_selection(1, 500);
        selection.character_btn_click(2);
        selection.buy_character(find<Text>("price"));
        Assert.Equal(1, PlayerPrefs.GetInt("characters_unlocked_2"));
        Assert.Equal(2, game_data.Instance.get_ist_character_no());
        Assert.Equal(200, PlayerPrefs.GetInt("total_coins"));
        Assert.Equal("200", find<Text>("coins").text);

        // A buy that 200 coins cannot cover shows not_enough_coins, hides every character and
        // spends nothing.
        selection.buy_character(find<Text>("price"));
        Assert.True(shown("not_enough_coins"));
        Assert.Equal(0, character_shown());
        Assert.Equal(200, PlayerPrefs.GetInt("total_coins"));
    }

    [Fact]
    public void next_loads_the_level_behind_the_loading_panel_and_back_closes()
    {
        var selection = open_selection(1, 0);
        selection.back_pressed();
        Assert.False(shown("character_selection"));
        Assert.Equal(0, character_shown());

        // next_pressed shows the loading panel and freezes time. Scene "1" becomes active within
        // the next second of frames.
        selection.next_pressed(null);
        Assert.True(shown("loading_panel"));
        Assert.Equal(0, Time.timeScale);
        frames(1);
        Assert.Equal("1", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void the_preview_character_lands_once_on_the_ground()
    {
        // On the ground, the preview lands exactly once: one dust object and one "plays land once"
        // log line.
        SceneManager.LoadScene("main_menu");
        frames(0.5f);
        Assert.True(find<Animator>("model").GetBool("land"));
        Assert.Equal(1, count("dust(Clone)"));
        Assert.Single(log.ToString().Split('\n'), line => line.Contains("plays land once"));
    }

    [Fact]
    public void the_preview_character_in_the_air_does_not_land()
    {
        SceneManager.LoadScene("main_menu");
        // Raised to y 3, the preview never lands.
        GameObject.Find("preview_character").transform.position = new Vector3(0, 3, 0);
        frames(0.5f);
        Assert.False(find<Animator>("model").GetBool("land"));
        Assert.Equal(0, count("dust(Clone)"));
        Assert.DoesNotContain("plays land", log.ToString());
    }

    [Fact]
    public void the_preview_character_runs_to_its_target_and_stops()
    {
        SceneManager.LoadScene("main_menu");
        var preview = GameObject.Find("preview_character");
        // run_away_next sets the run flag at once. The preview reaches x 2.5 after 0.5 s and x 6
        // after 2 s.
        preview.GetComponent<character_selection_player_movement>().run_away_next();
        Assert.True(find<Animator>("model").GetBool("run"));
        frames(0.5f);
        near(new Vector3(2.5f, 0.05f, 0), preview.transform.position);
        frames(1.5f);
        near(new Vector3(6, 0.05f, 0), preview.transform.position);

        // Once stopped, moving run_target does not start it again.
        GameObject.Find("run_target").transform.position = new Vector3(20, 0, 0);
        frames(0.5f);
        near(new Vector3(6, 0.05f, 0), preview.transform.position);
    }

    [Theory]
    [InlineData(1, "ULLLLLL")]
    [InlineData(0, "UUUUUUU")]
    [InlineData(2, "LLLLLLL")]
    public void the_level_buttons_follow_the_progress_and_the_mission(int mission, string expected)
    {
        // With progress 8, mission 1 unlocks only the first of seven buttons, mission 0 unlocks
        // all seven and mission 2 locks all seven. '?' marks a button whose two objects are both
        // shown or both hidden.
        game_data.Instance.set_level_no(8);
        main_menu_1.mission_no = mission;
        SceneManager.LoadScene("main_menu");
        var buttons = Enumerable.Range(1, 7).Select(i =>
            shown("level_" + i) && !shown("locked_level_" + i) ? 'U' : !shown("level_" + i) && shown("locked_level_" + i) ? 'L' : '?');
        Assert.Equal(expected, string.Concat(buttons));
    }

    [Fact]
    public void the_loading_screen_counts_up_holds_at_99_and_switches_scenes()
    {
        SceneManager.LoadScene("main_menu");
        var loading_panel = panel("loading_panel");
        loading_panel.SetActive(true);
        var loading = loading_panel.GetComponent<loading_text>();
        loading.start_loading("1");
        var dots = new List<string>();
        var percentages = new List<string>();
        // The loop stops on the first frame where the active scene is no longer main_menu, so the
        // last samples come from just before the switch.
        while (SceneManager.GetActiveScene().name == "main_menu") {
            Engine.Frame();
            dots.Add(loading.loading_string.text);
            percentages.Add(loading.percentage_loaded.text);
        }
        // The dots text starts empty and gains one dot every 8 frames, sampled on frames 8, 16 and
        // 24.
        Assert.Equal(new[] { "", "LOADING .", "LOADING ..", "LOADING ..." }, dots.Where((d, i) => i % 8 == 7 || i == 0).Take(4));
        // The percentage rises by 11 each frame and holds at "99%" for at least 15 frames. It
        // reads "Done" on the frame before the switch.
        Assert.Equal(new[] { "0%", "11%", "22%" }, percentages.Take(3));
        Assert.Equal(Enumerable.Repeat("99%", 15), percentages.SkipWhile(p => p != "99%").Take(15));
        Assert.Equal("Done", percentages.Last());
        Assert.Equal("1", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void reloading_loads_the_current_scene_again()
    {
        SceneManager.LoadScene("main_menu");
        var old = panel("loading_panel");
        old.SetActive(true);
        // start_loading_loaded reloads the active scene. The old panel then compares equal to null
        // because Unity's == treats destroyed objects that way.
        old.GetComponent<loading_text>().start_loading_loaded();
        frames(1);
        Assert.True(old == null);
        Assert.Equal("main_menu", SceneManager.GetActiveScene().name);
        Assert.NotNull(GameObject.Find("character_selection"));
    }
}
