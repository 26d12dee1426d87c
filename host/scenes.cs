/*
 * Builds each scene's objects in code from the sceneLoaded callback. build clears the panel list,
 * makes an inactive root named after the scene, fills it through main_menu or level, then
 * activates the root, so scripts wake with their inspector fields already set. The helpers obj,
 * panel, row, text, texts and loading_panel create named, tagged, placed children, using the
 * current root as the default parent; panel also records each panel in panels for the host's
 * report. set writes fields by name through reflection. Any scene name other than main_menu or 1
 * gets an empty root.
 */
using System.Collections.Generic;
using DigitalRuby.PyroParticles;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The game's scenes, built in code when the scene manager loads them: each object with the tags,
/// components and inspector fields that its scripts look up.
/// </summary>
public static class scenes
{
    /// <summary>
    /// The UI panels of the loaded scene, in the order they were built.
    /// </summary>
    public static readonly List<GameObject> panels = new List<GameObject>();
    /// <summary>
    /// Default parent for every object that obj builds without an explicit parent; each build
    /// replaces it, so the helpers only place objects correctly during or after a build.
    /// </summary>
    static GameObject root;

    /// <summary>
    /// mode is never read, so every load clears panels and starts a fresh root the same way.
    /// </summary>
    public static void build(Scene scene, LoadSceneMode mode)
    {
        // Panels of the previous scene are dropped so the report lists only this scene's panels.
        panels.Clear();
        // Everything is built under an inactive root, so the fields are filled before any Awake.
        root = new GameObject(scene.name);
        root.SetActive(false);
        if (scene.name == "main_menu") {
            main_menu();
        } else if (scene.name == "1") {
            level();
        }
        // For main_menu this is the activation that wakes everything; level has already activated
        // the root itself before returning.
        root.SetActive(true);
    }

    /// <summary>
    /// Builds the menu's camera, character row, coin text, character_selection panel with guns and
    /// sub-panels, level_selection panel with its lock rows, and a preview character standing on a
    /// ground collider.
    /// </summary>
    static void main_menu()
    {
        add<Camera>(obj("Main Camera", tag: "MainCamera"));
        var env = add<characer_selection_env>(obj("characters", tag: "characters"));
        // Index 0 is unused: characters and guns count from 1.
        env.characters = row("character_", 4, env.gameObject);
        // show_values writes the saved coin total into this Text when its show method is called.
        add<show_values>(text("coins", root).gameObject);

        var selection = add<character_selection>(panel("character_selection", true));
        selection.image_btns = new GameObject[0];
        selection.guns = row("gun_", 4, selection.gameObject);
        selection.not_enough_coinobj = panel("not_enough_coins", false, selection.gameObject);
        selection.loading_panel = loading_panel(root);
        text("price", selection.gameObject, "300");

        var levels = panel("level_selection", true);
        add<main_menu_1>(levels);
        var locking = add<level_selection_locking>(levels);
        // Each row holds eight markers, level_0 to level_7 and locked_level_0 to locked_level_7,
        // all built inactive.
        locking.unlocked_levels = row("level_", 8, levels);
        locking.locked_levels = row("locked_level_", 8, levels);

        // The preview character stands just above the ground.
        var ground = obj("ground", position: new Vector3(0, -0.5f, 0));
        // This layer index also becomes anim.CollisionLayer's mask below: an index n gives 1 << n,
        // so index 3 would give 8.
        ground.layer = LayerMask.NameToLayer("Ground");
        // With its centre at y = -0.5 and a height of 1, the box's top face lies at y = 0, just
        // under the preview at 0.05.
        add<BoxCollider>(ground).size = new Vector3(20, 1, 20);
        var preview = obj("preview_character", position: new Vector3(0, 0.05f, 0));
        add<CapsuleCollider>(preview).center = new Vector3(0, 1, 0);
        add<AudioSource>(preview);
        add<Animator>(obj("model", preview));
        var anim = add<character_selection_player_anim>(preview);
        anim.land_sound = new AudioClip { name = "land" };
        anim.DustEffectLand = Engine.Prefab("dust");
        anim.CollisionLayer = 1 << ground.layer;
        anim.weapon_selection_script = selection;
        var movement = add<character_selection_player_movement>(preview);
        // run_target sits 6 units along x; start_target copies the preview's starting position.
        movement.target = obj("run_target", position: new Vector3(6, 0.05f, 0));
        movement.target_intial = obj("start_target", position: preview.transform.position);
        movement.weapon_selection_script = selection;
    }

