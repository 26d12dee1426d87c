/*
 * Runs the in-level HUD and end-of-level screens. Its public methods toggle panels, spend
 * consumables counted in PlayerPrefs, and pause through Time.timeScale. Scene changes go to the
 * loading panel by SendMessage. When a level ends, game_ended calls calculate_scores, which awards
 * coins and rank points, advances the stored level number and starts the check_for_rank coroutine.
 * Update drains the two ability cooldown overlays that Refresh_Hurricane and Refresh_Sword start.
 * Coin totals, rank, prompt answers and mute choices persist in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using DarkArtsStudios.ScreenshotCreator;
public class IngameGui : MonoBehaviour {

	public GameObject vocals_sound;
	public GameObject Joy_stick;
	public GameObject Joy_stick_handle;
	public GameObject ingame_panel,level_fail_panel,level_success_panel,store_panel;
	public GameObject loading_panel,pause_panel,rate_us_panel;
	public GameObject share_us_panel,want_to_rate,doubled_panel;
	public GameObject share_added_coins,nec_panel , help_panel,controls, intant_power_go;
	public GameObject rank_reward_show_panel;
	public GameObject reload_btn;
	public  Text power_count,medi_kit_count,game_end_total_coins,game_end_total_time,game_end_enemies_killed;
	public Text double_coins_text;
	public float time_remain;
	public Text time_remain_text;
	public Text bullets,level_failed_total_coins,level_failed_total_time,level_failed_enemies_killed, rank_number;
	private int total_power_packs,total_medic_packs, total_coins;
	private bool game_status;
	private int level_no;
	/// <summary>
	/// Both are static, so they keep counting across scene reloads within one run; rate_us_iterator
	/// drives the odd/even check in check_is_heyzap_avail.
	/// </summary>
	public static int ads_counter, rate_us_iterator=1;
	private GameObject ads_obj;
	private bool should_show_rate_us;
	/// <summary>
	/// Keeps the level-2 rate question from opening more than once on this instance.
	/// </summary>
	private bool once;
	/// <summary>
	/// Set when the level ends; from then on update_time_gui stops refreshing the timer label.
	/// </summary>
	private bool game_ended_bool;
	private float time_taken_to_com_level;
	private GameManager game_manager_script;
	private store_item_controller store_controller;
	private int enemies_killed, level_coins;
	private int level_rank_reward;


	/// <summary>
	/// Cooldown overlay: Refresh_Hurricane fills it and makes it half transparent, Update drains it
	/// over waitTime_For_Hurricane seconds, then hides it. is_Waiting gates the draining and once_
	/// limits the hide to one run per cooldown.
	/// </summary>
	public Image Hurricane_Refresh_Content;
	private bool is_Waiting_For_Hurricane;
	private bool once_Hurricane;
	private float time_Remaining_Hurricane;
	float waitTime_For_Hurricane = 7.0f;


	public Image Sword_Refresh_Content;
	private bool is_Waiting_For_Sword;
	private bool once_Sword;
	private float time_Remaining_Sword;
	float waitTime_For_Sword=12.0f;


	bool isMusicMute;
	bool isSoundMute;
	/// <summary>
	/// The objects tagged "Ingamegui" and "store_item_controller" must be in the scene, or
	/// GetComponent is called on null and throws. The ads object is optional and stays null when
	/// absent, which show_ads and remove_adds check.
	/// </summary>
	void Start () {

		game_manager_script = GameObject.FindGameObjectWithTag("Ingamegui").GetComponent<GameManager>();
		store_controller=GameObject.FindGameObjectWithTag("store_item_controller").GetComponent<store_item_controller>();
		level_no=game_data.Instance.level_no;
		game_ended_bool=false;
		total_coins=PlayerPrefs.GetInt("total_coins");
				if(GameObject.FindGameObjectWithTag("ads_obj")!=null){
			ads_obj=GameObject.FindGameObjectWithTag("ads_obj");
		}
	}
	/// <summary>
	/// Awake runs before Start, so level_no, the end flag and the timers are already reset before
	/// Start reads level_no again from game_data.
	/// </summary>
	void Awake(){
		level_no=game_data.Instance.get_level_no();
	
		game_ended_bool=false;
		time_taken_to_com_level=0f;
		time_remain=0f;
	}
	void Update(){
		// Time.deltaTime is scaled, so with timeScale 0 (pause or help panel) the cooldowns
		// freeze. Each second removes 1/7 of the fill, so a full overlay empties after 7 seconds
		// of play.
		if(is_Waiting_For_Hurricane){
			Hurricane_Refresh_Content.fillAmount -= 1.0f / waitTime_For_Hurricane * Time.deltaTime;
		}
		
		// Image clamps fillAmount to 0..1, so the subtraction lands exactly on 0 and this test
		// fires. Alpha 0 hides the overlay, and raycastTarget false stops it taking pointer hits.
		if(Hurricane_Refresh_Content.fillAmount==0 && !once_Hurricane){
			once_Hurricane=true;
			is_Waiting_For_Hurricane=false;
			
			Color new_color=Hurricane_Refresh_Content.color;
			new_color.a = 0.0f;
			Hurricane_Refresh_Content.color = new_color;
			Hurricane_Refresh_Content.raycastTarget=false;
		}

		if(is_Waiting_For_Sword){
			Sword_Refresh_Content.fillAmount -= 1.0f / waitTime_For_Sword * Time.deltaTime;
		}
		
		// Same end-of-cooldown handling as the hurricane overlay, after 12 seconds.
		if(Sword_Refresh_Content.fillAmount==0 && !once_Sword){
			once_Sword=true;
			is_Waiting_For_Sword=false;
			
			Color new_color=Sword_Refresh_Content.color;
			new_color.a = 0.0f;
			Sword_Refresh_Content.color = new_color;
			Sword_Refresh_Content.raycastTarget=false;
		}
	}
	public void restart_btn_pressed(){
		loading_panel.SetActive(true);
		loading_panel.SendMessage("start_loading_loaded");
	}

	/// <summary>
	/// timeScale is global and survives scene loads, so it is set back to 1 in case the level was
	/// paused.
	/// </summary>
	public void home_btn_pressed(){
		loading_panel.SetActive(true);
		loading_panel.SendMessage("start_loading","main_menu");
		Time.timeScale=1;
	}

	/// <summary>
	/// Example: from level 21 the sum is 22, so game_data keeps its old level_no; any lower value
	/// is stored and scene "1" loads.
	/// </summary>
	public void next_btn_pressed(){
		level_no=level_no+1;
		// After the last level it goes back to main_menu.
		if(level_no==22){
			loading_panel.SetActive(true);
			loading_panel.SendMessage("start_loading","main_menu");
			return;
		}
		game_data.Instance.level_no=level_no;
		loading_panel.SetActive(true);
		loading_panel.SendMessage("start_loading","1");
	}
	/// <summary>
	/// The rate question needs level 2, no earlier showing on this instance, and a stored -1;
	/// GetInt returns 0 for a missing key. A stored 1 runs the rate/share prompt logic on every
	/// win. On failure only the fail panel opens and no coins are saved.
	/// </summary>
	public void game_ended(bool status){
		vocals_sound.SetActive(false);
		game_ended_bool=true;
		game_status=status;
		if(status){
			calculate_scores();
			if(level_no==2 && !once && PlayerPrefs.GetInt("yes_no_rate_us")==-1){
				want_to_rate.SetActive(true);
				check_is_heyzap_avail();
				once=true;
			}
			if(PlayerPrefs.GetInt("yes_no_rate_us")==1){
				check_is_heyzap_avail();
			}

		}
		else{
			level_fail_panel.SetActive(true);
		}
	}
	/// <summary>
	/// When the reload button is visible, a new ammo count turns joystick input back on, undoing
	/// reload_btn_active and reload_btn_pressed.
	/// </summary>
	public void display_bullets(int i){
		bullets.text = i.ToString();
		if(reload_btn.activeInHierarchy){
			Joy_stick.GetComponent<Image>().raycastTarget=true;
			Joy_stick_handle.GetComponent<Image>().raycastTarget=true;
		}
	}
	public void reload_btn_active(){
		Joy_stick.GetComponent<Image>().raycastTarget=false;
		Joy_stick_handle.GetComponent<Image>().raycastTarget=false;
	}
	public void reload_btn_pressed(){
		Joy_stick.GetComponent<Image>().raycastTarget=false;
		Joy_stick_handle.GetComponent<Image>().raycastTarget=false;
	}
	/// <summary>
	/// A positive saved count lets store_controller handle the kit and gives 100 health to the
	/// object tagged Player. With none left, the vocals stop and the store panel opens instead.
	/// </summary>
	public void medic_presssed(){
		int medic_count= PlayerPrefs.GetInt("Player_Medic");
		if(medic_count>0){
			store_controller.use_medic_kit ();
			GameObject.FindGameObjectWithTag("Player").GetComponent<HealthSystem>().AddHealth(100);
		}
		else{
				vocals_sound.SetActive(false);
			store_panel.SetActive(true);
		}
	}

	/// <summary>
	/// Same pattern as medic_presssed for the instant-kill power: the count comes from
	/// "Intant_Power_Kill" and the effect is started by sending StartCurrent to intant_power_go.
	/// </summary>
	public void intant_power_btn_pressed()
	{
		int power_kill_count= PlayerPrefs.GetInt("Intant_Power_Kill");
		if(power_kill_count>0){
			store_controller.consume_power_strike();
			intant_power_go.SendMessage ("StartCurrent");
		}
		else{
				vocals_sound.SetActive(false);
			store_panel.SetActive(true);
		}
	}

	/// <summary>
	/// Kill bonus example: time_remain 120 gives a threshold of 12, so 12 or more kills add 6 to
	/// level_coins and fewer add 3.
	/// </summary>
	public void calculate_scores(){
        if(PlayerPrefs.GetInt("first_time") ==0){
            PlayerPrefs.SetInt("first_time", 1);
        }
		show_ads();

		total_coins = PlayerPrefs.GetInt("total_coins");
		enemies_killed = GameManager.total_enemies_killed;
		
		float time_left = time_remain;
		float time_temp = time_left / 10;
		int temp_2=0;
		if(enemies_killed >= time_temp){
			temp_2 = 6;
		}
		else{
			temp_2 = 3;
		}
		level_coins=level_coins+temp_2;

		// The rank score grows by twice the stored level plus 2; for example, it grows by 8 on
		// level 3.
		if(game_status == true)
		{
			int level_no_temp=game_data.Instance.get_level_no();
			level_rank_reward=PlayerPrefs.GetInt ("rank_value");
			level_rank_reward+=(level_no_temp*2+2);
			PlayerPrefs.SetInt ("rank_value",level_rank_reward);
			
            // Progress advances only when level_no is at or past the stored level. In that case
            // level_coins becomes 15 + 5 × level_no (30 on level 3, replacing the kill bonus),
            // level 9 also grants 3 instant-power uses, and the stored level goes up by one.
            // Replaying an earlier level keeps only the kill bonus.
            if(level_no >= level_no_temp){

				if(level_no_temp==9){
					int temp=PlayerPrefs.GetInt("Intant_Power_Kill");
					temp+=3;
					PlayerPrefs.SetInt("Intant_Power_Kill",temp);
				}
				level_coins= 15+level_no*5;
				level_no_temp++;
                game_data.Instance.set_level_no(level_no_temp);
            }
			total_coins = total_coins + level_coins;
			PlayerPrefs.SetInt("total_coins", total_coins);
			
			// rank_value is saved above before this coroutine reads it after its delay.
			StartCoroutine (check_for_rank());

			ingame_panel.SetActive(false);
			pause_panel.SetActive(false);
			level_success_panel.SetActive(true);
			
			game_end_total_coins.text = level_coins.ToString();
			
			// Example: 125.7 seconds shows as 02:05.
			string string_time = string.Format("{0:00}:{1:00}",Mathf.FloorToInt(time_remain/60),Mathf.FloorToInt(time_remain)%60);
		
			game_end_total_time.text = string_time;
			game_end_enemies_killed.text = enemies_killed.ToString();
		}
		else{
			temp_2 = PlayerPrefs.GetInt("total_coins");
			temp_2+=total_coins;
			PlayerPrefs.SetInt("total_coins",temp_2);

			level_failed_total_coins.text = total_coins.ToString();

			string string_time = string.Format("{0:00}:{1:00}",Mathf.FloorToInt(time_remain/60),Mathf.FloorToInt(time_remain)%60);
			
						level_failed_total_time.text = string_time;
			level_failed_enemies_killed.text = enemies_killed.ToString();
			show_ads();
			ingame_panel.SetActive(false);
			pause_panel.SetActive(false);
			level_fail_panel.SetActive(true);
		}

	}

    /// <summary>
    /// The score needed to leave rank r is 8 × 2^(r−1): 4 for rank 0, 8 for rank 1, 16 for rank 2.
    /// At most one rank is gained per call. WaitForSeconds uses scaled time, so it does not resume
    /// while timeScale is 0.
    /// </summary>
    IEnumerator check_for_rank() {
            yield return new WaitForSeconds(0.4f);


            int current_rank = PlayerPrefs.GetInt ("current_rank");
            float next_rank_value = (4 * Mathf.Pow (2, (current_rank - 1))) * 2;
            if (next_rank_value <= PlayerPrefs.GetInt ("rank_value")) {
                current_rank++;
                rank_number.text = current_rank.ToString ();
                PlayerPrefs.SetInt ("current_rank", current_rank);
                next_rank_value = (4 * Mathf.Pow (2, (current_rank - 1))) * 2;
                
                rank_reward_show_panel.SetActive(true);
            
            }
            // percentage measures progress from half the next threshold. At rank 1 (threshold 8)
            // with score 6 it is |6 − 4| / 4 = 0.5. A score of 4 on level 1 takes rank 0 to rank
            // 1, where the formula gives 0, so 0.5 is stored instead.
            float prev_rank_value = (next_rank_value / 2);
            float diff = Mathf.Abs (PlayerPrefs.GetInt ("rank_value") - prev_rank_value);
            
            float percentage = diff / prev_rank_value;
            if (level_no == 1 && PlayerPrefs.GetInt ("rank_value") == 4) {
                PlayerPrefs.SetFloat ("percentage", 0.5f);
            } else {
                PlayerPrefs.SetFloat ("percentage", percentage);
            }
            

    }
	public void rank_reward_show_back()
	{
		rank_reward_show_panel.SetActive(false);
	}

	/// <summary>
	/// With no ads object found, nothing is shown.
	/// </summary>
	public void show_ads(){
		if(ads_obj != null){
			ads_obj.SendMessage("start_ad");
		}
	}
	/// <summary>
	/// Only updates the cached counts and labels; nothing is saved.
	/// </summary>
	public void set_items_gui_values(int power_value,int medic_pack_value){
		total_power_packs = power_value;
		total_medic_packs = medic_pack_value;
		power_count.text = total_power_packs.ToString();
		medi_kit_count.text = total_medic_packs.ToString();

	}

	/// <summary>
	/// The iterator is bumped first, so from its start value of 1 the share panel can appear only
	/// on the 2nd, 4th, 6th call in a run. Until rate_us_pressed is saved, the rate panel is always
	/// shown. After that, the share panel shows on those calls until share_us_propmt is saved, and
	/// otherwise both panels close.
	/// </summary>
	public void check_is_heyzap_avail(){
		rate_us_iterator++;
    
		if(PlayerPrefs.GetInt("rate_us_pressed",0)==0){
			should_show_rate_us=true;
    		rate_us_panel.SetActive(true);
		}
		else if(PlayerPrefs.GetInt("share_us_propmt",0)==0 && rate_us_iterator % 2 == 1){
			should_show_rate_us=false;
			rate_us_panel.SetActive(false);
			share_us_panel.SetActive(true);

		}
		else{
			rate_us_panel.SetActive(false);
			share_us_panel.SetActive(false);
		}
	}
	/// <summary>
	/// 1 saves a yes and goes straight to the prompt logic. 0 saves a no, which game_ended then
	/// never matches. Any other value does nothing.
	/// </summary>
	public void yes_or_no(int temp){
		if(temp==1){
			want_to_rate.SetActive(false);
			PlayerPrefs.SetInt("yes_no_rate_us",1);
			check_is_heyzap_avail();
		}
		else if(temp==0){
			want_to_rate.SetActive(false);
			PlayerPrefs.SetInt("yes_no_rate_us",0);
		}
	}
	/// <summary>
	/// Freezing scaled time also halts the cooldown overlays until resume_pressed sets it back to
	/// 1.
	/// </summary>
	public void game_pause(){
		vocals_sound.SetActive(false);
		show_ads();
		Time.timeScale = 0;
		pause_panel.SetActive(true);
	}
	public void resume_pressed(){
		vocals_sound.SetActive(true);
		Time.timeScale = 1;
		pause_panel.SetActive(false);
	}
	/// <summary>
	/// Once rate_us_pressed is saved, check_is_heyzap_avail stops offering the rate panel.
	/// </summary>
	public void rate_us_pressed(){
		PlayerPrefs.SetInt("rate_us_pressed",1);
		Application.OpenURL(links.rate_us_link);
		rate_us_panel.SetActive(false);
		
	}
	public void rate_us_clossed(){
		rate_us_panel.SetActive(false);
	}
	/// <summary>
	/// time_remain is set from outside; this only formats it, and time_taken_to_com_level keeps the
	/// last shown value.
	/// </summary>
	public void update_time_gui(){
		if(game_ended_bool){
			return;
		}
		// Seconds are floored, as on the end screens, so a value like 59.6 shows as 59.
		string minutes = Mathf.Floor (time_remain / 60).ToString ("00");
	    string seconds = Mathf.Floor (time_remain % 60).ToString ("00");

		string string_time = minutes+":" + seconds;

			time_remain_text.text = string_time;
		time_taken_to_com_level = time_remain;
	}


	/// <summary>
	/// Credits level_coins to the saved total once more, then doubles the shown amount: 30 earned
	/// saves another 30 and shows 60.
	/// </summary>
	public void reward_video_add_coins(){
        int temp=PlayerPrefs.GetInt("total_coins");
		temp+=level_coins;
		PlayerPrefs.SetInt("total_coins",temp);
        doubled_panel.SetActive(true);
        level_coins = level_coins + level_coins;
        double_coins_text.text = level_coins.ToString();
        game_end_total_coins.text = level_coins.ToString();
    }

	public void share_game(){
		PlayerPrefs.SetInt("share_us_propmt",1);
			share_add_coins();
		share_us_panel.SetActive(false);
		share_added_coins.SetActive(true);
	}

	public void simple_share(){
	}
	/// <summary>
	/// The end label shows this level's coins plus 100, not the running total.
	/// </summary>
	public void share_add_coins(){
		int temp=PlayerPrefs.GetInt("total_coins");
		temp+=100;
		PlayerPrefs.SetInt("total_coins",temp);
         total_coins =  total_coins + 100;
		game_end_total_coins.text = (level_coins + 100).ToString ();
	}

    public void share_close_btn() {
        share_us_panel.SetActive(false);
    }

	public void ok_pressed_doubled(){
		doubled_panel.SetActive(false);
	}

	public void ok_pressed_share_added_coins(){
		share_us_panel.SetActive(false);
		share_added_coins.SetActive(false);
	}

    public void fb_link() {
        Application.OpenURL(links.fb_link);
    }

    public void open_help_panel() {
        Time.timeScale = 0;
        help_panel.SetActive(true);
    }

    public void resume_help() {
        help_panel.SetActive(false);
        Time.timeScale = 1;
    }

    public void simple_rate_us() {
        Application.OpenURL(links.rate_us_link);
    }

    public void make_controls_false()
    {
        controls.SetActive(false);
    }


    public void open_nec() {
        nec_panel.SetActive(true);
    }
	/// <summary>
	/// Looks the ads object up again if Start found none, so an object tagged after Start can still
	/// receive buy_remove_ads.
	/// </summary>
	public void remove_adds(){
		if(ads_obj == null){
			ads_obj=GameObject.FindGameObjectWithTag("ads_obj");
		}
			if(ads_obj != null){
				ads_obj.SendMessage("buy_remove_ads");
			}
	}
	public void back_of_store_ingame(){
		vocals_sound.SetActive(true);
		store_panel.SetActive(false);
	}

	public void DeactiveIngamePanel(){
		ingame_panel.SetActive (false);
	}
	
	public void setActiveIngamePanel(){
		ingame_panel.SetActive (true);
	}


	/// <summary>
	/// Starts a 7-second cooldown with a full, half-transparent overlay that takes pointer hits. It
	/// also sends Start_Work to the object tagged Time_Controller, which must exist in the scene.
	/// </summary>
	public void Refresh_Hurricane(){
		
		Hurricane_Refresh_Content.raycastTarget=true;
		Hurricane_Refresh_Content.fillAmount = 1.0f;
		time_Remaining_Hurricane = waitTime_For_Hurricane;
		
		
		GameObject.FindGameObjectWithTag("Time_Controller").SendMessage("Start_Work");
		once_Hurricane=false;
		is_Waiting_For_Hurricane=true;
		
		Color new_color=Hurricane_Refresh_Content.color;
		new_color.a = 0.5f;
		Hurricane_Refresh_Content.color = new_color;		
	}


	/// <summary>
	/// Same as Refresh_Hurricane, with 12 seconds and the Time_Controller_sword tag.
	/// </summary>
	public void Refresh_Sword(){
		
		Sword_Refresh_Content.raycastTarget=true;
		Sword_Refresh_Content.fillAmount = 1.0f;
		time_Remaining_Sword = waitTime_For_Sword;

		GameObject.FindGameObjectWithTag("Time_Controller_sword").SendMessage("Start_Work");
		once_Sword=false;
		is_Waiting_For_Sword=true;
		
		Color new_color=Sword_Refresh_Content.color;
		new_color.a = 0.5f;
		Sword_Refresh_Content.color = new_color;		
	}



	/// <summary>
	/// Flips the local flag and mirrors it to PlayerPrefs ("yes" means muted) and to GameManager's
	/// static flag. The camera gets Click, and the button swaps its sprite.
	/// </summary>
	public void music_clicked(GameObject button_clicked)
	{
		
		if(!isMusicMute)
		{
			Camera.main.SendMessage("Click");
			isMusicMute=true;
			PlayerPrefs.SetString("Music","yes");
			GameManager.isMusicMute=true;
		}
		else
		{
			Camera.main.SendMessage("Click");
			isMusicMute=false;
			PlayerPrefs.SetString("Music","no");
			GameManager.isMusicMute=false;
		}
		
		button_clicked.SendMessage("sprite_swap");
	}
	
	/// <summary>
	/// Same toggle for sound, saved under "Sound", without the Click message and using
	/// sprite_swap2.
	/// </summary>
	public void sound_clicked(GameObject sound_btnClicked)
	{
		if(!isSoundMute)
		{
			isSoundMute=true;
			PlayerPrefs.SetString("Sound","yes");
			GameManager.isSoundMute=true;
		}
		else
		{
			isSoundMute=false;
			PlayerPrefs.SetString("Sound","no");
			GameManager.isSoundMute=false;
		}
		
		sound_btnClicked.SendMessage("sprite_swap2");
	}
}
