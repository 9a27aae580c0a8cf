/*
 * Drives the game's menu scripts the way a player taps them: the customization shop and its buy
 * popup, the vehicle selection arrows and camera, the pause HUD and the timer texts. OpenShop
 * changes state and steps one frame so that the menu exists before Scene.Menu fetches it. Popup
 * searches the scene on each call, so null means the popup has closed. Tests check buttons and
 * texts, the static Variables and UserPrefs values, and what PlayerPrefs holds.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ScreenTests : GameTest
{
	static PlayerCustomization OpenShop()
	{
		Game.ChangeState(GameManager.GameState.PLAYERSELECTIONMENU);
		EngineHost.Step();
		return Scene.Menu<PlayerCustomization>();
	}

	static BuyConfirmationPopupListener Popup()
	{
		return UnityEngine.Object.FindObjectOfType<BuyConfirmationPopupListener>();
	}

	[Fact]
	public void ShopShowsLockedPricesUnlockedPlayAndRiderWrapsAfterTheLast()
	{
		UserPrefs.riderUnlock[2] = 1;
		PlayerCustomization shop = OpenShop();
		shop.HairButton();
		// Hair 1 is locked, so its price shows with a leading space, and Buy replaces Play.
		Assert.Equal(" 1000$", shop.unlockButtonPriceText.text);
		Assert.True(shop.buyButton.activeSelf);
		Assert.False(shop.playButton.activeSelf);
		Assert.Equal("Mane1", GameObject.Find("ManeRenderer").GetComponent<SkinnedMeshRenderer>().material.name);

		shop.RiderButton();
		shop.RiderButton();
		Assert.Equal(2, Variables.riderNumber);
		// After six taps in all, the rider index is expected back at 0, where rider 0 is owned and
		// shows Play.
		for (int tap = 0; tap < 4; tap++)
			shop.RiderButton();
		Assert.True(shop.riderSelectionSprite[0].activeSelf);
		Assert.True(shop.playButton.activeSelf);
		Assert.False(shop.buyButton.activeSelf);
		Assert.Equal(0, Variables.riderNumber);
	}

	[Fact]
	public void YesInThePopupUnlocksChargesAndSavesTheItem()
	{
		Game.AddCoins(1200);
		PlayerCustomization shop = OpenShop();
		shop.HairButton();
		shop.BuyButton();
		// One frame lets the popup appear; while it is up, the music is expected to be muted.
		EngineHost.Step();
		Assert.True(SoundManager.Instance.musicSource.mute);
		Popup().Button_Yes();
		Assert.Null(Popup());
		Assert.False(SoundManager.Instance.musicSource.mute);
		Assert.Equal(1, UserPrefs.hairUnlock[1]);
		Assert.Equal(1, PlayerPrefs.GetInt("Hairs1"));
		Assert.Equal(1, Variables.hairNumber);
		// 1200 − 1000 for hair 1 leaves 200, in memory and in PlayerPrefs alike.
		Assert.Equal(200, UserPrefs.totalCoins);
		Assert.Equal(200, PlayerPrefs.GetInt("totalCoins"));
		Assert.True(shop.playButton.activeSelf);
	}

	[Fact]
	public void NoAndEscapeBuyNothingAndTooFewCoinsPutUpOutOfCoins()
	{
		Game.AddCoins(1200);
		PlayerCustomization shop = OpenShop();
		shop.HairButton();
		shop.BuyButton();
		EngineHost.Step();
		Popup().Button_No();
		shop.BuyButton();
		EngineHost.Step();
		// Escape, pressed and then given a frame, must close the second popup just as No closed
		// the first.
		EngineHost.PressKey(KeyCode.Escape);
		EngineHost.Step();
		Assert.Null(Popup());
		Assert.False(SoundManager.Instance.musicSource.mute);
		Assert.Equal(0, UserPrefs.hairUnlock[1]);
		Assert.Equal(1200, UserPrefs.totalCoins);

		// 1200 − 1000 leaves 200, less than the 1000 price, so Buy is expected to open OUTOFCOINS
		// instead of the popup.
		Game.SubtractCoins(1000);
		shop.BuyButton();
		Assert.Equal("OUTOFCOINS", MenuUp.name);
	}

	[Fact]
	public void ArrowsChangeThePlayerAndTheCameraFliesToIt()
	{
		Game.ChangeState(GameManager.GameState.VEHICLESELECTIONMENU);
		EngineHost.Step();
		PlayerChoiceHandler choice = Scene.Menu<PlayerChoiceHandler>();
		Assert.False(choice.preArrow.activeSelf);
		Assert.False(choice.buyController.buyPanel.activeSelf);

		choice.IncrementIndex();
		Assert.Equal(1, UserPrefs.playerID);
		Assert.True(choice.preArrow.activeSelf);
		Assert.Equal("PlayerName1", choice.PlayerNameImage.sprite.name);
		Assert.True(choice.buyController.buyPanel.activeSelf);
		Assert.Equal("2000", choice.buyController.playerUnlockText.text);
		// Wait(6) is 360 frames for the camera to fly to Player1's first child. Positions are
		// compared as the stub's two-decimal strings, so tiny float differences still match.
		Wait(6);
		Assert.Equal(GameObject.Find("Player1").transform.GetChild(0).position.ToString(), Camera.main.transform.position.ToString());

		choice.IncrementIndex();
		// Two more steps reach the last player, which hides the next arrow.
		choice.IncrementIndex();
		Assert.False(choice.nextArrow.activeSelf);
	}

	[Fact]
	public void PauseFadesAndBlocksTheHudAndStopsTimeAndResumeUndoesIt()
	{
		Game.ChangeState(GameManager.GameState.GAMEPLAY);
		EngineHost.Step();
		PauseResume hud = Scene.Menu<PauseResume>();
		Variables.currentLevelType = Variables.LevelType.BombDiffuse;

		hud.pauseGame(0.5f);
		// The HUD is expected to be fully paused after both calls, and fully restored after the
		// matching pair below.
		hud.Freeze();
		AssertHud(hud, true);

		hud.UnFreeze();
		hud.resumeGame();
		AssertHud(hud, false);
	}

	static void AssertHud(PauseResume hud, bool paused)
	{
		// The stub's CrossFadeAlpha sets alpha at once, so alphas can be checked without waiting
		// frames.
		Assert.Equal(paused ? 0 : 1, hud.btn_Pause.GetComponent<Image>().alpha);
		Assert.Equal(!paused, hud.btn_Pause.interactable);
		Assert.Equal(paused ? 0 : 1, GameObject.Find("SniffBG").GetComponent<Image>().alpha);
		Assert.Equal(!paused, hud.lbl_TimerSystem.activeSelf);
		Assert.Equal(!paused, hud.joyStick.gameObject.activeSelf);
		Assert.Equal(paused, Variables.isPaused);
		Assert.Equal(paused ? 0 : 1, Time.timeScale);
	}

	[Fact]
	public void AddTimeAndShowTimeReachTheTimerTexts()
	{
		Game.ChangeState(GameManager.GameState.GAMEPLAY);
		Game.AddTime(5);
		Game.AddTime(2);
		Game.ShowTime(30);
		// 5 + 2 added seconds are expected to show as "7", and ShowTime sets the timer text to 30.
		Assert.Equal("7", GameObject.FindWithTag("Thumb").GetComponent<Text>().text);
		Assert.Equal("30", GameObject.FindWithTag("TimerText").GetComponent<Text>().text);
	}
}