    /// <summary>
    /// Builds a playable level: a follow camera and a disabled fixed-angle camera, the in-game GUI
    /// with its panels and texts, time controllers, fire effects, a game_starter with three player
    /// prefabs and two level prefabs, enemies and props. It then activates the root early so the
    /// fixed camera can be pointed at the spawned player.
    /// </summary>
    static void level()
    {
        var camera = obj("Main Camera", tag: "MainCamera");
        add<Camera>(camera);
        var follow = add<CameraFollowRotate>(camera);
        set(follow, "offsetPosition", new Vector3(0, 3, -6));
        follow.cam_obj = obj("cam_obj");
        follow.right_obj = obj("right_anchor", position: new Vector3(2, 3, -6));
        follow.left_obj = obj("left_anchor", position: new Vector3(-2, 3, -6));
        // Built inactive and handed to game_starter as camera_obj below.
        var fixed_camera_obj = obj("camera_2", active: false);
        var fixed_camera = add<fixed_angle_camera>(fixed_camera_obj);

        var gui_obj = obj("Ingamegui", tag: "Ingamegui");
        add<GameManager>(gui_obj);
        var gui = add<IngameGui>(gui_obj);
        gui.vocals_sound = obj("vocals", active: false);
        var ingame = gui.ingame_panel = panel("ingame_panel", false, gui_obj);
        // Each name must match an IngameGui field. For an unknown name, GetField returns null and
        // the SetValue call in set throws.
        foreach (var name in new[] { "level_fail_panel", "level_success_panel", "store_panel", "pause_panel", "rate_us_panel", "share_us_panel",
                "want_to_rate", "doubled_panel", "share_added_coins", "nec_panel", "help_panel", "rank_reward_show_panel" }) {
            set(gui, name, panel(name, false, gui_obj));
        }
        texts(gui, ingame, "power_count", "medi_kit_count", "bullets", "time_remain_text");
        // These calls read gui.level_success_panel and the other panel fields, so they must come
        // after the loop above has filled them.
        texts(gui, gui.level_success_panel, "game_end_total_coins", "game_end_total_time", "game_end_enemies_killed");
        texts(gui, gui.level_fail_panel, "level_failed_total_coins", "level_failed_total_time", "level_failed_enemies_killed");
        texts(gui, gui.doubled_panel, "double_coins_text");
        texts(gui, gui.rank_reward_show_panel, "rank_number");
        gui.loading_panel = loading_panel(gui_obj);
        gui.controls = obj("controls", ingame);
        gui.reload_btn = obj("reload_btn", ingame, active: false);
        // The handle is parented under the stick rather than the ingame panel.
        gui.Joy_stick = add<Image>(obj("Joy_stick", ingame)).gameObject;
        gui.Joy_stick_handle = add<Image>(obj("Joy_stick_handle", gui.Joy_stick)).gameObject;
        // The items start ready, so the first Update hides both cooldown overlays.
        gui.Hurricane_Refresh_Content = add<Image>(obj("Hurricane_Refresh_Content", ingame));
        gui.Sword_Refresh_Content = add<Image>(obj("Sword_Refresh_Content", ingame));
        gui.Hurricane_Refresh_Content.fillAmount = gui.Sword_Refresh_Content.fillAmount = 0;

        add<store_item_controller>(obj("store_item_controller", tag: "store_item_controller"));
        // Each controller is found by its tag and gets its own countdown Text under the ingame
        // panel.
        add<time_controller_for_freez>(obj("time_controller", tag: "Time_Controller")).Hurricane_Time = text("hurricane_time", ingame);
        add<TimeControllerSwordAttack>(obj("time_controller_sword", tag: "Time_Controller_sword")).Hurricane_Time = text("sword_time", ingame);

        // The prefab sits under an inactive holder, so its scripts get no Awake here; each copy
        // made from it carries the AudioSource and the script.
        var fire = Engine.Prefab("fire");
        add<AudioSource>(fire).clip = new AudioClip { name = "fire" };
        add<FireConstantBaseScript>(fire);
        var power = add<DemoScript>(obj("intant_power_go"));
        power.Fire_Prefab = fire;
        gui.intant_power_go = power.gameObject;
        var flash = Engine.Prefab("flash");
        // Copies of flash use FireBaseScript's defaults: they stop after StartTime + Duration = 3
        // s and are destroyed 3 s later.
        add<FireBaseScript>(flash);
        var effect_2 = add<DemoScript>(obj("fire_2"));
        effect_2.Fire_Prefab = flash;
        effect_2.cam_particles = obj("cam_particles", position: new Vector3(0, 2, -3));

        var starter = add<game_starter>(obj("game_starter", position: new Vector3(0, 0, 2)));
        // The array has length 4 with slot 0 left null; slots 1 to 3 each get a prefab tagged
        // Player with a HealthSystem.
        starter.PlayerPrefab = new GameObject[4];
        for (int i = 1; i < 4; i++) {
            starter.PlayerPrefab[i] = Engine.Prefab("player_" + i);
            starter.PlayerPrefab[i].tag = "Player";
            add<HealthSystem>(starter.PlayerPrefab[i]);
        }
        starter.levels = new[] { Engine.Prefab("level_0"), Engine.Prefab("level_1") };
        starter.level_start_panel = panel("level_start_panel", false);
        starter.ingame_panel = ingame;
        starter.vocals_sound = gui.vocals_sound;
        starter.info = panel("info", false);
        starter.camera_obj = fixed_camera_obj;

        for (int i = 1; i <= 2; i++) {
            // With i = 1 and 2, the enemies stand at (4, 0, 12) and (8, 0, 12), and the tag-only
            // soldiers at (-4, 0, 15) and (-8, 0, 15).
            var enemy = obj("enemy_" + i, tag: "Enemy", position: new Vector3(4 * i, 0, 12));
            add<HealthSystem>(enemy);
            add<Rigidbody>(enemy);
            add<BoxCollider>(enemy).size = new Vector3(1, 2, 1);
            obj("soldier_" + i, tag: "enemy_soldier", position: new Vector3(-4 * i, 0, 15));
        }
        add<air_strike_movement>(obj("air_strike"));
        var car = add<moving_car_script>(obj("car", position: new Vector3(-10, 0, 20)));
        // The car starts at (-10, 0, 20), and its three waypoints trace a rectangle back to (10,
        // 0, 20).
        car.position = new[] { obj("waypoint_1", position: new Vector3(-10, 0, 30)).transform,
            obj("waypoint_2", position: new Vector3(10, 0, 30)).transform, obj("waypoint_3", position: new Vector3(10, 0, 20)).transform };
        add<rotation>(obj("spinner", position: new Vector3(0, 1, 25))).speed = 90;
        add<DS_Decals>(obj("decals"));
        add<DS_SkinnedDecals>(obj("skinned_decals"));
        add<ads_manager>(obj("ads_obj", tag: "ads_obj"));
        add<array_class_of_trans>(obj("transforms")).class_of_trans_array = new class_of_trans[0];

        // game_starter places the player in its Awake; the fixed-angle camera follows it from its Start.
        root.SetActive(true);
        // This runs after the early activation but before the next frame sends Start, so the
        // target is set by the time the camera starts.
        fixed_camera.target = GameObject.FindGameObjectWithTag("Player");
    }

