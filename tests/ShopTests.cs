/*
 * Checks the home menu's shop, card shop and card reveal panels. It covers labels and prices that
 * follow the lisanid pref, thousands grouping in the currency bar, and the analytics and store
 * calls logged for each pack. It also checks that a tap clicks a pack while a drag does not, and
 * how ShowCype turns a random draw into a reward written into a character's pref string. Drawn
 * reproduces that draw by seeding Random, so each test knows the expected reward before calling
 * ShowCype.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests : SceneTest
{
	/// <summary>
	/// Paths of the three panels under the menu canvas.
	/// </summary>
	const string Shop = "maincvs/shop", Cards = "maincvs/cardshop", Reveal = "maincvs/cardreveal";

	static void Home()
	{
		Returning(0);
		Start();
	}

	/// <summary>The reward that ShowCype's draw of 0..39 gives with this seed (21 and up +3, 1 x2, else +2); the
	/// generator is seeded again so that ShowCype makes the same draw.</summary>
	static string Drawn(int seed)
	{
		Random.seed = seed;
		int draw = Random.Range(0, 40);
		Random.seed = seed;
		// For example, a draw of 25 gives +3, 1 gives x2, and 0 or 20 gives +2.
		return draw > 20 ? "+3" : draw == 1 ? "x2" : "+2";
	}

	/// <summary>
	/// Reads the label text of a menu button.
	/// </summary>
	static string Label(string button) => Get<Text>("maincvs/labels/" + button + "/text").text;

	[Fact]
	public void MenuLabelsFollowTheLanguage()
	{
		Home();
		Assert.Equal(new[] { "MISSION MODE", "EVENTS", "CHARACTERS", "SHOP" }, new[] { Label("mmode"), Label("events"), Label("characters"), Label("shop") });
		// Indexed by lisanid; 0 and 11 both give the English label.
		var mmode = new[] { "MISSION MODE", "MISSIONSMODUS", "MODE MISSION", "MODO MISSIONE", "MODO MISIÓN", "MODO MISSÃO", "मिशन मोड", "MISI MODE", "GÖREVLER", "MOD TUGASAN", "وضع مهمة", "MISSION MODE" };
		for (int lisanid = 0; lisanid < mmode.Length; lisanid++)
		{
			PlayerPrefs.SetInt("lisanid", lisanid);
			// Switching the labels off and on makes them read lisanid again.
			Run("active maincvs/labels 0", "active maincvs/labels 1");
			Assert.Equal(mmode[lisanid], Label("mmode"));
		}
		PlayerPrefs.SetInt("lisanid", 8);
		Run("active maincvs/labels 0", "active maincvs/labels 1");
		Assert.Equal(new[] { "GÖREVLER", "ETKİNLİKLER", "KARAKTERLER", "DÜKKAN" }, new[] { Label("mmode"), Label("events"), Label("characters"), Label("shop") });
	}

	[Fact]
	public void CurrencyBarGroupsThousands()
	{
		Returning(0);
		// 1005 gets a separator, "1,005"; 999 has none.
		PlayerPrefs.SetInt("isocnt", 1005);
		PlayerPrefs.SetInt("gemcnt", 999);
		Start();
		Assert.Equal("1,005", Get<Text>("maincvs/bupper/iso").text);
		Assert.Equal("999", Get<Text>("maincvs/bupper/gem").text);
		foreach (var (value, text) in new[] { (12345, "12,345"), (1002003, "1,002,003"), (1234567, "1,234,567") })
		{
			PlayerPrefs.SetInt("isocnt", value);
			// The gem count differs by one from the iso count, so the NotEqual shows the iso text
			// was not also written to the gem field.
			PlayerPrefs.SetInt("gemcnt", value + 1);
			Run("call maincvs/bupper SetBoryum");
			Assert.Equal(text, Get<Text>("maincvs/bupper/iso").text);
			Assert.NotEqual(text, Get<Text>("maincvs/bupper/gem").text);
		}
		PlayerPrefs.SetInt("gemcnt", 20);
		// SetTitanium refreshes the gem text, and BCSetValues below refreshes the iso text.
		Run("call maincvs/bupper SetTitanium");
		Assert.Equal("20", Get<Text>("maincvs/bupper/gem").text);
		PlayerPrefs.SetInt("isocnt", 7);
		Run("call maincvs/bupper BCSetValues");
		Assert.Equal("7", Get<Text>("maincvs/bupper/iso").text);
	}

	[Fact]
	public void ShopPacksShowTheirGroupAndBuyNothingUnpaid()
	{
		Home();
		Run("active " + Shop + " 1");
		// Group id with the sprite, name and count shown for pack 2, and the prefix that pack
		// presses log to analytics.
		var groups = new (int id, string sprite, string name, string count, string screen)[]
		{
			(1, "product/iso/2", "NeoGen Mega Box", "x 1,000,000", "NeoGen"), (2, "product/spin/2", "Spin Token Mega Box", "x75", "Spin"), (7, "product/bor/2", "Titan Bor Mega Box", "x250", "Titan"),
		};
		foreach (var g in groups)
			foreach (int lisanid in new[] { 1, 0 })
			{
				PlayerPrefs.SetInt("lisanid", lisanid);
				Run("call " + Shop + " SetProducts " + g.id);
				Assert.Equal(g.sprite, Get<Image>(Shop + "/2").sprite.name);
				Assert.Equal(g.name, Get<Text>(Shop + "/2/pac").text);
				// lisanid 1 shows lira prices; 0 shows dollars.
				Assert.Equal(lisanid == 1 ? "8 TL" : "1.99 $", Get<Text>(Shop + "/2/2/price").text);
				Assert.Equal(g.count, Get<Text>(Shop + "/2/cou").text);
				for (int product = 1; product <= 3; product++)
				{
					Run("call " + Shop + " PressedProduct " + product);
					// Each press logs the screen plus the pack number, for example Spin3.
					Assert.Contains("GoogleAnalytics.LogScreen " + g.screen + product, Log.ToString());
				}
			}
		// With the store not inited, no press reaches a purchase.
		Assert.DoesNotContain("iPaymnetManager.purchase", Log.ToString());
	}

	[Fact]
	public void AnInitedStoreIsAskedForThePressedPack()
	{
		Home();
		Run("active " + Shop + " 1", "call " + Shop + " SetProducts 2");
		// isInited is static, so finally resets it and later tests see an uninited store.
		iPaymnetManager.isInited = true;
		try { Run("call " + Shop + " PressedProduct 3"); }
		finally { iPaymnetManager.isInited = false; }
		// Group 2, pack 3 asks for the spin3 product.
		Assert.Contains("iPaymnetManager.purchase com.telvitix.spin3", Log.ToString());
	}

	[Fact]
	public void ATapOnAPackClicksItAndADragDoesNot()
	{
		foreach (string panel in new[] { Shop, Cards })
		{
			Home();
			// A 30-pixel drag leaves pack 1 in no state and plays no sound; the tap after the
			// short drag clicks packs 1 and 0 and plays two sounds.
			Run("active " + panel + " 1", "swipe 30 0");
			Assert.Equal("", State(panel + "/1"));
			Assert.Equal(0, Get<AudioSource>(panel).oneShots);
			Run("swipe 10 0", "tap 320 360");
			Assert.Equal("scostclk", State(panel + "/1"));
			Assert.Equal("scostclk", State(panel + "/0"));
			Assert.Equal(2, Get<AudioSource>(panel).oneShots);
		}
	}

	[Fact]
	public void CardPricesFollowTheLanguage()
	{
		Home();
		Run("active " + Cards + " 1");
		Assert.Equal("2.99 $", Get<Text>(Cards + "/2/gcp/price").text);
		PlayerPrefs.SetInt("lisanid", 1);
		Run("active " + Cards + " 0", "active " + Cards + " 1");
		// After a change of lisanid, reopening the panel shows the card price in lira.
		Assert.Equal("3 TL", Get<Text>(Cards + "/0/scp/price").text);
	}

	[Fact]
	public void ARevealedCardRaisesTheCharactersCounterThenCloses()
	{
		Home();
		// The reward sets field 4, 5 or 6 of this string to 1 for +2, +3 or x2.
		PlayerPrefs.SetString("character2", "SHADOW NINJA;125000;1;0;0;0;0;0;");
		PlayerPrefs.SetString("cypecnt", "2");
		Run("active " + Reveal + " 1", "call " + Reveal + " PharId 3", "call " + Reveal + " Murning 1", "call " + Reveal + " SetWhossh");
		Assert.Equal("fcrds/2", Get<Image>(Reveal + "/1").sprite.name);
		Assert.True(Get<AudioSource>(Reveal).isPlaying);

		string reward = Drawn(5);
		// After the reveal the card's button is disabled.
		Run("call " + Reveal + " ShowCype 1");
		Assert.Equal(reward, Get<Text>(Reveal + "/1/img/mxt").text);
		Assert.True(Shown(Reveal + "/1/img"));
		Assert.False(Get<Button>(Reveal + "/1").enabled);
		Assert.Equal("SHADOW NINJA;125000;1;0;" + (reward == "+2" ? "1;0;0" : reward == "+3" ? "0;1;0" : "0;0;1") + ";0;", PlayerPrefs.GetString("character2"));

		Assert.DoesNotContain("ClosedWindow", Log.ToString());
		// Escape, Backspace and a tap each send ClosedWindow once.
		Run("key Escape", "key Backspace", "tap 0 0");
		Assert.Equal(3, Count("SendMessage ClosedWindow has no receiver!"));
	}

	[Fact]
	public void RewardsFollowTheDrawAndTheFirstOfACharacterIsPlusTwo()
	{
		Home();
		Run("active " + Reveal + " 1", "call " + Reveal + " PharId 1");
		var seen = new System.Collections.Generic.Dictionary<string, int>();
		// Tries seeds until all three rewards have been seen, remembering the last seed for each.
		for (int seed = 0; seen.Count < 3; seed++)
		{
			// Both prefs are reset every round, so each reward starts from unset fields.
			PlayerPrefs.SetString("character0", "EAGLE HEAD;0;1;1;0;0;0;1;");
			PlayerPrefs.SetString("cypecnt", "0");
			string drawn = Drawn(seed);
			Run("call " + Reveal + " ShowCype 0");
			string reward = Get<Text>(Reveal + "/0/img/mxt").text;
			Assert.Equal(drawn, reward);
			int index = reward == "+2" ? 4 : reward == "+3" ? 5 : 6;
			Assert.Equal("1", PlayerPrefs.GetString("character0").Split(';')[index]);
			seen[reward] = seed;
		}

		// The first reward ever of a character is +2, whatever the draw, and is recorded.
		PlayerPrefs.SetString("character0", "EAGLE HEAD;0;1;1;0;0;0;1;");
		// With cypecnt empty, the first reward is +2 even with a seed that draws +3, and cypecnt
		// becomes "0".
		PlayerPrefs.SetString("cypecnt", "");
		Random.seed = seen["+3"];
		Run("call " + Reveal + " ShowCype 0");
		Assert.Equal("+2", Get<Text>(Reveal + "/0/img/mxt").text);
		Assert.Equal("EAGLE HEAD;0;1;1;1;0;0;1;", PlayerPrefs.GetString("character0"));
		Assert.Equal("0", PlayerPrefs.GetString("cypecnt"));
	}
}
