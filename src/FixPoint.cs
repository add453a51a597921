/*
 * Applies one saved attachment slot of a gun, named by this object's name, to the gun's visible
 * parts and stats. Saved data lives in PlayerPrefs under keys built from the gun's name plus the
 * slot name: part number, spec, weld rate and RGB colour. SavePart writes a new part and then runs
 * SetPart again on every point of the gun, so the Gun stats are rebuilt from the start. Each
 * physics step sets the Done, Warning and Error markers and the Gun's readiness flags.
 */
using UnityEngine;

public class FixPoint : MonoBehaviour {
	public GameObject GunBody;
	public GameObject Done, Error, Warning;
	public GameObject FixPart;
	public GameObject[] Parts;
	public bool isDone, isError;
	public float PartSpecs;
	public float WeldRate;
	void Start() {
		SetAllParts();
	}
	/// <summary>
	/// Keys use the given parttype rather than this object's name, so any slot of this gun can be
	/// written from here. The weld rate restarts at 0, so a part that needs welding is not yet
	/// done.
	/// </summary>
	public void SavePart (string parttype, int partnumber, float partspec){
		PlayerPrefs.SetInt(GunBody.name+parttype, partnumber);
		PlayerPrefs.SetFloat(GunBody.name+parttype+"Spec", partspec);
		PlayerPrefs.SetFloat(GunBody.name+parttype+"Weld", 0);
		SetAllParts();
	}
	/// <summary>
	/// Front resets the gun's stats, so it sets its part first and every other point of the gun adds
	/// its part again after it, whatever order the points start in.
	/// </summary>
	void SetAllParts () {
		foreach (FixPoint point in GunBody.GetComponentsInChildren<FixPoint>()) if (point.name == "Front") point.SetPart();
		foreach (FixPoint point in GunBody.GetComponentsInChildren<FixPoint>()) if (point.name != "Front") point.SetPart();
	}
	/// <summary>
	/// Hides every part model. When a part number above 0 is saved for this slot, it shows model
	/// number minus 1, colours it and reads its spec. The stat step at the end then adds PartSpecs
	/// to the Gun's stats.
	/// </summary>
	public void SetPart () {
		for (int i=0; i < Parts.Length; i++) Parts[i].SetActive(false);
		// Only Front resets the base stats, so Front must run SetPart before the other points add
		// to them (SetAllParts); base recoil is 10.
		if (gameObject.name == "Front"){
			GunBody.GetComponent<Gun>().Power = 0;
			GunBody.GetComponent<Gun>().Recoil = 10;
			GunBody.GetComponent<Gun>().Accuracy = 0;
		}
		
		// An unset key reads 0, so an empty slot skips showing, colouring and reading the spec,
		// and PartSpecs keeps whatever it held before.
		if (PlayerPrefs.GetInt(GunBody.name+gameObject.name) > 0) {
			WeldRate = PlayerPrefs.GetFloat(GunBody.name+gameObject.name+"Weld");
			if (!isError) {
				if (gameObject.name != "Silencer" && gameObject.name != "Magazine") {
					// Slots that need welding count as done once the weld rate reaches 10;
					// Silencer and Magazine count as done as soon as a part is fitted.
					if (WeldRate >= 10) isDone = true;
					else isDone = false;
				}
				else {
					isDone = true;
				}
				if (gameObject.name == "Front") GunBody.GetComponent<Gun>().FrontDone = isDone;
				if (gameObject.name == "Magazine") GunBody.GetComponent<Gun>().MagazineDone = isDone;
			}
			// Part numbers start at 1, so a saved number of 2 shows Parts[1].
			Parts[PlayerPrefs.GetInt(GunBody.name+gameObject.name)-1].SetActive(true);
			FixPart = Parts[PlayerPrefs.GetInt(GunBody.name+gameObject.name)-1];
			// Only materials whose name contains Body take the saved colour. A channel that was
			// never saved reads 0, so with no saved colour the part turns black.
			if (FixPart.GetComponent<MeshRenderer>()!=null && FixPart.GetComponent<MeshRenderer>().material.name.Contains("Body")) FixPart.GetComponent<MeshRenderer>().material.color = new Color(PlayerPrefs.GetFloat(GunBody.name+gameObject.name+"ColorR"), PlayerPrefs.GetFloat(GunBody.name+gameObject.name+"ColorG"), PlayerPrefs.GetFloat(GunBody.name+gameObject.name+"ColorB"));
			for (int i=0; i < FixPart.transform.childCount; i++){
				// Colouring goes two levels below the part and skips children whose name contains
				// Silencer, together with everything under them.
				if (!FixPart.transform.GetChild(i).name.Contains("Silencer")){
					if (FixPart.transform.GetChild(i).GetComponent<MeshRenderer>()!=null && FixPart.transform.GetChild(i).GetComponent<MeshRenderer>().material.name.Contains("Body")) FixPart.transform.GetChild(i).GetComponent<MeshRenderer>().material.color = new Color(PlayerPrefs.GetFloat(GunBody.name+gameObject.name+"ColorR"), PlayerPrefs.GetFloat(GunBody.name+gameObject.name+"ColorG"), PlayerPrefs.GetFloat(GunBody.name+gameObject.name+"ColorB"));
					if (FixPart.transform.GetChild(i).childCount>0){
						for (int x=0; x < FixPart.transform.GetChild(i).childCount; x++){
							if (FixPart.transform.GetChild(i).GetChild(x).GetComponent<MeshRenderer>()!=null && FixPart.transform.GetChild(i).GetChild(x).GetComponent<MeshRenderer>().material.name.Contains("Body")) FixPart.transform.GetChild(i).GetChild(x).GetComponent<MeshRenderer>().material.color = new Color(PlayerPrefs.GetFloat(GunBody.name+gameObject.name+"ColorR"), PlayerPrefs.GetFloat(GunBody.name+gameObject.name+"ColorG"), PlayerPrefs.GetFloat(GunBody.name+gameObject.name+"ColorB"));
						}
					}
				}
			}
			
			PartSpecs = PlayerPrefs.GetFloat (GunBody.name+gameObject.name+"Spec");
			// Front1 grows with its spec: a spec of 4 gives 1 + 4/8 = 1.5 on every axis.
			if (Parts[PlayerPrefs.GetInt(GunBody.name+gameObject.name)-1].name == "Front1") {
				float Scale = 1 + (PartSpecs/8);
				Parts [PlayerPrefs.GetInt(GunBody.name+gameObject.name)-1].transform.localScale = new Vector3(Scale, Scale, Scale);
			}
		}
		// These stat steps also run for an empty slot, using the last PartSpecs value. A RifleButt
		// spec of 1.2 lowers Recoil by 1.2 and raises Accuracy by about 0.18.
		if (gameObject.name == "RifleButt"){
			GunBody.GetComponent<Gun>().Recoil = GunBody.GetComponent<Gun>().Recoil - PartSpecs;
			GunBody.GetComponent<Gun>().Accuracy = GunBody.GetComponent<Gun>().Accuracy + PartSpecs/6.6f;
		}
		if (gameObject.name == "Front"){
			GunBody.GetComponent<Gun>().Power = PartSpecs;
			// For a Front spec of 3.2, Power becomes 3.2, Recoil drops by 2 and Accuracy rises by
			// about 1.25.
			GunBody.GetComponent<Gun>().Recoil = GunBody.GetComponent<Gun>().Recoil - PartSpecs/1.6f;
			GunBody.GetComponent<Gun>().Accuracy = GunBody.GetComponent<Gun>().Accuracy + PartSpecs/2.55f;
		}
		if (gameObject.name == "AimSight") GunBody.GetComponent<Gun>().Accuracy = GunBody.GetComponent<Gun>().Accuracy + PartSpecs;
		if (gameObject.name == "Silencer"){
			GunBody.GetComponent<Gun>().Accuracy = GunBody.GetComponent<Gun>().Accuracy + PartSpecs;
			// Silencer is true only when SetPart has found a part object for this slot.
			GunBody.GetComponent<Gun>().Silencer = (FixPart!=null);
		}
		// Rapidity is cleared and then set from the magazine size: a spec of 60 gives Magazine 60
		// and Rapidity 5.05 * 0.6 = 3.03.
		if (gameObject.name == "Magazine") {
			GunBody.GetComponent<Gun>().Rapidity = 0;
			GunBody.GetComponent<Gun>().Magazine = (int)PartSpecs;
			GunBody.GetComponent<Gun>().Rapidity = GunBody.GetComponent<Gun>().Rapidity + 5.05f * (PartSpecs/100);
		}
	}
	/// <summary>
	/// FixPart is set only in SetPart, so a slot that was never filled stays in error. This step
	/// repeats the done check and sets the markers.
	/// </summary>
	void FixedUpdate () {
		if (gameObject.name == "Silencer") GunBody.GetComponent<Gun>().Silencer = (FixPart!=null);
		isError = (FixPart == null);
		if (isError == false) {
			if (gameObject.name != "Silencer" && gameObject.name != "Magazine") {
				if (WeldRate >= 10) isDone = true;
				else isDone = false;
			}
			else {
				isDone = true;
			}
			if (gameObject.name == "Front") GunBody.GetComponent<Gun>().FrontDone = isDone;
			if (gameObject.name == "Magazine") GunBody.GetComponent<Gun>().MagazineDone = isDone;
			// With a part fitted, Done shows when it is finished and Warning shows otherwise;
			// without a part, only Error shows.
			Done.SetActive (isDone);
			Warning.SetActive (!isDone);
			Error.SetActive (false);
		}
		else{
			Error.SetActive (true);
			Done.SetActive (false);
			Warning.SetActive (false);
		}
	}
}
