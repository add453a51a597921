/*
 * Rolls a random shop part of the set PartType and shows its icon and price. On click it passes
 * the price, type, spec and number to the PC screen's buy menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class BrowserPart : MonoBehaviour {
	public float PartSpec;
	public string PartType;
	public int PartNumber;
	public int Price;
	public Text PriceText;
	public GameObject[] Icons;
	void Start () {
		SetPart ();
		GetComponent<Button>().onClick.AddListener(()=>GameObject.Find("PCScreenUI").GetComponent<PC>().BuyMenuOn(Price, PartType, PartSpec, PartNumber));
	}
	void Update () {
	}
	public void SetPart () {
		for (int i=0; i < Icons.Length; i++) Icons[i].SetActive (false);
		// Random.Range with ints leaves out the upper bound, so most types get a number from 1 to
		// 3 and AimSight from 1 to 4, while Silencer is always 1.
		if (PartType!="Silencer" && PartType!="AimSight") PartNumber = Random.Range(1, 4);
		if (PartType=="Silencer") PartNumber = 1;
		if (PartType=="AimSight") PartNumber = Random.Range(1, 5);
		// All icons were hidden above, so only the child named type plus number, such as
		// AimSight3, is left visible.
		transform.FindChild(PartType+PartNumber.ToString()).gameObject.SetActive (true);
		if (PartType != "Magazine"){
			if (PartType=="AimSight") PartSpec = Random.Range(0.1f, 1.3f) * PartNumber;
			if (PartType=="RifleButt") PartSpec = Random.Range(0.1f, 1.3f) * PartNumber;
			if (PartType=="Silencer") PartSpec = Random.Range(0.2f, 5);
			if (PartType=="Front") PartSpec = Random.Range(0.2f, 5);
			// Price is about 125 per spec point with up to 20% either way: spec 2 at a factor of
			// 1.0 gives 250$.
			Price = (int)(PartSpec * (125 * Random.Range(0.8f, 1.2f)));
		}
		else{
			// The int overload gives 5 to 99, and the price is 3.23 per point, so 50 costs 161$
			// after truncation.
			PartSpec = Random.Range(5, 100);
			Price = (int)(PartSpec * 3.23f);
		}
		PriceText.text = Price.ToString()+"$";
	}
}
