/*
 * Reads the saved gun count, storing 1 when none is saved, then spawns one gun body per saved gun
 * at the origin and names each from its saved name.
 */
using UnityEngine;

public class BackupSaver : MonoBehaviour {
	public GameObject GunBody;
	public int Guns;
	void Start () {
		if (PlayerPrefs.GetInt("guns_all")==0) PlayerPrefs.SetInt("guns_all", 1);
		Guns = PlayerPrefs.GetInt("guns_all");
		Load();
	}
	void Update () {
	}
	void Load () {
		// Saved names run from index 1 to count-1, so a count of 3 spawns guns 1 and 2, and a
		// count of 1 spawns none.
		for (int i=1; i < Guns; i++){
			GameObject NewGun = Instantiate(GunBody, Vector3.zero, Quaternion.identity) as GameObject;
			NewGun.name = PlayerPrefs.GetString("gun_name"+i);
		}
	}
}
