/*
 * Runs the one-player tournament picker: the player clicks a team in the world or league list,
 * then an opponent is drawn by a timed roll that steps a red highlight through the remaining
 * teams, and the match scene is loaded. Start collects each team button from its container into
 * WCTeams or CLTeams. Depending on the saved "continue" value, it then shows the mode screen or
 * restores a saved run by recoloring and removing the player's team and earlier winners. Update
 * hands each frame to the selector for the current gameMod. Progress is kept in PlayerPrefs: the
 * chosen team, match counts and one "WCwin"/"CLwin" entry per match.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class OnePlayerMod : MonoBehaviour
{
	public int teamID;
	/// <summary>
	/// 0 selects the world list and 1 the league list; Update dispatches on it, and Next, Previous
	/// and the mode buttons change it.
	/// </summary>
	public int gameMod;

	public string PTeam;

	public List<GameObject> WCTeams;
	public List<GameObject> CLTeams;

	/// <summary>
	/// Containers whose direct children are the team buttons; a clicked button is accepted only
	/// when its parent's name matches one of these containers.
	/// </summary>
	GameObject getWCTeams;
	GameObject getCLTeams;

	GameObject selectModScreen;
	GameObject WorldCup;
	GameObject ChampionsLeague;

	GameObject black;
	GameObject info;

	GameObject exitW;
	GameObject exitC;

	/// <summary>
	/// Set once the player's team is fixed; it blocks further team clicks and the panel switches,
	/// and lets the opponent roll run.
	/// </summary>
	public bool isPlayerSelected;

	/// <summary>
	/// Whole seconds the roll lasts; Start sets it to 3, 4 or 5, since the int overload of
	/// Random.Range excludes its upper bound.
	/// </summary>
	int time;

	/// <summary>
	/// count measures one second of the roll before time is decremented; count2 is the delay until
	/// the highlight next moves, 0.2 s for the first step and 0.075 s afterwards.
	/// </summary>
	float count = 1f;
	float count2 = 0.2f;

	/// <summary>
	/// selected marks the rolling highlight and earlier winners; selectedP marks the player's own
	/// team.
	/// </summary>
	Color32 selected;
	Color32 selectedP;

	public AudioClip tSelect;
	public AudioClip start;

	AudioSource tSelectObject;
	AudioSource startObject;

	void Start ()
	{
		time = UnityEngine.Random.Range(3, 6);

		teamID = 0;
		gameMod = 0;
		isPlayerSelected = false;

		selected = new Color32(255, 50, 50, 255);
		selectedP = new Color32(77, 178, 249, 255);


		selectModScreen = GameObject.Find("SelectMod");

		// The order of the children in the hierarchy becomes the order the roll steps through.
		WCTeams = new List<GameObject>();
		getWCTeams = GameObject.Find("WCTeams");
		for (int x = 0 ; x < getWCTeams.transform.childCount ; x++)
		{
			WCTeams.Add(getWCTeams.transform.GetChild(x).gameObject);
		}

		CLTeams = new List<GameObject>();
		getCLTeams = GameObject.Find("CLTeams");
		for (int y = 0 ; y < getCLTeams.transform.childCount ; y++)
		{
			CLTeams.Add(getCLTeams.transform.GetChild(y).gameObject);
		}

		tSelectObject = GameObject.Find("TSelect").GetComponent<AudioSource>();
		startObject = GameObject.Find("Start").GetComponent<AudioSource>();

		// The start sound stays off until an opponent is picked.
		startObject.enabled = false;

		exitW = GameObject.Find("ExitW");
		exitC = GameObject.Find("ExitC");

		WorldCup = GameObject.Find("WorldCup");
		WorldCup.SetActive(true);

		ChampionsLeague = GameObject.Find("ChampionsLeague");
		ChampionsLeague.SetActive(true);

		black = GameObject.Find("Black");
		black.SetActive(false);

		info = GameObject.Find("Info");
		info.SetActive(false);

		// continue 0 opens straight on the world list, 1 shows the mode screen, and 2 resumes a
		// saved run without the mode screen; any other value just hides the mode screen.
		if(PlayerPrefs.GetInt("continue") == 0)
		{
			ChampionsLeague.SetActive(false);
			selectModScreen.SetActive(false);
		}
		else if(PlayerPrefs.GetInt("continue") == 1)
		{
			selectModScreen.SetActive(true);
		}
		else if(PlayerPrefs.GetInt("continue") == 2)
		{
			selectModScreen.SetActive(false);

			// Each exit button is disabled only together with its panel's switch button, and only
			// if that switch button is found.
			if(GameObject.Find("Next") != null)
			{
				GameObject.Find("Next").GetComponent<Button>().interactable = false;
				exitW.GetComponent<Button>().interactable = false;
			}
			if(GameObject.Find("Previous") != null)
			{
				GameObject.Find("Previous").GetComponent<Button>().interactable = false;
				exitC.GetComponent<Button>().interactable = false;
			}

			if(PlayerPrefs.GetInt("WC") == 1 && PlayerPrefs.GetInt("gameMod") == 0)
			{
				gameMod = 0;

				ChampionsLeague.SetActive(false);

				// The player's team leaves the opponent pool, then each recorded winner
				// WCwin1..WCwinN is painted red and removed too, so those names can't be drawn
				// again.
				WCTeams.Remove(getWCTeams.transform.FindChild(PlayerPrefs.GetString("WCteam1")).gameObject);

				for(int z = 1 ; z <= PlayerPrefs.GetInt("WCmatchNumber") ; z++)
				{
					GameObject.Find (PlayerPrefs.GetString ("WCwin"+z)).transform.FindChild ("Text").GetComponent<Text>().color = selected;

					GameObject beatenTeam = GameObject.Find(PlayerPrefs.GetString("WCwin" + z));

					if(beatenTeam != null)
					{
						WCTeams.Remove(beatenTeam);
					}
				}

				getWCTeams.transform.FindChild(PlayerPrefs.GetString("WCteam1")).transform.GetChild(0).GetComponent<Text>().color = selectedP;

				isPlayerSelected = true;
			}

			if(PlayerPrefs.GetInt("CL") == 1 && PlayerPrefs.GetInt("gameMod") == 1)
			{
				gameMod = 1;

				WorldCup.SetActive(false);

				for(int z = 1 ; z <= PlayerPrefs.GetInt("CLmatchNumber") ; z++)
				{
					CLTeams.Remove(getCLTeams.transform.FindChild(PlayerPrefs.GetString("CLteam1")).gameObject);

					GameObject.Find (PlayerPrefs.GetString ("CLwin"+z)).transform.FindChild ("Text").GetComponent<Text>().color = selected;

					GameObject beatenTeam = GameObject.Find(PlayerPrefs.GetString("CLwin" + z));

					if(beatenTeam != null)
					{
						CLTeams.Remove(beatenTeam);
					}
				}

				getCLTeams.transform.FindChild(PlayerPrefs.GetString("CLteam1")).transform.GetChild(0).GetComponent<Text>().color = selectedP;

				isPlayerSelected = true;
			}
		}
		else
		{
			selectModScreen.SetActive(false);
		}
	}

	void Update ()
	{
		if(gameMod == 0)
		{
			WorldCupSelect ();
		}
		else if(gameMod == 1)
		{
			ChampionsLeagueSelect ();
		}
	}

	/// <summary>
	/// Shows the overlay with a label for the upcoming match, then loads the match scene after
	/// about 5.8 s in total. The label uses the saved count plus one: in world mode 18 is the
	/// final, 17 the semi final and 16 the quarter final, so a count of 15 gives 16 and the
	/// quarter-final label. League mode uses 23, 22 and 21 the same way; any other number is shown
	/// as "N.ST".
	/// </summary>
	IEnumerator StartGame(int mod)
	{
		yield return new WaitForSeconds(0.3f);

		if(mod == 0)
		{
			black.SetActive(true);
			info.SetActive(true);

			if(PlayerPrefs.GetInt("WCmatchNumber") + 1 == 18)
			{
				info.GetComponent<Text>().text = "FINAL \nGAME";
			}
			else if(PlayerPrefs.GetInt("WCmatchNumber") + 1 == 17)
			{
				info.GetComponent<Text>().text = "SEMI FINAL \nGAME";
			}
			else if(PlayerPrefs.GetInt("WCmatchNumber") + 1 == 16)
			{
				info.GetComponent<Text>().text = "QUARTER FINAL \nGAME";
			}
			else
			{
				info.GetComponent<Text>().text = "" + (PlayerPrefs.GetInt("WCmatchNumber") + 1) + ".ST\nGAME";
			}
		}
		else if(mod == 1)
		{
			black.SetActive(true);
			info.SetActive(true);

			if(PlayerPrefs.GetInt("CLmatchNumber") + 1 == 23)
			{
				info.GetComponent<Text>().text = "FINAL \nGAME";
			}
			else if(PlayerPrefs.GetInt("CLmatchNumber") + 1 == 22)
			{
				info.GetComponent<Text>().text = "SEMI FINAL \nGAME";
			}
			else if(PlayerPrefs.GetInt("CLmatchNumber") + 1 == 21)
			{
				info.GetComponent<Text>().text = "QUARTER FINAL \nGAME";
			}
			else
			{
				info.GetComponent<Text>().text = "" + (PlayerPrefs.GetInt("CLmatchNumber") + 1) + ".ST\nGAME";
			}
		}

		yield return new WaitForSeconds(5.5f);

		SceneManager.LoadScene("1Player");
	}

	void WorldCupSelect ()
	{
		// A click counts only when no team is chosen yet and the selected UI object is a direct
		// child of the WCTeams container; its name becomes the player's team.
		if (Input.GetMouseButtonDown (0) && EventSystem.current.IsPointerOverGameObject () && isPlayerSelected == false && EventSystem.current.currentSelectedGameObject != null && EventSystem.current.currentSelectedGameObject.transform.parent.name == "WCTeams") 
		{
			PTeam = EventSystem.current.currentSelectedGameObject.name; 

			getWCTeams.transform.FindChild(PTeam).transform.GetChild(0).GetComponent<Text>().color = selectedP;

			WCTeams.Remove(getWCTeams.transform.FindChild(PTeam).gameObject);

			isPlayerSelected = true;

			PlayerPrefs.SetString("WCteam1", PTeam);

			// Choosing a team starts a fresh run, so the match count goes back to 0.
			PlayerPrefs.SetInt("WCmatchNumber", 0);
			PlayerPrefs.Save();

		}
		// The roll runs only while fewer than 18 world matches are recorded, so the final (match
		// 18) is still drawn. Once the count reaches 18, nothing further happens here.
		if (isPlayerSelected == true && gameMod == 0 && PlayerPrefs.GetInt("WCmatchNumber") < 18) 
		{
			// Each frame of the roll subtracts the frame time from both timers. Whenever count2
			// runs out, the highlight moves on one team with a tick sound; whenever count runs
			// out, one second of time is used up, so time 4 gives a roll of about four seconds.
			if (time > 0)
			{
				if (count >= 0f)
				{
					count -= Time.deltaTime;
					count2 -= Time.deltaTime;

					if (count2 <= 0f)
					{	
						tSelectObject.PlayOneShot(tSelect);
						teamID++;
						count2 = 0.075f;
					}
				}
				else
				{
					time--;
					count = 1f;
				}
				// Wraps to the first team after the last. The previous team is then the last in
				// the list, which the teamID == 0 branch resets to white; with 10 teams, a step
				// from 9 gives 10, which wraps to 0, and index 9 is cleared.
				if (teamID > WCTeams.Count - 1)
				{
					teamID = 0;
				}
				if (teamID > 0)
				{
					WCTeams [teamID].transform.GetChild (0).GetComponent<Text>().color = selected;
					WCTeams [teamID - 1].transform.GetChild (0).GetComponent<Text>().color = new Color32(255, 255, 255, 255);
				}
				else if (teamID == 0)
				{
					WCTeams [teamID].transform.GetChild (0).GetComponent<Text>().color = selected;
					WCTeams [WCTeams.Count - 1].transform.GetChild (0).GetComponent<Text>().color = new Color32(255, 255, 255, 255);             
				}
			}
			else
			{
				// When time reaches 0, the highlighted team is stored as team2, this object's
				// audio gives way to the start sound, and the mode is marked as played.
				PlayerPrefs.SetString("team2", WCTeams [teamID].transform.name);
				PlayerPrefs.Save();

				startObject.enabled = true;
				GetComponent<AudioSource>().enabled = false;

				PlayerPrefs.SetInt("WC", 1);
				PlayerPrefs.SetInt("gameMod", 0);

				// For a new run (continue 0), the old WCwin entries up to the stored count are
				// deleted and the count is zeroed before the match intro starts.
				if(PlayerPrefs.GetInt("continue") == 0)
				{
					for(int x = 1 ; x <= PlayerPrefs.GetInt("WCmatchNumber") ; x++)
					{
						PlayerPrefs.DeleteKey("WCwin" + x);
					}

					PlayerPrefs.SetInt("WCmatchNumber", 0);
					PlayerPrefs.Save();
				}

				StartCoroutine(StartGame(0));
			}
		}
	}
	void ChampionsLeagueSelect ()
	{
		// Same pick as for the world list but against CLTeams; here the prefs are written before
		// the label is recolored.
		if (Input.GetMouseButtonDown (0) && EventSystem.current.IsPointerOverGameObject () && isPlayerSelected == false && EventSystem.current.currentSelectedGameObject != null && EventSystem.current.currentSelectedGameObject.transform.parent.name == "CLTeams") 
		{
			PTeam = EventSystem.current.currentSelectedGameObject.name; 

			PlayerPrefs.SetString("CLteam1", PTeam);

			PlayerPrefs.SetInt("CLmatchNumber", 0);
			PlayerPrefs.Save();

			getCLTeams.transform.FindChild(PTeam).transform.GetChild(0).GetComponent<Text>().color = selectedP;

			CLTeams.Remove(getCLTeams.transform.FindChild(PTeam).gameObject);

			isPlayerSelected = true;
		}
		// Same roll as the world tournament, but the limit is 23 recorded matches.
		if (isPlayerSelected == true && gameMod == 1 && PlayerPrefs.GetInt("CLmatchNumber") < 23) 
		{
			if (time > 0)
			{
				if (count >= 0f)
				{
					count -= Time.deltaTime;
					count2 -= Time.deltaTime;

					if (count2 <= 0f)
					{	
						tSelectObject.PlayOneShot(tSelect);
						teamID++;
						count2 = 0.075f;
					}
				}
				else
				{
					time--;
					count = 1f;
				}
				if (teamID > CLTeams.Count - 1)
				{
					teamID = 0;
				}
				if (teamID > 0)
				{
					CLTeams [teamID].transform.GetChild (0).GetComponent<Text>().color = selected;
					CLTeams [teamID - 1].transform.GetChild (0).GetComponent<Text>().color = new Color32(255, 255, 255, 255);
				}
				else if (teamID == 0)
				{
					CLTeams [teamID].transform.GetChild (0).GetComponent<Text>().color = selected;
					CLTeams [CLTeams.Count - 1].transform.GetChild (0).GetComponent<Text>().color = new Color32(255, 255, 255, 255);             
				}
			}
			else
			{
				PlayerPrefs.SetString("team2", CLTeams [teamID].transform.name);
				PlayerPrefs.Save();

				startObject.enabled = true;
				GetComponent<AudioSource>().enabled = false;

				PlayerPrefs.SetInt("CL", 1);
				PlayerPrefs.SetInt("gameMod", 1);

				if(PlayerPrefs.GetInt("continue") == 0)
				{
					for(int x = 1 ; x <= PlayerPrefs.GetInt("CLmatchNumber") ; x++)
					{
						PlayerPrefs.DeleteKey("CLwin" + x);
					}

					PlayerPrefs.SetInt("CLmatchNumber", 0);
					PlayerPrefs.Save();
				}

				StartCoroutine(StartGame(1));
			}
		}
	}

	/// <summary>
	/// Switches to the league panel; ignored once a team is chosen.
	/// </summary>
	public void Next()
	{
		if(isPlayerSelected == false)
		{
			WorldCup.SetActive(false);
			ChampionsLeague.SetActive(true);

			gameMod = 1;			
		}
	}

	public void Previous()
	{
		if(isPlayerSelected == false)
		{
			// Moves this object back to x = 0 before showing the world panel again.
			transform.position = new Vector3(0, transform.position.y , transform.position.z);
			WorldCup.SetActive(true);
			ChampionsLeague.SetActive(false);
			gameMod = 0;
		}
	}

	/// <summary>
	/// Resumes a saved world run when WC is above 0: it locks the panel on the world list,
	/// re-enables the world exit, hides the mode screen and rebuilds the opponent pool and colors
	/// from the prefs, as Start does for continue 2.
	/// </summary>
	public void WCButton()
	{
		if(PlayerPrefs.GetInt("WC") > 0)
		{
			gameMod = 0;

			ChampionsLeague.SetActive(false);

			GameObject.Find("Next").GetComponent<Button>().interactable = false;
			exitW.GetComponent<Button>().interactable = true;
			selectModScreen.SetActive(false);

			isPlayerSelected = true;

			WCTeams.Remove(getWCTeams.transform.FindChild(PlayerPrefs.GetString("WCteam1")).gameObject);

			for(int x = 1 ; x <= PlayerPrefs.GetInt("WCmatchNumber") ; x++)
			{
				GameObject.Find (PlayerPrefs.GetString ("WCwin" + x)).transform.FindChild ("Text").GetComponent<Text>().color = selected;

				GameObject beatenTeam = GameObject.Find(PlayerPrefs.GetString("WCwin" + x));

				if(beatenTeam != null)
				{
					WCTeams.Remove(beatenTeam);
				}
			}

			getWCTeams.transform.FindChild(PlayerPrefs.GetString("WCteam1")).transform.GetChild(0).GetComponent<Text>().color = selectedP;

			isPlayerSelected = true;
		}
	}

	/// <summary>
	/// League counterpart of WCButton; Previous is disabled only if it can be found.
	/// </summary>
	public void CLButton()
	{
		if(PlayerPrefs.GetInt("CL") > 0)
		{
			gameMod = 1;

			WorldCup.SetActive(false);

			if(GameObject.Find("Previous") != null)
			{
				GameObject.Find("Previous").GetComponent<Button>().interactable = false;
			}

			exitW.GetComponent<Button>().interactable = true;
			selectModScreen.SetActive(false);

			isPlayerSelected = true;

			CLTeams.Remove(getCLTeams.transform.FindChild(PlayerPrefs.GetString("CLteam1")).gameObject);

			for(int x = 1 ; x <= PlayerPrefs.GetInt("CLmatchNumber") ; x++)
			{
				GameObject.Find (PlayerPrefs.GetString ("CLwin"+x)).transform.FindChild ("Text").GetComponent<Text>().color = selected;

				GameObject beatenTeam = GameObject.Find(PlayerPrefs.GetString("CLwin" + x));

				if(beatenTeam != null)
				{
					CLTeams.Remove(beatenTeam);
				}
			}

			getCLTeams.transform.FindChild(PlayerPrefs.GetString("CLteam1")).transform.GetChild(0).GetComponent<Text>().color = selectedP;

			isPlayerSelected = true;
		}
	}

	/// <summary>
	/// Leaves for the Menu scene without changing the saved progress.
	/// </summary>
	public void ExitButton()
	{
		SceneManager.LoadScene ("Menu");
	}
}
