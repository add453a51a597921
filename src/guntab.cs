/// <summary>
/// Turns clicks on its button into sale requests by passing the string in its Text field to the
/// GunSell component on the object named ShopIcon.
/// </summary>
[System.Serializable]
public class guntab : UnityEngine.MonoBehaviour
{
    public UnityEngine.UI.Text Text;

    public virtual System.Collections.IEnumerator Start()
    {
        yield return new UnityEngine.WaitForSeconds(0.05f);
        GetComponent<UnityEngine.UI.Button>().onClick.AddListener(SellNow);
    }

    public virtual void Update()
    {
    }

    internal void SellNow()
    {
        UnityEngine.GameObject.Find("ShopIcon").GetComponent<GunSell>().SellNow(Text.text);
    }
}
