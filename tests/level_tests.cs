/*
 * Runs scene "1" through the level flow by loading it, stepping frames and calling the IngameGui
 * and game_starter handlers directly. Each test then checks PlayerPrefs keys, game_data progress,
 * Time.timeScale and which panels are active. The play helper is the shared entry point: it sets
 * the level to load and the unlocked progress before LoadScene, runs one frame, and only then
 * starts the game. Tests that use it therefore begin with the start panel dismissed and time
 * running. Coin and rank totals start from zero because the base constructor clears prefs and
 * resets the engine before each test.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class level_tests : game_test
{
    // Loads level `level` with `progress` levels unlocked, runs its first frame and starts it.
    static IngameGui play(int level, int progress = 1)
    {
        // level_no picks the level to load and must be set before LoadScene. set_level_no stores
        // the unlocked progress, which get_level_no reads back after a win.
        game_data.Instance.level_no = level;
        game_data.Instance.set_level_no(progress);
        SceneManager.LoadScene("1");
        // frames rounds 0.02 / 0.02 to exactly one frame, so the scene's first update runs before
        // start_the_game is called.
        frames(0.02f);
        find<game_starter>("game_starter").start_the_game();
        return find<IngameGui>("Ingamegui");
    }

    [Fact]
    public void a_level_waits_behind_its_start_panel_until_started()
    {
        // Saving character 3 before the load is what makes the spawned Player "player_3(Clone)".
        game_data.Instance.set_ist_character_no(3);
        SceneManager.LoadScene("1");
        // A freshly loaded level holds time at 0 until start_the_game runs.
        Assert.Equal(0, Time.timeScale);
        Assert.True(shown("level_start_panel") && shown("info") && !shown("ingame_panel"));
        near(find<game_starter>("game_starter").transform.position, GameObject.FindGameObjectWithTag("Player").transform.position);
        Assert.Equal("player_3(Clone)", GameObject.FindGameObjectWithTag("Player").name);
        Assert.True(shown("level_1(Clone)") && shown("InputManager(Clone)"));

        var starter = find<game_starter>("game_starter");
        starter.start_the_game();
        Assert.True(!shown("level_start_panel") && !shown("info") && shown("ingame_panel"));
        Assert.Equal(1, Time.timeScale);
        // Starting stores info = 1, and the reload below relies on that key to keep the info panel
        // hidden.
        Assert.Equal(1, PlayerPrefs.GetInt("info"));
        // After the in-game panel is hidden, a second start_the_game does not show it again.
        panel("ingame_panel").SetActive(false);
        starter.start_the_game();
        Assert.False(shown("ingame_panel"));

        SceneManager.LoadScene("1");
        Assert.False(shown("info"));
    }

    [Fact]
    public void winning_at_the_saved_progress_pays_unlocks_and_ranks_up()
    {
        // Level 3 with progress 3 is a first win. It pays 30 coins, raises progress to 4 and sets
        // rank_value to 8.
        var gui = play(3, 3);
        gui.game_ended(true);
        Assert.Equal(30, PlayerPrefs.GetInt("total_coins"));
        Assert.Equal(4, game_data.Instance.get_level_no());
        Assert.Equal(8, PlayerPrefs.GetInt("rank_value"));
        Assert.True(shown("level_success_panel") && !shown("ingame_panel"));
        Assert.Equal("30", find<Text>("game_end_total_coins").text);
        Assert.False(shown("rank_reward_show_panel"));
        // The rank reward panel is not shown on the win itself; it appears within the next half
        // second (25 frames), when current_rank becomes 1.
        frames(0.5f);
        Assert.True(shown("rank_reward_show_panel"));
        Assert.Equal(1, PlayerPrefs.GetInt("current_rank"));
    }

    [Theory]
    [InlineData(10, 6)]
    [InlineData(9, 3)]
    public void replaying_an_earlier_level_pays_only_the_bonus(int kills, int coins)
    {
        // With progress 5, level 2 is a replay. It pays 6 coins for 10 kills or 3 for 9 kills with
        // 100 seconds left, and progress stays at 5.
        var gui = play(2, 5);
        GameManager.total_enemies_killed = kills;
        gui.time_remain = 100;
        gui.game_ended(true);
        Assert.Equal(coins, PlayerPrefs.GetInt("total_coins"));
        Assert.Equal(5, game_data.Instance.get_level_no());
    }

    [Fact]
    public void winning_level_9_adds_three_instant_kills()
    {
        // Instant kills start at 1 (power_count reads "1" after play), so 4 here means the level 9
        // win added three.
        play(9, 9).game_ended(true);
        Assert.Equal(4, PlayerPrefs.GetInt("Intant_Power_Kill"));
    }

    [Fact]
    public void losing_shows_the_fail_panel()
    {
        // A loss leaves progress at 1.
        play(1).game_ended(false);
        Assert.True(shown("level_fail_panel"));
        Assert.False(shown("level_success_panel"));
        Assert.Equal(1, game_data.Instance.get_level_no());
    }

    [Fact]
    public void the_items_heal_and_burn_until_none_are_left()
    {
        // Each item count starts at 1.
        var gui = play(1);
        Assert.Equal("1", find<Text>("power_count").text);
        Assert.Equal("1", find<Text>("medi_kit_count").text);
        var health = GameObject.FindGameObjectWithTag("Player").GetComponent<HealthSystem>();
        health.MaxHp = 200;
        health.Hp = 20;
        // With MaxHp 200 and Hp 20, one medkit raises Hp to 120, which is 100 more.
        gui.medic_presssed();
        Assert.Equal(120, health.Hp);
        Assert.Equal("0", find<Text>("medi_kit_count").text);
        gui.intant_power_btn_pressed();
        Assert.Equal("0", find<Text>("power_count").text);
        Assert.True(shown("fire(Clone)"));
        Assert.False(shown("store_panel"));

        // With no medkits left, the press opens store_panel and deactivates vocals_sound instead
        // of healing.
        gui.medic_presssed();
        Assert.True(shown("store_panel") && !gui.vocals_sound.activeSelf);
        gui.back_of_store_ingame();
        gui.intant_power_btn_pressed();
        Assert.True(shown("store_panel"));
        // The empty power press opens the store and spawns no second fire, so only one
        // "fire(Clone)" exists.
        Assert.Equal(1, count("fire(Clone)"));
    }

    [Fact]
    public void pause_help_and_home_move_time_and_panels()
    {
        var gui = play(1);
        gui.game_pause();
        Assert.Equal(0, Time.timeScale);
        Assert.True(shown("pause_panel"));
        gui.resume_pressed();
        Assert.Equal(1, Time.timeScale);
        Assert.False(shown("pause_panel"));
        gui.open_help_panel();
        Assert.Equal(0, Time.timeScale);
        Assert.True(shown("help_panel"));
        gui.resume_help();
        Assert.Equal(1, Time.timeScale);
        Assert.False(shown("help_panel"));

        gui.game_pause();
        // The home button restores timeScale 1 from the paused 0. The switch to main_menu happens
        // later, within the following second of frames, not at once.
        gui.home_btn_pressed();
        Assert.Equal(1, Time.timeScale);
        frames(1);
        Assert.Equal("main_menu", SceneManager.GetActiveScene().name);
    }

    [Theory]
    [InlineData(5, "1", 6)]
    [InlineData(21, "main_menu", 21)]
    public void next_goes_to_the_next_level_and_after_the_last_to_the_menu(int level, string scene, int next_level)
    {
        // Level 5 loads scene "1" with level_no 6. Level 21, the last, loads main_menu and leaves
        // level_no at 21.
        play(level, level).next_btn_pressed();
        frames(1);
        Assert.Equal(scene, SceneManager.GetActiveScene().name);
        Assert.Equal(next_level, game_data.Instance.level_no);
    }

    [Fact]
    public void the_hud_shows_bullets_and_time_and_the_reload_button_locks_the_joystick()
    {
        var gui = play(1);
        var joystick = find<Image>("Joy_stick");
        // reload_btn_active turns off raycasts on both the joystick and its handle, which locks
        // the stick.
        gui.reload_btn_active();
        Assert.False(joystick.raycastTarget || find<Image>("Joy_stick_handle").raycastTarget);
        gui.display_bullets(12);
        Assert.Equal("12", find<Text>("bullets").text);
        Assert.False(joystick.raycastTarget);
        gui.reload_btn.SetActive(true);
        // Showing 12 bullets keeps the stick locked. With reload_btn active, showing 30 unlocks
        // it, and reload_btn_pressed locks it again.
        gui.display_bullets(30);
        Assert.True(joystick.raycastTarget && find<Image>("Joy_stick_handle").raycastTarget);
        gui.reload_btn_pressed();
        Assert.False(joystick.raycastTarget);

        // 125.7 seconds shows as "02:05" and 59.6 as "00:59". The fractional second is dropped,
        // not rounded.
        gui.time_remain = 125.7f;
        gui.update_time_gui();
        Assert.Equal("02:05", find<Text>("time_remain_text").text);
        gui.time_remain = 59.6f;
        gui.update_time_gui();
        Assert.Equal("00:59", find<Text>("time_remain_text").text);
        // The Text is held before game_ended because GameObject.Find only sees active objects.
        // After the game ends, update_time_gui leaves it at "00:59".
        var time_text = find<Text>("time_remain_text");
        gui.game_ended(true);
        gui.time_remain = 10;
        gui.update_time_gui();
        Assert.Equal("00:59", time_text.text);
    }

    [Fact]
    public void winning_level_2_asks_once_whether_to_rate()
    {
        var gui = play(2, 2);
        // The first win on level 2 shows the rate prompt. After the prompt is hidden, a second win
        // does not show it again.
        gui.game_ended(true);
        Assert.True(shown("want_to_rate") && shown("rate_us_panel"));
        panel("want_to_rate").SetActive(false);
        gui.game_ended(true);
        Assert.False(shown("want_to_rate"));

        // yes_or_no stores its argument in yes_no_rate_us. Only the answer 1 shows rate_us_panel
        // again.
        gui.yes_or_no(0);
        Assert.Equal(0, PlayerPrefs.GetInt("yes_no_rate_us"));
        panel("rate_us_panel").SetActive(false);
        gui.yes_or_no(1);
        Assert.Equal(1, PlayerPrefs.GetInt("yes_no_rate_us"));
        Assert.True(shown("rate_us_panel"));
        // rate_us_pressed records rate_us_pressed = 1, hides the panel and opens
        // links.rate_us_link, which appears in the captured console output.
        gui.rate_us_pressed();
        Assert.Equal(1, PlayerPrefs.GetInt("rate_us_pressed"));
        Assert.False(shown("rate_us_panel"));
        Assert.Contains("Opening URL " + links.rate_us_link, log.ToString());
    }

    [Fact]
    public void once_rated_wins_alternate_the_share_panel_and_sharing_pays()
    {
        // With both rate flags saved and rate_us_iterator at 1, wins alternate: the first shows
        // neither panel and the second shows the share panel.
        PlayerPrefs.SetInt("yes_no_rate_us", 1);
        PlayerPrefs.SetInt("rate_us_pressed", 1);
        IngameGui.rate_us_iterator = 1;
        var gui = play(1);
        gui.game_ended(true);
        Assert.False(shown("share_us_panel") || shown("rate_us_panel"));
        gui.game_ended(true);
        Assert.True(shown("share_us_panel"));

        int coins = PlayerPrefs.GetInt("total_coins");
        // Sharing adds 100 coins to the saved total and swaps the share panel for
        // share_added_coins.
        gui.share_game();
        Assert.Equal(coins + 100, PlayerPrefs.GetInt("total_coins"));
        Assert.True(shown("share_added_coins") && !shown("share_us_panel"));
    }

    [Fact]
    public void the_reward_video_doubles_the_level_coins()
    {
        var gui = play(1);
        // A level 1 win pays 20 coins, and the reward video doubles that to a total of 40.
        gui.game_ended(true);
        gui.reward_video_add_coins();
        Assert.Equal(40, PlayerPrefs.GetInt("total_coins"));
        Assert.True(shown("doubled_panel"));
        Assert.Equal("40", find<Text>("double_coins_text").text);
    }

    [Theory]
    [InlineData("Hurricane_Refresh_Content", "Refresh_Hurricane", "hurricane_time", 7)]
    [InlineData("Sword_Refresh_Content", "Refresh_Sword", "sword_time", 12)]
    public void a_cooldown_blocks_its_button_and_counts_down(string overlay_name, string refresh, string text_name, int seconds)
    {
        var gui = play(1);
        var overlay = find<Image>(overlay_name);
        var countdown = find<Text>(text_name);
        // Before a refresh, the overlay lets presses through.
        frames(0.1f);
        Assert.False(overlay.raycastTarget);
        // The refresh method is called by name through reflection, so each data row picks its own
        // cooldown.
        typeof(IngameGui).GetMethod(refresh).Invoke(gui, null);
        Assert.True(overlay.raycastTarget);
        Assert.Equal(0.5f, overlay.color.a);
        // After 3 seconds the countdown reads seconds − 3, for example "4" for the 7-second
        // hurricane, and the overlay still blocks.
        frames(3);
        Assert.Equal((seconds - 3).ToString(), countdown.text);
        Assert.True(overlay.raycastTarget);
        // This runs to 0.1 second past the full cooldown. By then the overlay is clear, passes
        // presses and the text is empty.
        frames(seconds - 2.9f);
        Assert.False(overlay.raycastTarget);
        Assert.Equal(0, overlay.color.a);
        Assert.Equal("", countdown.text);
    }

    [Fact]
    public void music_and_sound_buttons_flip_their_mute_flags()
    {
        var gui = play(1);
        // Each click flips its mute flag and saves "yes" when muted or "no" when not.
        gui.music_clicked(gui.gameObject);
        Assert.True(GameManager.isMusicMute);
        Assert.Equal("yes", PlayerPrefs.GetString("Music"));
        gui.music_clicked(gui.gameObject);
        Assert.False(GameManager.isMusicMute);
        Assert.Equal("no", PlayerPrefs.GetString("Music"));
        gui.sound_clicked(gui.gameObject);
        Assert.True(GameManager.isSoundMute);
        Assert.Equal("yes", PlayerPrefs.GetString("Sound"));
        gui.sound_clicked(gui.gameObject);
        Assert.False(GameManager.isSoundMute);
        Assert.Equal("no", PlayerPrefs.GetString("Sound"));
    }

    [Fact]
    public void pausing_shows_an_ad_and_removing_ads_stays_unpaid()
    {
        // Every pause shows an ad. remove_adds logs that the purchase is unpaid, and ads keep
        // showing afterwards.
        var gui = play(1);
        gui.game_pause();
        Assert.Contains("ad shown", log.ToString());
        gui.remove_adds();
        Assert.Contains("the purchase is unpaid", log.ToString());
        // The log is cleared so the next check sees only the second pause's output.
        log.GetStringBuilder().Clear();
        gui.game_pause();
        Assert.Contains("ad shown", log.ToString());
    }
}
