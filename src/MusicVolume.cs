/*
 * Binds a Slider to the PlayerPrefs float named by VolumeName: loaded at Start, stored by
 * SetVolume.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class MusicVolume : MonoBehaviour
{
	public string VolumeName;

	public void Start()
	{
		GetComponent<Slider>().value = PlayerPrefs.GetFloat(VolumeName);
	}
	
	public void FixedUpdate()
	{
		
	}
	
	public void SetVolume(float volume)
	{
		PlayerPrefs.SetFloat(VolumeName, volume);
	}
}
