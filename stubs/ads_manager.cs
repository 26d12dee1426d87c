// Stand-in for the ad and in-app purchase service that IngameGui reaches through the object
// tagged ads_obj. An ad is a printed line; the remove-ads purchase always answers unpaid, so the
// ads stay.
using UnityEngine;

public class ads_manager : MonoBehaviour
{
    void start_ad()
    {
        Debug.Log("ad shown");
    }

    void buy_remove_ads()
    {
        Debug.Log("remove ads: the purchase is unpaid, ads stay");
    }
}
