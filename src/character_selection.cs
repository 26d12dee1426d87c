/*
 * Runs a character selection screen that shows one entry of guns at a time, counting slots from 1,
 * and switches on the matching character in the scene object tagged "characters". On enable it
 * starts from the character number held by game_data, then next, prev and direct clicks move the
 * selection, and buying spends coins kept in PlayerPrefs and saves the unlock. Most handlers look
 * up the environment component again on each call and send "Click" to the main camera.
 */
using UnityEngine;
using UnityEngine.UI;
public class character_selection : MonoBehaviour {
	public GameObject[] image_btns;
	public Sprite name_red_image;
	public Sprite name_black_image;
	int current_character;
	public GameObject[] guns;
	public static bool is_character_selection = false;
	public GameObject not_enough_coinobj;
	public GameObject loading_panel;
	characer_selection_env charac_env; 
	/// <summary>
	/// Next and prev cycle through slots 1 to 3, so guns needs entries up to index 3.
	/// </summary>
	int total_characters = 3;
	void OnEnable()
	{
		show_total_coins ();
		activate_character ();
		set_game_data_values();
	}
	public void activate_character()
	{
		charac_env = GameObject.FindGameObjectWithTag ("characters").GetComponent<characer_selection_env> ();

		int index = game_data.Instance.get_ist_character_no();
		// Activates only the slot equal to the stored number and deactivates every other slot from
		// 1 up; e.g. stored 2 with four slots shows slot 2 and hides 1 and 3.
		for (int i = 1; i < guns.Length; i++) {
			if (i == index) {
				if (index < guns.Length) {
					guns [index].SetActive (true);
					charac_env.make_charater_on (index);
				} else {
					index = 1;
					guns [index].SetActive (true);
					charac_env.make_charater_on (index);
				}

			} else {
				guns [i].SetActive (false);
			}
		}
		// Remembered so later clicks can hide this slot before showing another.
		current_character = index;
	}



	public void disable_all()
	{	

		for (int i = 1; i < guns.Length; i++) {
			if (guns [i] != null) {
				guns [i].SetActive (false);
			}
		}
	}
	public void character_btn_click(int i)
	{
		charac_env = GameObject.FindGameObjectWithTag ("characters").GetComponent<characer_selection_env> ();
		// Hiding the previous slot first keeps a single gun visible.
		guns[current_character].SetActive(false);
		guns[i].SetActive(true);
		charac_env.make_charater_on (i);
		current_character=i;
		Camera.main.SendMessage ("Click");
	}
	public void next_character_btn_click()
	{
		charac_env = GameObject.FindGameObjectWithTag ("characters").GetComponent<characer_selection_env> ();
		guns [current_character].SetActive (false);

		current_character++;


		// E.g. from 3 the increment gives 4, which is above 3, so it wraps to 1.
		if (current_character > total_characters) {
			current_character = 1;
		}
		guns [current_character].SetActive (true);
		charac_env.make_charater_on(current_character);

		Camera.main.SendMessage ("Click");
	}
	public void prev_character_btn_click()
	{
		charac_env = GameObject.FindGameObjectWithTag ("characters").GetComponent<characer_selection_env> ();
		guns [current_character].SetActive (false);
		current_character--;
		// E.g. from 1 the decrement gives 0, which wraps to 3.
		if (current_character <= 0) {
			current_character = total_characters;
		}
		guns [current_character].SetActive (true);
		charac_env.make_charater_on(current_character);

		Camera.main.SendMessage ("Click");
	}
	public void show_total_coins()
	{
		// Refreshes every show_values in the scene so displayed totals match PlayerPrefs.
		show_values[] showvaluesScript = FindObjectsOfType (typeof(show_values)) as show_values[];
		
		foreach (show_values script in showvaluesScript) {
			script.show();
		}
	}
	public void buy_character(Text coins_req)
	{
		charac_env = GameObject.FindGameObjectWithTag ("characters").GetComponent<characer_selection_env> ();
		int current_coins = PlayerPrefs.GetInt("total_coins", 0);
		// int.Parse throws if the label text is not an integer.
		int show_required_coins = int.Parse(coins_req.text);
		// E.g. 500 coins and a price of 300 saves the unlock, makes this character the stored
		// choice and writes 200 back.
		if(current_coins>=show_required_coins)
		{                                                                     
			PlayerPrefs.SetInt ("characters_unlocked_" + current_character.ToString (), 1);
			game_data.Instance.set_ist_character_no(current_character);
			disable_all ();
			// After disable_all, this shows only the newly stored character.
			activate_character();
			current_coins = current_coins - show_required_coins;
			PlayerPrefs.SetInt("total_coins", current_coins);
			show_total_coins();
		}
		else
		{   if(not_enough_coinobj!=null)
			{
				not_enough_coinobj.SetActive(true);
				// Hides the characters while the notice shows; if the notice is null, nothing
				// happens.
				charac_env.make_allcharater_off();
			}
		}
		Camera.main.SendMessage ("Click");
	}

	public void set_game_data_values()
	{
		game_data.Instance.set_ist_character_no(current_character );
	}
	public void next_pressed(GameObject obj)
	{
		charac_env = GameObject.FindGameObjectWithTag ("characters").GetComponent<characer_selection_env> ();
		// The choice is stored before the screen is hidden and loading starts.
		set_game_data_values ();
		gameObject.SetActive (false);
		charac_env.make_allcharater_off();
		loading_panel.SetActive(true);
		loading_panel.SendMessage("start_loading","1");
		// A time scale of 0 halts scaled time while loading.
		Time.timeScale = 0;
		Camera.main.SendMessage ("Click");
	}
	public void back_pressed()
	{charac_env = GameObject.FindGameObjectWithTag ("characters").GetComponent<characer_selection_env> ();
		gameObject.SetActive (false);
		charac_env.make_allcharater_off();
		Camera.main.SendMessage ("Click");
	}
	public void rate_us_pressed()
	{
		Camera.main.SendMessage ("Click");
	}
	public void open_store()
	{
	}
	public void make_character_enable()
	{
		// Uses charac_env cached by an earlier lookup, such as the one in activate_character.
		charac_env.make_charater_on (current_character);
	}
	public void make_character_disable()
	{
		charac_env.make_allcharater_off ();
	}

}
