/// <summary>
/// Scrolls a panel with the mouse wheel and fills it with a grid of cloned part cards. Update adds
/// wheel input to the target height sitepos. FixedUpdate clamps that target and eases Parent toward
/// it. DestroyAllParts removes every object tagged "BrowserPart" and then calls SearchNow, which
/// clones Part in rows and either hands each tagged card the search type or, for "Home", hides them
/// all and shows HomePage.
/// </summary>
[System.Serializable]
public class PartSearch : UnityEngine.MonoBehaviour
{
	public UnityEngine.GameObject Part;
	public UnityEngine.GameObject[] Parts;
	public UnityEngine.GameObject Parent;
	public UnityEngine.GameObject HomePage;
    public int i;
	public int linecount;
	public int line;
	public int column;
	public bool CanSpawn;
	public float sitepos;
	public void Start()
	{
		// Integer division: a 1920-wide screen gives 6. A row then holds 7 cards, since column
		// counts from 0 up to linecount.
		linecount = UnityEngine.Screen.width / 320;
		sitepos = Parent.GetComponent<UnityEngine.RectTransform>().anchoredPosition.y;
	}
	// The wheel is read every frame, as frames and physics steps don't come one for one.
	public void Update()
	{
		// Each wheel notch is scaled by 500, and the sign is flipped, so scrolling up lowers the
		// target.
		sitepos += -UnityEngine.Input.GetAxis("Mouse ScrollWheel") * 500;
	}
	public void FixedUpdate()
	{
		sitepos = UnityEngine.Mathf.Clamp(sitepos, -480, 600);
		var tempVector = Parent.GetComponent<UnityEngine.RectTransform>().anchoredPosition;
		// Each step covers 5% of the remaining gap, so going from 0 toward 600 moves 30 units
		// first, then 28.5, and so on.
		tempVector.y = UnityEngine.Mathf.Lerp(Parent.GetComponent<UnityEngine.RectTransform>().anchoredPosition.y, sitepos, 0.05f);
		Parent.GetComponent<UnityEngine.RectTransform>().anchoredPosition = tempVector;
 	}
	public void DestroyAllParts(string type)
	{
		var objectToDestroy = UnityEngine.GameObject.FindGameObjectsWithTag("BrowserPart");
		if(objectToDestroy.Length > 0)
		{
			for(var i = 0; i < objectToDestroy.Length; i++)
			{
				UnityEngine.Object.Destroy(objectToDestroy[i]);
			}
		}
		SearchNow(type);
	}
	public void SearchNow(string type)
	{
		line = 0;
		column = 0;
		var objectToSpawn = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(Part, UnityEngine.Vector3.zero, UnityEngine.Quaternion.identity);
		objectToSpawn.transform.SetParent(Parent.transform);
		objectToSpawn.GetComponent<UnityEngine.RectTransform>().anchoredPosition = new UnityEngine.Vector2((1 + column) * 250 - 100, (1 + line) * -200 - 100);
		// Range with ints excludes its upper bound, so the loop adds 20 to 34 cards to the first
		// one, giving 21 to 35 in total.
		i = UnityEngine.Random.Range(20, 35);
		for (int x = 0; x < i; x++)
		{
			if (column < linecount)
			{
				column++;
			}
			else
			{
				column = 0;
				line++;
			}
			objectToSpawn = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(Part, UnityEngine.Vector3.zero, UnityEngine.Quaternion.identity);
			objectToSpawn.transform.SetParent(Parent.transform);
			objectToSpawn.GetComponent<UnityEngine.RectTransform>().anchoredPosition = new UnityEngine.Vector2((1 + column) * 250 - 100, (1 + line) * -200 - 100);
		}
		// Holds every active object that carries the tag, not only the cards made in this call.
		Parts = UnityEngine.GameObject.FindGameObjectsWithTag("BrowserPart");
		if(type != "Home")
		{
			HomePage.SetActive(false);
			for(int y = 0; y < Parts.Length; y++)
			{
				Parts[y].SetActive(true);
				Parts[y].GetComponent<BrowserPart>().PartType = type;
				Parts[y].GetComponent<BrowserPart>().SetPart();
			}
		}
		else
		{
			HomePage.SetActive(true);
			for(int y = 0; y < Parts.Length; y++)
			{
				Parts[y].SetActive(false);
			}
		}
	}
}
