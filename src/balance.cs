/// <summary>
/// Sets default preferences on first run, then every physics step shows the stored Cash in CashText
/// with an English or Russian label chosen by Lang.
/// </summary>
[System.Serializable]
public class balance : UnityEngine.MonoBehaviour
{
    public UnityEngine.UI.Text CashText;

    public virtual void Start()
    {
        // StartBalance works as a one-time flag, so later starts keep the saved Cash instead of
        // resetting it to 200.
        if (UnityEngine.PlayerPrefs.GetInt("StartBalance") != 1)
        {
            UnityEngine.PlayerPrefs.SetInt("Cash", 200);
            UnityEngine.PlayerPrefs.SetInt("StartBalance", 1);
            UnityEngine.PlayerPrefs.SetFloat("Music", 1f / 2f);
        }
    }

    public virtual void FixedUpdate()
    {
        if (UnityEngine.PlayerPrefs.GetString("Lang") == "EN")
        {
            CashText.text = "BALANCE: " + UnityEngine.PlayerPrefs.GetInt("Cash").ToString() + "$";
        }
        if (UnityEngine.PlayerPrefs.GetString("Lang") == "RU")
        {
            CashText.text = "БАЛАНС: " + UnityEngine.PlayerPrefs.GetInt("Cash").ToString() + "$";
        }
    }
}
