using UnityEngine;
using System.Collections;

/// <summary>
/// Persistent music player that picks random songs and follows the saved "Music" volume.
/// </summary>
[System.Serializable]
public class Music : MonoBehaviour
{
	
	public AudioClip[] Songs;
    public IEnumerator Start()
    {
        DontDestroyOnLoad(gameObject);
			
        GetComponent<AudioSource>().clip = Songs[Random.Range(0, Songs.Length)];
		GetComponent<AudioSource>().Play();
		
		yield return new WaitForSeconds(GetComponent<AudioSource>().clip.length);
		SongChanger();
    }
	
	public void Update()
    {
		// Restarts a random song whenever playback stops, in place of the timed song change, so
		// only one song change is ever waiting.
		if(!GetComponent<AudioSource>().isPlaying)
		{
			StopAllCoroutines();
			StartCoroutine(SetSong());
		}
    }
	
	public void SongChanger()
	{
		StartCoroutine(SetSong());
	}
	
	public void FixedUpdate()
	{
		// Eases volume toward the saved setting, 10% of the gap per physics step.
		GetComponent<AudioSource>().volume = Mathf.Lerp(GetComponent<AudioSource>().volume, PlayerPrefs.GetFloat("Music"), 0.1f);
	}
	
	public IEnumerator SetSong()
	{
		GetComponent<AudioSource>().clip = Songs[Random.Range(0, Songs.Length)];
		GetComponent<AudioSource>().Play();
		
		yield return new WaitForSeconds(GetComponent<AudioSource>().clip.length);
		SongChanger();
    }
}
