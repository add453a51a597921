/*
 * Sell menu that lists the saved guns. EnterSellMenu deletes the existing tabs tagged guntab, then
 * adds one tab for each saved gun, stacked downward 90 units apart and labelled with the saved
 * name. The sell tab is hidden whenever the menu is inactive.
 */
using UnityEngine;
using UnityEngine.UI;

public class GunSell : MonoBehaviour {
	public GameObject GunSellMenu;
	public GameObject SellTab;
	public GameObject gunTab;
	public int Price;
	// Use this for initialization
	void Start () {
	}
	
	void FixedUpdate () {
		if (!GunSellMenu.activeSelf)SellTab.SetActive(false);
	}
	public void EnterSellMenu () {
		GunSellMenu.SetActive(true);
		// Destroy takes effect at the end of the frame, so the tagged list keeps the same length
		// while this loop runs.
		for (int i=0; i < GameObject.FindGameObjectsWithTag("guntab").Length; i++) Destroy (GameObject.FindGameObjectsWithTag("guntab")[i]);
		// Indices 1 to guns_all-1 match the saved names, so gun 2 sits at y = -180.
		for (int i=1; i < (PlayerPrefs.GetInt("guns_all")); i++){
			GameObject NEWTAB = Instantiate (gunTab, Vector3.zero, Quaternion.identity) as GameObject;
			NEWTAB.transform.SetParent (GunSellMenu.transform);
			NEWTAB.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, i * -90);
			NEWTAB.transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text = PlayerPrefs.GetString("gun_name"+i);
		}
	}
	public void SellNow (string name) {
		SellTab.SetActive(true);
	}
	public void Sell (string name) {
		SellTab.SetActive(true);
	}
}
