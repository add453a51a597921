/*
 * Each physics step writes the parent's Gun stats to four text meshes with two decimals, so a
 * power of 3.2 reads Power: 3.20.
 */
using UnityEngine;

public class GunSpec : MonoBehaviour {
	public TextMesh Power, Accuracy, Rapidity, Recoil;
	public GameObject Gun;
	void Start () {
		Gun = transform.parent.gameObject;
	}
	void FixedUpdate () {
		Power.text = "Power: " + Gun.GetComponent<Gun>().Power.ToString("F2");
		Accuracy.text = "Accuracy: " + Gun.GetComponent<Gun>().Accuracy.ToString("F2");
		Rapidity.text = "Rapidity: " + Gun.GetComponent<Gun>().Rapidity.ToString("F2");
		Recoil.text = "Recoil: " + Gun.GetComponent<Gun>().Recoil.ToString("F2");
	}
}
