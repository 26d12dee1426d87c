/*
 * Sets up a paused level scene: Awake freezes time, shows the start panel and spawns the character
 * chosen in game_data, a level and the input manager. start_the_game then hides the panel, shows
 * the in-game UI and vocals, and resumes time. The once_called flag makes it run only once.
 */
using UnityEngine;

public class game_starter : MonoBehaviour
{
    public GameObject vocals_sound;
    public GameObject camera_obj;
    public GameObject level_start_panel;
    public GameObject ingame_panel;
    public GameObject[] PlayerPrefab;
    public GameObject[] levels;
    public GameObject info;
    bool once_called;
    GameObject ads_obj;


    private void Awake() {
        // A timeScale of 0 stops physics and scaled-time updates until start_the_game sets it back
        // to 1.
        Time.timeScale = 0f;
        level_start_panel.SetActive(true);

        // The character number from game_data must be a valid index into PlayerPrefab.
        GameObject player_obj = Instantiate(PlayerPrefab[game_data.Instance.get_ist_character_no()]);
        player_obj.transform.position = transform.position;
     

        GameObject levels_obj = Instantiate(levels[1]);
        levels_obj.transform.position = new Vector3(0,0,0);

        Instantiate(Resources.Load("InputManager"), Vector3.zero, Quaternion.identity);
        if (GameObject.FindGameObjectWithTag("ads_obj") != null) {
            ads_obj = GameObject.FindGameObjectWithTag("ads_obj");
          }

        if (!once_called && read_date.dev_release && PlayerPrefs.GetInt("first_time") == 1) {
            show_ads_dev();
          }

        // Creates the key on first run so it can be read later.
        if (!PlayerPrefs.HasKey("info")) {
            PlayerPrefs.SetInt("info", 0);

        }

        // The tip shows on level one until start_the_game hides it and stores the flag.
        if (game_data.Instance.level_no == 1 && PlayerPrefs.GetInt("info") == 0) {
            info.SetActive(true);
        }

    }
    void Start()
    {
        camera_obj.SetActive(true);
    }

    public void start_the_game() {

        // Repeated calls return here and change nothing.
        if (once_called) {
            return;
        }
        once_called = true;
        level_start_panel.SetActive(false);

        if (game_data.Instance.level_no==1 && PlayerPrefs.GetInt("info") == 0)
        {
            info.SetActive(false);
            PlayerPrefs.SetInt("info", 1);
        }
        ingame_panel.SetActive(true);
        vocals_sound.SetActive(true);
        Time.timeScale = 1f;
    }

    public void show_ads_dev() { 
       if(ads_obj != null) {
        }   
    }
}
