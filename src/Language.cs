/*
 * Shows the EN or RU object to match the stored Lang preference every physics step, after setting
 * Lang to EN on the first run, when NewGame is unset.
 */
using UnityEngine;

[System.Serializable]
public class Language : MonoBehaviour
{
	public GameObject EN;
	public GameObject RU;

	public void Start()
	{
		if(PlayerPrefs.GetInt("NewGame") != 1)
		{
			PlayerPrefs.SetString("Lang", "EN");
			PlayerPrefs.SetInt("NewGame", 1);
		}
	}

	public void FixedUpdate()
	{
		if(PlayerPrefs.GetString("Lang") == "EN")
		{
			EN.SetActive(true);
			RU.SetActive(false);
		}

		if(PlayerPrefs.GetString("Lang") == "RU")
		{
			EN.SetActive(false);
			RU.SetActive(true);
		}
	}
}
