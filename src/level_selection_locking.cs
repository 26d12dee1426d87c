/*
 * Each time the level list is enabled, it works out how many levels of the mission chosen in the
 * main menu are open, from the saved level number, and shows the unlocked or locked marker for
 * each.
 */
using UnityEngine;
using UnityEngine.UI;

public class level_selection_locking : MonoBehaviour {

	private int mission_selected;
	public GameObject[] unlocked_levels;
	public GameObject[] locked_levels;

	private int levels_unlocked=1;

	void OnEnable(){
		levels_unlocked = game_data.Instance.get_level_no();
		mission_selected=main_menu_1.mission_no;
		int get_unlocked_levels;
		// With levels_in_mission 5 and level 7: mission 1 gets 7 % 5 = 2 open, mission 2 gets
		// none, and mission 0 gets all.
		if(levels_unlocked/mission_sel_locking.levels_in_mission==mission_selected){
				get_unlocked_levels =levels_unlocked % mission_sel_locking.levels_in_mission;
		}
		else if(levels_unlocked/mission_sel_locking.levels_in_mission<mission_selected){
				get_unlocked_levels=0;
		}
		else{
				get_unlocked_levels=levels_unlocked;
		}

		// Indexes run from 1, so both arrays need levels_in_mission + 1 entries.
		for(int i=1;i<=mission_sel_locking.levels_in_mission;i++){
			if(i<=get_unlocked_levels){
				unlocked_levels [i].SetActive (true);
			}
			else{
				unlocked_levels [i].SetActive (false);
			}
			if(i>get_unlocked_levels){
				locked_levels [i].SetActive (true);
			}
			else{
				locked_levels [i].SetActive (false);
			}
		}
	}
}
