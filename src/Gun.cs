/*
 * Holds a gun's stats, which the gun's fix points fill in, and decides whether it can fire. Start
 * lights each info object in turn for 0.06 s. While that runs, FixedUpdate leaves them alone;
 * afterwards they follow ShowInfo. Hard hits play the gun's sound, louder for faster impacts.
 */
using UnityEngine;
using System.Collections;

public class Gun : MonoBehaviour {
	public GameObject[] Infos;
	public float Power, Accuracy, Rapidity, Recoil;
	public bool ShowInfo;
	public bool CanShot;
	public int Magazine;
	public bool FrontDone, MagazineDone;
	public bool Silencer;
	bool Flashing;
	IEnumerator Start () {
		ShowInfo = true;
		Flashing = true;
		for (int i=0; i<Infos.Length; i++) {
			Infos[i].SetActive(true);
			yield return new WaitForSeconds(0.06f);
			Infos[i].SetActive(false);
		}
		ShowInfo = false;
		Flashing = false;
	}
	void FixedUpdate () {
		// Firing needs both the front slot and the magazine slot marked done.
		if (FrontDone == true && MagazineDone == true) CanShot = true;
		else CanShot = false;
		for (int i=0; i<Infos.Length && !Flashing; i++) {
			if (ShowInfo == false) Infos[i].SetActive(false);
			else Infos[i].SetActive(true);
		}
	}
	void OnCollisionEnter(Collision collision) {
		// Only impacts faster than 2 units per second make a sound; a speed of 5 plays at volume
		// 0.5.
		if (collision.relativeVelocity.magnitude > 2) {
			GetComponent<AudioSource>().Stop();
			GetComponent<AudioSource>().volume = collision.relativeVelocity.magnitude/10;
			GetComponent<AudioSource>().Play();
		}
	}
}
