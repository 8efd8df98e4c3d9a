/*
 * Checks menu and in-game UI behaviour driven by animation timing and events. The power-up bar
 * fills over a set time, then hides and resets the static flag for its type. Character selection
 * shows one model at a time. Card, gift and sound objects respond to their animation event calls
 * by enabling animators, copying or removing objects and sending notices.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class UiTests : SceneTest
{
	const string Bar = "ingacvs/objebar", Row = "maincvs/cards/deck/row";

	[Fact]
	public void PowerUpBarFillsThenHidesAndResetsItsFlag()
	{
		Returning(0);
		Start();
		// All three flags start at 5, so a reset to 0 or -1 can be told apart from untouched.
		BCControll.misost = BCControll.shidid = BCControll.maidst = 5;
		Run("active " + Bar + " 1", "call " + Bar + " SetParams 1", "wait 4");
		Assert.True(Shown("ingacvs/shid"));
		float fill = Get<Image>(Bar + "/green").fillAmount;
		// Four seconds in, the bar is partly filled.
		Assert.InRange(fill, 0.3f, 0.7f);
		Run("wait 4.5");
		Assert.False(Shown(Bar) || Shown("ingacvs/shid"));
		// By 8.5 s the bar is hidden, its fill is back to 1, shidid is reset and misost is
		// unchanged.
		Assert.Equal(1f, Get<Image>(Bar + "/green").fillAmount, 3);
		Assert.Equal(0, BCControll.shidid);
		Assert.Equal(5, BCControll.misost);

		foreach (int type in new[] { 0, 2 })
		{
			Run("active " + Bar + " 1", "call " + Bar + " SetParams " + type, "wait 8.5");
			Assert.False(Shown(Bar));
		}
		// After types 0 and 2, both misost and maidst are -1.
		Assert.Equal(-1, BCControll.misost);
		Assert.Equal(-1, BCControll.maidst);
	}

	[Fact]
	public void CharacterSelectShowsTheChosenOne()
	{
		Returning(0);
		Start();
		Run("call homearea BCChracacters", "call homearea/fusion/select BCCharSelect 3");
		Assert.True(Shown("homearea/fusion/select/char3"));
		Assert.False(Shown("homearea/fusion/select/char0"));
		// Selecting the same character again keeps it shown; selecting 5 hides 3.
		Run("call homearea/fusion/select BCCharSelect 3");
		Assert.True(Shown("homearea/fusion/select/char3"));
		Run("call homearea/fusion/select BCCharSelect 5");
		Assert.True(Shown("homearea/fusion/select/char5") && !Shown("homearea/fusion/select/char3"));
	}

	[Fact]
	public void CardAndGiftAnimationEvents()
	{
		Returning(0);
		Start();
		// Scale 2 is set so the copy's scale of 1 shows the copy was reset.
		Find(Row + "/card/gr").transform.localScale = new Vector3(2, 2, 2);
		Run("call " + Row + "/press ImgeDown");
		Assert.True(Get<Animator>(Row + "/press").enabled);
		Run("call " + Row + "/press FImgeDown");
		GameObject copy = Find("maincvs/cards/gr(Clone)");
		Assert.True(copy.GetComponent<Animator>().enabled);
		Near(new Vector3(1, 1, 1), copy.transform.localScale);
		Assert.Equal("cdsgo", State("maincvs/cards"));
		Assert.Contains("SendMessage BCCloseCards has no receiver!", Log.ToString());
		Run("call " + Row + "/press YesSure");
		Assert.Equal(2, Find("maincvs/cards").transform.childCount - 1);
		Run("call " + Row + "/press ImgeUp");
		Assert.False(Get<Animator>(Row + "/press").enabled);
		Assert.Contains("SendMessage CheckedCosted has no receiver!", Log.ToString());

		// AnimEnd removes the gift's animator and its copy child within 0.05 s.
		Run("call maincvs/gift AnimEnd", "wait 0.05");
		Assert.Null(Get<Animator>("maincvs/gift"));
		Assert.Null(Find("maincvs/gift/copy"));
		Assert.Contains("SendMessage GiftGone has no receiver!", Log.ToString());

		// SetSfx starts the sound, and TheAnimDisable turns off the animator without stopping it.
		Run("call maincvs/sfactor SetSfx", "call maincvs/sfactor TheAnimDisable");
		Assert.True(Get<AudioSource>("maincvs/sfactor").isPlaying);
		Assert.False(Get<Animator>("maincvs/sfactor").enabled);
	}
}
