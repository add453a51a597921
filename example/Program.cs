// Plays Unity's part for one purchase in the workshop: builds the objects the scripts look up, as
// the scene would hold them, then runs frames and clicks as a player would.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// Makes an object at the world origin. SetParent keeps that world place, so a child made here also
// sits at the origin, wherever its parent is.
GameObject Make(string name, GameObject parent = null)
{
	var made = new GameObject(name);
	if (parent != null) made.transform.SetParent(parent.transform);
	return made;
}
var fronts = new[] { "Front1", "Front2", "Front3" };
// With Lang set to EN, balance writes its label in English.
PlayerPrefs.SetString("Lang", "EN");
var cash = Make("Cash").AddComponent<Text>();
Make("Balance").AddComponent<balance>().CashText = cash;

var tile = Make("Tile");
tile.tag = "BrowserPart";
tile.AddComponent<Button>();
tile.AddComponent<RectTransform>();
var browserPart = tile.AddComponent<BrowserPart>();
browserPart.PriceText = Make("Price", tile).AddComponent<Text>();
browserPart.Icons = fronts.Select(n => Make(n, tile)).ToArray();
// As a prefab the tile runs no Start or Update and is left out of Find and of the tag search
// below, so that search sees only copies made from it.
Host.Prefab(tile);

var box = Make("Box");
var inBox = box.AddComponent<InBox>();
inBox.cutter = Make("Cutter", box);
inBox.Left = Make("Left", box);
inBox.Right = Make("Right", box);
inBox.Parts = fronts.Select(n => Make(n, box)).ToArray();
// Every part in the box starts hidden. After Open, exactly one must be shown, because Single below
// throws on none or on more than one.
foreach (var part in inBox.Parts)
{
	part.AddComponent<Rigidbody>();
	part.AddComponent<Part>();
	part.SetActive(false);
}
// The box is also a prefab, so the delivered box is a copy and is found below by its "(Clone)"
// name.
Host.Prefab(box);

var pc = Make("PCScreenUI").AddComponent<PC>();
pc.Browser = Make("Browser", pc.gameObject);
pc.BuyMenu = Make("BuyMenu", pc.gameObject);
Make("Stats", pc.BuyMenu).AddComponent<Text>();
pc.Door = Make("Door");
pc.Door.transform.position = new Vector3(2, 0, 0);
pc.Door.AddComponent<AudioSource>();
pc.SpawnBox = box;
pc.GunSellMenu = Make("GunSellMenu");
pc.GunSellMenu.SetActive(false);
var search = Make("Search", pc.Browser).AddComponent<PartSearch>();
search.Part = tile;
search.Parent = Make("Site", pc.Browser);
search.Parent.AddComponent<RectTransform>();
search.HomePage = Make("Home", pc.Browser);

var gun = Make("Rifle");
gun.tag = "Object";
gun.AddComponent<Collider>();
gun.AddComponent<Gun>().Infos = new GameObject[0];
var front = Make("Front", gun).AddComponent<FixPoint>();
front.GunBody = gun;
front.Done = Make("Done", front.gameObject);
front.Warning = Make("Warning", front.gameObject);
front.Error = Make("Error", front.gameObject);
front.Parts = fronts.Select(n => Make(n, front.gameObject)).ToArray();
var spec = Make("Spec", gun).AddComponent<GunSpec>();
var texts = new[] { "Power", "Accuracy", "Rapidity", "Recoil" }.Select(n => Make(n, spec.gameObject).AddComponent<TextMesh>()).ToArray();
spec.Power = texts[0];
spec.Accuracy = texts[1];
spec.Rapidity = texts[2];
spec.Recoil = texts[3];

// The first frame runs Start on every live component, which lets balance fill the cash label
// printed next.
Host.Frames(1);
Console.WriteLine("Before: " + cash.text);
pc.UseBrowser();
Host.Frames(1);
BrowserPart cheapest;
do
{
	search.DestroyAllParts("Front");
	Host.Frames(1);
	// The prefab tile is not live, so only listed copies are ranked. First throws if the search
	// listed nothing.
	cheapest = GameObject.FindGameObjectsWithTag("BrowserPart").Select(t => t.GetComponent<BrowserPart>()).OrderBy(t => t.Price).First();
}
while (cheapest.Price > PlayerPrefs.GetInt("Cash"));
// Invoking onClick plays the player's click on the tile.
cheapest.GetComponent<Button>().onClick.Invoke();
pc.BuyNow();
Host.Frames(1);
// Instantiate names a copy after its original plus "(Clone)".
var delivered = GameObject.Find("Box(Clone)").GetComponent<InBox>();
delivered.Open();
// One second is 50 frames of 0.02 s.
Host.Seconds(1);
var bought = delivered.Parts.Single(p => p.activeSelf);
// The part is kinematic while it is carried. Nothing here simulates physics, so its trigger with
// the gun is sent by hand below.
bought.GetComponent<Rigidbody>().isKinematic = true;
// The part is carried to the gun; the emptied box is gone after five seconds.
Host.Seconds(5);
bought.SendMessage("OnTriggerStay", gun.GetComponent<Collider>());
// The part is let go before the last two frames run.
bought.GetComponent<Rigidbody>().isKinematic = false;
Host.Frames(2);
Console.WriteLine("Bought: " + cheapest.PartType + cheapest.PartNumber + ", spec " + cheapest.PartSpec.ToString("F2") + ", for " + cheapest.Price + "$");
Console.WriteLine("After: " + cash.text);
Console.WriteLine("Gun: " + string.Join(", ", texts.Select(t => t.text)));
