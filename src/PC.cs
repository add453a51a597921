/*
 * Drives the computer UI: FixedUpdate mirrors BrowserOn and buymenu onto Browser and BuyMenu.
 * BuyMenuOn stores a pending part and writes its stats into the buy panel's first child text.
 * BuyNow charges Cash and spawns a box at Door holding that part, and Escape or Back closes the
 * buy menu, then the browser, then the whole PC.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class PC : MonoBehaviour
{
	public GameObject Browser;
	public bool BrowserOn;
	
	public GameObject SiteMenu;
	public GameObject BuyMenu;
	public bool buymenu;
	public GameObject Door;
	public GameObject SpawnBox;
	public GameObject GunSellMenu;
	
	public int price; //for BuyNow
	public string parttype;
	public float partspec;
	public int partnumber; //for BuyNow

	public void Start()
	{
		Cursor.visible = true;
	}

	public void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
			Back();
	}

	public void FixedUpdate()
	{
		Browser.SetActive(BrowserOn);
		BuyMenu.SetActive(buymenu);
	}

	public void BuyMenuOn(int price1, string parttype1, float partspec1, int partnumber1)
	{
		price = price1;
		parttype = parttype1;
		partspec = partspec1;
		partnumber = partnumber1;
		
		buymenu = true;

		if(PlayerPrefs.GetString("Lang") == "EN")
		{
			// Stats derive from the single partspec: a Front with spec 8 shows Power 8.00, Recoil
			// -5.00 (8 / 1.6) and Accuracy 3.14 (8 / 2.55), and a Magazine with spec 40 shows
			// Rapidity 5.05 * 0.4 = 2.02.
			if(parttype == "Front")
				BuyMenu.transform.GetChild(0).GetComponent<Text>().text = "Power: " + partspec.ToString("F2") + "\nRecoil: -" + (partspec / 1.6f).ToString("F2") + "\nAccuracy: " + (partspec / 2.55f).ToString("F2");
			if(parttype == "Magazine")
				BuyMenu.transform.GetChild(0).GetComponent<Text>().text = "Ammo: " + partspec.ToString("F2") + "\nRapidity: " + (5.05f * (partspec / 100)).ToString("F2");
			if(parttype == "RifleButt")
				BuyMenu.transform.GetChild(0).GetComponent<Text>().text = "Recoil: -" + partspec.ToString("F2") + "\nAccuracy: " + (partspec / 6.6f).ToString("F2");
			if(parttype == "AimSight")
				BuyMenu.transform.GetChild(0).GetComponent<Text>().text = "Accuracy: " + partspec.ToString("F2");
			if(parttype == "Silencer")
				BuyMenu.transform.GetChild(0).GetComponent<Text>().text = "Accuracy: " + partspec.ToString("F2");
		}		
		// Uses the same formulas with Russian labels; a Lang other than EN or RU leaves the text
		// unchanged.
		if(PlayerPrefs.GetString("Lang") == "RU")
		{
			if(parttype == "Front")
				BuyMenu.transform.GetChild(0).GetComponent<Text>().text = "Убойность: " + partspec.ToString("F2") + "\nОтдача: -" + (partspec / 1.6f).ToString("F2") + "\nТочность: " + (partspec / 2.55f).ToString("F2");
			if(parttype == "Magazine")
				BuyMenu.transform.GetChild(0).GetComponent<Text>().text = "Потроны: " + partspec.ToString("F2") + "\nСкорость: " + (5.05f * (partspec / 100)).ToString("F2");
			if(parttype == "RifleButt")
				BuyMenu.transform.GetChild(0).GetComponent<Text>().text = "Отдача: -" + partspec.ToString("F2") + "\nТочность: " + (partspec / 6.6f).ToString("F2");
			if(parttype == "AimSight")
				BuyMenu.transform.GetChild(0).GetComponent<Text>().text = "Точность: " + partspec.ToString("F2");
			if(parttype == "Silencer")
				BuyMenu.transform.GetChild(0).GetComponent<Text>().text = "Точность: " + partspec.ToString("F2");
		}
	}
	public void BuyNow()
	{
		// Without enough Cash nothing changes and the menu stays open.
		if(PlayerPrefs.GetInt("Cash") >= price)
		{
		buymenu = false;

		PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash") - price);
		GameObject box = (GameObject)Instantiate(SpawnBox, Door.transform.position, Door.transform.rotation);

		// Uses the fields stored by the last BuyMenuOn call, so that call has to come first.
		box.GetComponent<InBox>().SpawnPart(parttype, partnumber, partspec);
		Door.GetComponent<AudioSource>().Play();
		}
	}

	public void UseBrowser()
	{
		// The browser cannot open while the gun sell menu is showing.
		if(!GunSellMenu.activeSelf)
			BrowserOn = true;
	}

	public void Back()
	{
		// Each press closes one layer: an open buy menu first, then the browser, and only with
		// both closed does it hide the cursor and disable this object.
		if(!buymenu)
		{
			if(!BrowserOn)
			{
				Cursor.visible = false;
				gameObject.SetActive(false);
			}

			if(BrowserOn)
			{
				Cursor.visible = true;
				BrowserOn = false;
			}
		}
		else
		{
			buymenu = false;
			Cursor.visible = true;
		}
	}

	public void BrowserBack()
	{
		
	}
}
