/*
 * Menu actions: start a new game or go home by setting level_load and loading scene 0, quit, and
 * show the language panel, which follows Lang each step.
 */
using UnityEngine;

[System.Serializable]
public class MainMenu : MonoBehaviour
{
	public GameObject Langs;
	public bool Lang;

	public void Start()
	{
		if(PlayerPrefs.GetInt("LangNew") != 1)
		{
			PlayerPrefs.SetString("Lang", "EN");
			PlayerPrefs.SetInt("LangNew", 1);
		}
	}

	public void FixedUpdate()
	{
		Langs.SetActive(Lang);
	}

	public void NewGame()
	{
		// Clearing all prefs also clears LangNew, so Lang falls back to EN on the next Start.
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetString("level_load", "Home");
		Application.LoadLevel(0);
	}

	public void GoHome()
	{
		PlayerPrefs.SetString("level_load", "Home");
		Application.LoadLevel(0);
	}

	public void Exit()
	{
		Application.Quit();
	}

	public void ChangeLang()
	{
		Lang = true;
	}

	public void SetLang(string lang)
	{
		PlayerPrefs.SetString("Lang", lang);
		Lang = false;
	}
}
