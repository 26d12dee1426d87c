/*
 * Holds the selection-screen character objects and shows at most one of them at a time.
 */
using UnityEngine;

public class characer_selection_env : MonoBehaviour
{
    public GameObject[] characters;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void make_charater_on(int id)
    {
        foreach (GameObject obj in characters) {
            obj.SetActive(false);
        }
        // Every character is hidden before this line, so an id outside the array throws after all
        // of them are already off.
        characters[id].SetActive(true);
    }

    public void make_allcharater_off()
    {
        foreach (GameObject obj in characters) {
            obj.SetActive(false);
        }      
    }
}
