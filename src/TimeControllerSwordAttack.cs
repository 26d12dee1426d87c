/*
 * Runs a countdown in the Hurricane_Time text. Start_Work sets the end 12 seconds ahead and turns
 * on do_it, Update shows the rounded seconds left each frame, and at zero the text is cleared and
 * updates stop. OnEnable re-bases the end on temp_time, so re-enabling restarts the full
 * countdown.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimeControllerSwordAttack : MonoBehaviour
{
    public float total_time=12;
    float init_time;
    float end_time;
    float time_change_at;
    public Text Hurricane_Time;
    float temp_time;
    bool do_it = false;
    // Start is called before the first frame update
    void Start()
    {
        Hurricane_Time.text = string.Empty;
        do_it = false;
     init_time =Time.time;
     end_time=init_time + total_time;
     time_change_at=total_time-1;
     temp_time=total_time;
    }
    private void OnEnable()
    {
         init_time =Time.time;
         end_time=init_time + temp_time;
        time_change_at=temp_time-1;
    }
    // Update is called once per frame
    void Update()
    {
    if(do_it==true)
    {
     // total_time now holds the seconds left: started at Time.time 30 and read at 35.4, it is 6.6,
     // shown as 7.
     total_time=end_time - Time.time;
     time_change_at=time_change_at-1;
     Hurricane_Time.text = string.Empty+Mathf.RoundToInt(total_time);
     if(total_time<=0)
     {
      time_finished();
      do_it=false;
     }
    }
    }
    public void time_finished()
    {
        Hurricane_Time.text = string.Empty;
    }
    public void Start_Work()
    {
    init_time =Time.time;
     end_time=init_time + 12;
     time_change_at=11;
     temp_time=12;
    do_it=true;
    }
}
