using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Slider that writes its value into the key named by VolumeName.
/// </summary>
[System.Serializable]
public class MusicVolume : MonoBehaviour
{
	public string VolumeName;

	public void Start()
	{
		// The initial value is always read from "Music", whatever VolumeName holds.
		GetComponent<Slider>().value = PlayerPrefs.GetFloat("Music");
	}
	
	public void FixedUpdate()
	{
		
	}
	
	public void SetVolume(float volume)
	{
		PlayerPrefs.SetFloat(VolumeName, volume);
	}
}
