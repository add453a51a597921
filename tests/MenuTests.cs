using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : SceneTest
{
	[Fact]
	public void BalanceSeedsCashAndShowsItInTheSavedLanguage()
	{
		PlayerPrefs.SetString("Lang", "EN");
		var label = Make<Text>("Cash");
		Make<balance>("Balance").CashText = label;
		Host.Frames(1);
		Assert.Equal("BALANCE: 200$", label.text);
		Assert.Equal(0.5f, PlayerPrefs.GetFloat("Music"));
		PlayerPrefs.SetString("Lang", "RU");
		Host.Frames(1);
		Assert.Equal("БАЛАНС: 200$", label.text);
	}

	[Fact]
	public void BalanceSeedsOnlyOnceAndAnotherLanguageKeepsTheLabel()
	{
		Make<balance>("Balance").CashText = Make<Text>("Cash");
		Host.Frames(1);
		PlayerPrefs.SetInt("Cash", 50);
		PlayerPrefs.SetString("Lang", "DE");
		var label = Make<Text>("Cash");
		label.text = "old";
		Make<balance>("Balance").CashText = label;
		Host.Frames(1);
		Assert.Equal(50, PlayerPrefs.GetInt("Cash"));
		Assert.Equal("old", label.text);
	}
}
