/*
 * Runs a timed transition: on first launch it targets the Menu scene and spawns the music object,
 * then after three seconds fades TintObj in and after one more second starts loading the scene
 * named in level_load.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

[System.Serializable]
public class Loading : MonoBehaviour
{
	public GameObject TintObj;
	public bool Tint;
	public bool loaded = false;
    public AsyncOperation async = null;
	public GameObject Music;
	
	public IEnumerator Start()
	{
		Application.targetFrameRate = 60;
		// Time.time below 1 means the app has just started, so later visits keep whatever
		// level_load was set before this scene loaded.
		if(Time.time < 1)
		{
			PlayerPrefs.SetString("level_load", "Menu");
			Instantiate(Music, Vector3.zero, Quaternion.identity);
		}
		yield return new WaitForSeconds(3);
		Tint = true;
		yield return new WaitForSeconds(1);
		async = Application.LoadLevelAsync(PlayerPrefs.GetString("level_load"));
	}
	
	public void FixedUpdate()
	{
		if(loaded == false && async != null && async.isDone == true)
			loaded = true;
			
		if(Tint == true)
		{
			// Alpha closes 5% of its gap to 1 per step (0 becomes 0.05, then 0.0975); the fade
			// back toward 0 uses 2%.
			float AlphaTint = Mathf.Lerp(TintObj.GetComponent<Image>().color.a, 1, 0.05f);
			Color myNewColor = TintObj.GetComponent<Image>().color; myNewColor.a = AlphaTint; TintObj.GetComponent<Image>().color = myNewColor;
		}
		else
		{
			float AlphaTint = Mathf.Lerp(TintObj.GetComponent<Image>().color.a, 0, 0.02f);
			Color myNewColor = TintObj.GetComponent<Image>().color; myNewColor.a = AlphaTint; TintObj.GetComponent<Image>().color = myNewColor;
		}
	}
}
