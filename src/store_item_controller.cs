/*
 * Tracks two consumable counts, power kill and medic kit, stored in PlayerPrefs. Awake seeds each
 * key to 1 if it is missing, and Start loads both counts and shows them on the IngameGui found by
 * the "Ingamegui" tag. Each use decrements and saves its count only when it is above zero.
 */
using UnityEngine;

public class store_item_controller : MonoBehaviour
{
    GameObject player;
    IngameGui gui_script;

    int power_count;
    int medic_pack_count;

    void Awake()
    {
        set_player_prefs();
    }

    // Use this for initialization
    void Start()
    {
        // gui_script is still null at this point, so the GUI refresh inside this call is skipped
        // and the explicit refresh below covers it.
        calculate_variable_values();
        gui_script = GameObject.FindGameObjectWithTag("Ingamegui").GetComponent<IngameGui>();
        set_gui_values();
        if (GameObject.FindGameObjectWithTag("Player")) {
            player = GameObject.FindGameObjectWithTag("Player");
        }
    }

    public void set_player_prefs()
    {
        if (PlayerPrefs.HasKey("Intant_Power_Kill") == false) {
            PlayerPrefs.SetInt("Intant_Power_Kill", 1);
        }
        if (PlayerPrefs.HasKey("Player_Medic") == false) {
            PlayerPrefs.SetInt("Player_Medic", 1);
        }
    }

    public void calculate_variable_values()
    {
        power_count = PlayerPrefs.GetInt("Intant_Power_Kill");
        medic_pack_count = PlayerPrefs.GetInt("Player_Medic");
        if (gui_script != null) {
            set_gui_values();
        }
    }

    public void set_gui_values()
    {
        gui_script.set_items_gui_values(power_count, medic_pack_count);
    }

    public void consume_power_strike()
    {
        // At zero nothing is consumed, so the count never goes negative, but the GUI is still
        // refreshed.
        if (power_count > 0) {
            power_count = power_count - 1;
            PlayerPrefs.SetInt("Intant_Power_Kill", power_count);
        } 
        set_gui_values();
    }

    public void use_medic_kit()
    {
        // Both a tagged player found at Start and a positive count are required. Otherwise the
        // call changes nothing, not even the GUI.
        if (player != null) {
            if (medic_pack_count > 0) {
                // The heal request is sent before the count drops and is saved.
                player.SendMessage("use_medic_kit");
                medic_pack_count = medic_pack_count - 1;
                PlayerPrefs.SetInt("Player_Medic", medic_pack_count);
                set_gui_values();
            }         
        }
    }

}
