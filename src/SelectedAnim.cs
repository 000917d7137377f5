/*
 * Blinks the first two children of this object between two frames of the player's team sprite
 * sheet, chosen from PlayerPrefs by gameMod. A timer cycles about once a second: below 0.5 s shows
 * selected1, from 0.5 to under 1 s shows selected2, and above 1 s resets. The children's renderers
 * are switched on whenever OnePlayerManager.hideSprites is false.
 */
using UnityEngine;

public class SelectedAnim : MonoBehaviour
{
    public Sprite selected1,selected2;
    public float timer = 0;
    Sprite[] allSprites;
    OnePlayerManager opManager;

    void Start()
    {
        if(PlayerPrefs.GetInt("gameMod")==0)
        {
            // The sheet is loaded from Teams/name/name; gameMod must be 0 or 1, or allSprites
            // stays null and the indexing below throws.
            allSprites = Resources.LoadAll<Sprite>("Teams/" + PlayerPrefs.GetString("WCteam1") + "/" + PlayerPrefs.GetString("WCteam1"));
        }
        else if(PlayerPrefs.GetInt("gameMod")==1)
        {
            allSprites = Resources.LoadAll<Sprite>("Teams/" + PlayerPrefs.GetString("CLteam1") + "/" + PlayerPrefs.GetString("CLteam1"));
        }
        
        // The sheet needs at least 36 sprites for indexes 34 and 35.
        selected1 = allSprites[34];
        selected2 = allSprites[35];
        timer = 0;
        opManager = Camera.main.GetComponent<OnePlayerManager>();
    }


    void Update()
    {
        if (!opManager.hideSprites)
        {
            transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
			transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
        }
        timer += Time.deltaTime;
        if (timer >= 0.5f && timer < 1)
        {
            transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = selected2;
            transform.GetChild(1).GetComponent<SpriteRenderer>().sprite = selected2;
        }
        else if (timer < 0.5f)
        {
            transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = selected1;
            transform.GetChild(1).GetComponent<SpriteRenderer>().sprite = selected1;
        }
        else if (timer > 1)
        {
            timer = 0;
        }
    }
}
