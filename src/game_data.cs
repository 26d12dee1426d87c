using UnityEngine;

/// <summary>
/// The game's state between scenes: the level being played, and the saved progress and character.
/// </summary>
public class game_data
{
    static game_data instance;
    public int level_no = 1;

    public static game_data Instance {
        get {
            if (instance == null) {
                instance = new game_data();
            }
            // IngameGui asks the rating question only while the saved answer is -1.
            if (!PlayerPrefs.HasKey("yes_no_rate_us")) {
                PlayerPrefs.SetInt("yes_no_rate_us", -1);
            }
            return instance;
        }
    }

    /// <summary>
    /// The highest unlocked level.
    /// </summary>
    public int get_level_no()
    {
        return PlayerPrefs.GetInt("level_no", 1);
    }

    public void set_level_no(int i)
    {
        PlayerPrefs.SetInt("level_no", i);
    }

    public int get_ist_character_no()
    {
        return PlayerPrefs.GetInt("ist_character_no", 1);
    }

    public void set_ist_character_no(int i)
    {
        PlayerPrefs.SetInt("ist_character_no", i);
    }
}
