/*
 * Checks the workshop: the PC browser's part search, tile layout and prices, buying into a
 * delivered box, opening that box, and fitting held parts onto a gun's fix points. The constructor
 * builds a tile prefab and a box prefab with the host and wires them into the PC and its search.
 * Search swaps the shown tiles for a new type. HeldPart stands in for a player holding a part
 * against a gun.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WorkshopTests : SceneTest
{
	/// <summary>
	/// Icons and box parts share this order, so a part's index is fixed: Magazine2 is index 4, the
	/// one SpawnPart("Magazine", 2, …) shows.
	/// </summary>
	static readonly string[] Names = { "Front1", "Front2", "Front3", "Magazine1", "Magazine2", "Magazine3", "RifleButt1", "RifleButt2", "RifleButt3", "AimSight1", "AimSight2", "AimSight3", "AimSight4", "Silencer1" };
	readonly GameObject box;
	readonly PC pc;
	readonly PartSearch search;

	public WorkshopTests()
	{
		var tile = Make<BrowserPart>("Tile");
		tile.gameObject.tag = "BrowserPart";
		tile.gameObject.AddComponent<Button>();
		tile.gameObject.AddComponent<RectTransform>();
		tile.PriceText = Make<Text>("Price", tile.gameObject);
		tile.Icons = Names.Select(n => Make(n, tile.gameObject)).ToArray();
		Host.Prefab(tile.gameObject);

		var inBox = Make<InBox>("Box");
		box = inBox.gameObject;
		inBox.cutter = Make("Cutter", box);
		inBox.Left = Make("Left", box);
		inBox.Right = Make("Right", box);
		inBox.Left.transform.localEulerAngles = inBox.Right.transform.localEulerAngles = new Vector3(0, 180, 0);
		// Box parts start inactive; a delivered box is expected to have exactly one active.
		inBox.Parts = Names.Select(n => Make<Rigidbody>(n, box).gameObject).ToArray();
		foreach (var part in inBox.Parts)
		{
			part.AddComponent<Part>();
			part.SetActive(false);
		}
		Host.Prefab(box);

		pc = Make<PC>("PCScreenUI");
		pc.Browser = Make("Browser", pc.gameObject);
		pc.BuyMenu = Make("BuyMenu", pc.gameObject);
		Make<Text>("Stats", pc.BuyMenu);
		pc.Door = Make("Door");
		pc.Door.transform.position = new Vector3(4, 0, 2);
		pc.Door.AddComponent<AudioSource>().clip = new AudioClip { length = 1 };
		pc.SpawnBox = box;
		pc.GunSellMenu = Make("GunSellMenu");
		pc.GunSellMenu.SetActive(false);
		search = Make<PartSearch>("Search", pc.Browser);
		search.Part = tile.gameObject;
		search.Parent = Make<RectTransform>("Site", pc.Browser).gameObject;
		search.HomePage = Make("Home", pc.Browser);
	}

	/// <summary>
	/// Runs a search, waits a frame for old tiles to go and new ones to appear, then returns every
	/// tile tagged BrowserPart.
	/// </summary>
	BrowserPart[] Search(string type)
	{
		search.DestroyAllParts(type);
		Host.Frames(1);
		return GameObject.FindGameObjectsWithTag("BrowserPart").Select(t => t.GetComponent<BrowserPart>()).ToArray();
	}

	[Fact]
	public void SearchingATypeLaysOutRolledTiles()
	{
		pc.UseBrowser();
		Host.Frames(1);
		Assert.True(pc.Browser.activeSelf);
		var tiles = Search("Front");
		// 21 to 35 tiles is three to five full rows of seven. Positions step 250 across, from 150
		// to 1650, and 200 down, from -300 to -500.
		Assert.InRange(tiles.Length, 21, 35);
		Assert.Equal(new Vector2(150, -300), tiles[0].GetComponent<RectTransform>().anchoredPosition);
		Assert.Equal(new Vector2(1650, -300), tiles[6].GetComponent<RectTransform>().anchoredPosition);
		Assert.Equal(new Vector2(150, -500), tiles[7].GetComponent<RectTransform>().anchoredPosition);
		foreach (var tile in tiles)
		{
			Assert.Equal("Front", tile.PartType);
			Assert.InRange(tile.PartSpec, 0.2f, 5);
			Assert.Equal(tile.Price + "$", tile.PriceText.text);
			Assert.Equal(new[] { "Front" + tile.PartNumber }, tile.Icons.Where(i => i.activeSelf).Select(i => i.name));
		}
	}

	[Fact]
	public void EveryTypeRollsItsOwnRangeAndANewSearchReplacesTheOld()
	{
		pc.UseBrowser();
		Host.Frames(1);
		Search("Front");
		foreach (var type in new[] { "Magazine", "RifleButt", "AimSight", "Silencer" })
		{
			var tiles = Search(type);
			Assert.InRange(tiles.Length, 21, 35);
			foreach (var tile in tiles)
			{
				Assert.Equal(type, tile.PartType);
				Assert.InRange(tile.PartNumber, 1, type == "AimSight" ? 4 : type == "Silencer" ? 1 : 3);
				if (type == "Magazine")
				{
					// A magazine's price is its spec times 3.23, truncated: spec 10 gives 32.
					Assert.InRange(tile.PartSpec, 5, 99);
					Assert.Equal((int)(tile.PartSpec * 3.23f), tile.Price);
				}
				else
				{
					// Other specs scale with the part number, so AimSight4 spans 0.4 to 5.2. The
					// price lies between spec times 100 less one and spec times 150, for example
					// 199 to 300 at spec 2.
					Assert.InRange(tile.PartSpec, type == "Silencer" ? 0.2f : 0.1f * tile.PartNumber, type == "Silencer" ? 5 : 1.3f * tile.PartNumber);
					Assert.InRange(tile.Price, (int)(tile.PartSpec * 100) - 1, tile.PartSpec * 150);
				}
			}
		}
	}

	[Fact]
	public void HomeHidesTheTilesTheWheelScrollsAndTheSellMenuKeepsTheBrowserShut()
	{
		// While the gun sell menu is open, UseBrowser is expected to leave the browser shut.
		pc.GunSellMenu.SetActive(true);
		pc.UseBrowser();
		Assert.False(pc.BrowserOn);
		pc.GunSellMenu.SetActive(false);
		pc.UseBrowser();
		Host.Frames(1);
		Search("Front");
		Assert.Empty(Search("Home"));
		Assert.True(search.HomePage.activeSelf);
		// After four seconds of scrolling, the content's y is expected at 600 one way and -480 the
		// other.
		Host.Wheel(-10);
		Host.Seconds(4);
		Assert.Equal(600, search.Parent.GetComponent<RectTransform>().anchoredPosition.y, 0);
		Host.Wheel(10);
		Host.Seconds(4);
		Assert.Equal(-480, search.Parent.GetComponent<RectTransform>().anchoredPosition.y, 0);
	}

	[Fact]
	public void BuyingATileDeliversItsPartInABoxAtTheDoor()
	{
		PlayerPrefs.SetString("Lang", "EN");
		PlayerPrefs.SetInt("Cash", 10000);
		pc.UseBrowser();
		Host.Frames(1);
		var tile = Search("Front")[0];
		Host.Frames(1);
		tile.GetComponent<Button>().onClick.Invoke();
		Host.Frames(1);
		Assert.True(pc.BuyMenu.activeSelf);
		var stats = pc.BuyMenu.transform.GetChild(0).GetComponent<Text>().text;
		// Spec 3.2 would read Power 3.20, Recoil -2.00, Accuracy 1.25.
		Assert.Equal("Power: " + tile.PartSpec.ToString("F2") + "\nRecoil: -" + (tile.PartSpec / 1.6f).ToString("F2") + "\nAccuracy: " + (tile.PartSpec / 2.55f).ToString("F2"), stats);
		pc.BuyNow();
		Host.Frames(1);
		Assert.Equal(10000 - tile.Price, PlayerPrefs.GetInt("Cash"));
		Assert.False(pc.BuyMenu.activeSelf);
		Assert.True(pc.Door.GetComponent<AudioSource>().isPlaying);
		// The delivered box is a clone of the box prefab, placed at the door's (4, 0, 2).
		var delivered = GameObject.Find("Box(Clone)");
		Assert.Equal(pc.Door.transform.position, delivered.transform.position);
		var part = delivered.GetComponent<InBox>().Parts.Single(p => p.activeSelf).GetComponent<Part>();
		Assert.Equal("Front" + tile.PartNumber, part.name);
		Assert.Equal(tile.PartSpec, part.PartSpec);
	}

	[Fact]
	public void TooLittleCashBuysNothingAndEscapeClosesOneLayerAtATime()
	{
		PlayerPrefs.SetString("Lang", "RU");
		PlayerPrefs.SetInt("Cash", 100);
		pc.UseBrowser();
		// A price of 101 against 100 cash: the purchase is refused and the buy menu stays open.
		pc.BuyMenuOn(101, "Front", 2, 1);
		Assert.StartsWith("Убойность: 2.00", pc.BuyMenu.transform.GetChild(0).GetComponent<Text>().text);
		pc.BuyNow();
		Host.Frames(1);
		Assert.Equal(100, PlayerPrefs.GetInt("Cash"));
		Assert.True(pc.BuyMenu.activeSelf);
		Assert.Null(GameObject.Find("Box(Clone)"));
		// Each Escape is expected to close one layer: the buy menu, then the browser, then the PC
		// screen, which also hides the cursor.
		Host.Press(KeyCode.Escape);
		Host.Frames(1);
		Assert.False(pc.buymenu);
		Assert.True(pc.BrowserOn);
		Host.Press(KeyCode.Escape);
		Host.Frames(1);
		Assert.False(pc.BrowserOn);
		Assert.True(pc.gameObject.activeSelf);
		Host.Press(KeyCode.Escape);
		Host.Frames(1);
		Assert.False(pc.gameObject.activeSelf);
		Assert.False(Cursor.visible);
	}

	[Fact]
	public void AnOpenedBoxSwingsItsLidsAndGoesOnceAPartIsTakenOut()
	{
		var inBox = ((GameObject)Object.Instantiate(box, Vector3.zero, Quaternion.identity)).GetComponent<InBox>();
		inBox.SpawnPart("Magazine", 2, 40);
		inBox.Open();
		Host.Frames(1);
		Assert.True(inBox.cutter.activeSelf);
		// Three seconds on, the lids have turned from 180 to 20 and 340 degrees, and the cutter is
		// hidden.
		Host.Seconds(3);
		Assert.Equal(20, inBox.Left.transform.localEulerAngles.y, 0);
		Assert.Equal(340, inBox.Right.transform.localEulerAngles.y, 0);
		Assert.False(inBox.cutter.activeSelf);
		var part = inBox.Parts[4];
		// A kinematic part, like a held one, leaves the box. The box is then expected gone between
		// 4.9 and 5.1 seconds later, while the part stays.
		part.GetComponent<Rigidbody>().isKinematic = true;
		Host.Frames(1);
		Assert.Null(part.transform.parent);
		Host.Seconds(4.9f);
		Assert.False(inBox == null);
		Host.Seconds(0.2f);
		Assert.True(inBox == null);
		Assert.False(part == null);
	}

	/// <summary>
	/// Makes a kinematic part of the given type, number and spec, then reports the gun's collider
	/// as staying in its trigger; one frame later the part should name that gun.
	/// </summary>
	Part HeldPart(string type, int number, float spec, GameObject gun)
	{
		var part = Make<Part>(type + number);
		part.gameObject.AddComponent<Rigidbody>().isKinematic = true;
		part.SetSpec(type, number, spec);
		part.gameObject.SendMessage("OnTriggerStay", gun.GetComponent<Collider>());
		Host.Frames(1);
		return part;
	}

	[Fact]
	public void APartLetGoInTheGunIsFittedToItsFixPoint()
	{
		var gun = MakeGun("Rifle");
		// Prefs keys join gun name and part type. Fitting should store number and spec and reset
		// the weld value from 12 to 0.
		PlayerPrefs.SetFloat("RifleFrontWeld", 12);
		Host.Frames(1);
		var part = HeldPart("Front", 2, 3.2f, gun);
		Assert.Equal(gun, part.Gun);
		// Once released (no longer kinematic), the part is fitted: the loose object is destroyed
		// and the gun's power takes its spec.
		part.GetComponent<Rigidbody>().isKinematic = false;
		Host.Frames(1);
		Assert.True(part == null);
		Assert.Equal(2, PlayerPrefs.GetInt("RifleFront"));
		Assert.Equal(3.2f, PlayerPrefs.GetFloat("RifleFrontSpec"));
		Assert.Equal(0, PlayerPrefs.GetFloat("RifleFrontWeld"));
		Assert.Equal(3.2f, gun.GetComponent<Gun>().Power);
		Assert.True(gun.transform.FindChild("Front").FindChild("Front2").gameObject.activeSelf);
	}

	[Fact]
	public void ASilencerGoesToTheFrontAndAFarPartForgetsTheGun()
	{
		// Front 1 is saved before the gun is made; the silencer is then expected to be fitted and
		// saved as number 1.
		PlayerPrefs.SetInt("RifleFront", 1);
		var gun = MakeGun("Rifle");
		Host.Frames(1);
		var silencer = HeldPart("Silencer", 1, 2, gun);
		silencer.GetComponent<Rigidbody>().isKinematic = false;
		Host.Frames(2);
		Assert.Equal(1, PlayerPrefs.GetInt("RifleSilencer"));
		Assert.True(gun.GetComponent<Gun>().Silencer);

		var far = HeldPart("Front", 1, 1, gun);
		// Six units from the gun at the origin, the held part is expected to drop its gun.
		far.transform.position = new Vector3(6, 0, 0);
		Host.Frames(1);
		Assert.Null(far.Gun);
	}
}