    /// <summary>
    /// Builds an inactive loading panel with a loading_text script, two Texts and two bar Images;
    /// both scenes use it under different parents.
    /// </summary>
    static GameObject loading_panel(GameObject parent)
    {
        var loading_panel = panel("loading_panel", false, parent);
        var loading = add<loading_text>(loading_panel);
        loading.objs = new GameObject[0];
        loading.loading_string = text("loading_string", loading_panel);
        loading.percentage_loaded = text("percentage_loaded", loading_panel);
        loading.loading_bar = add<Image>(obj("loading_bar", loading_panel));
        loading.loading_bar_bg = add<Image>(obj("loading_bar_bg", loading_panel));
        return loading_panel;
    }

    /// <summary>
    /// Position is applied after parenting, so it is a world position. Activeness is set last;
    /// under the still-inactive root, an active child wakes only when the root does.
    /// </summary>
    static GameObject obj(string name, GameObject parent = null, bool active = true, string tag = "Untagged", Vector3 position = default)
    {
        var obj = new GameObject(name) { tag = tag };
        obj.transform.SetParent((parent ?? root).transform);
        obj.transform.position = position;
        obj.SetActive(active);
        return obj;
    }

    static GameObject panel(string name, bool active, GameObject parent = null)
    {
        var panel = obj(name, parent, active);
        // Recorded in creation order, which is the order the host's report prints.
        panels.Add(panel);
        return panel;
    }

    static GameObject[] row(string name, int count, GameObject parent)
    {
        // Builds count inactive children named name0 to name(count - 1); row("gun_", 4, …) gives
        // gun_0 to gun_3.
        var row = new GameObject[count];
        for (int i = 0; i < count; i++) {
            row[i] = obj(name + i, parent, false);
        }
        return row;
    }

    static Text text(string name, GameObject parent, string value = "")
    {
        // The Text sits on a new active child and starts with the given value, empty by default.
        var text = add<Text>(obj(name, parent));
        text.text = value;
        return text;
    }

    // Each Text is named after the inspector field that holds it.
    static void texts(object owner, GameObject parent, params string[] names)
    {
        foreach (var name in names) {
            set(owner, name, text(name, parent));
        }
    }

    /// <summary>
    /// The new() constraint limits T to component types with a public parameterless constructor.
    /// </summary>
    static T add<T>(GameObject obj) where T : Component, new() => obj.AddComponent<T>();

    /// <summary>
    /// Fills an inspector field, serialized private ones included, as a scene file does.
    /// </summary>
    public static void set(object owner, string field, object value) =>
        owner.GetType().GetField(field, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
            .SetValue(owner, value);
}
