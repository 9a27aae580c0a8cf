/*
 * Exercises GameManager through its public calls on a scene that GameTest rebuilds before each
 * test: state changes and the menu they put up, the ad counter, sounds, coins, store purchases,
 * and saving and loading UserPrefs. Each test drives the game with ChangeState or purchase results
 * and steps frames with EngineHost.Step or Wait. It then checks static fields of Constants,
 * Variables and UserPrefs, PlayerPrefs entries or objects in the scene. These values are static,
 * so the tests depend on GameTest restoring them and on tests never running side by side.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class GameManagerTests : GameTest
{
	/// <summary>
	/// Product identifiers passed to PurchasePackage and PurchaseProductResult. The tests expect
	/// the first to grant 4500 coins and stop ad counting, and the second to unlock every player.
	/// </summary>
	const string Cash4500 = "com.brilaro.mermaidrace.4500cash";
	const string UnlockAll = "com.brilaro.horse.racing.derby2016.package1";

	[Fact]
	public void StateChangePutsUpItsMenuAndTheThirdLevelCompletedAsksForRating()
	{
		Game.ChangeState(GameManager.GameState.GAMEPLAY);
		Assert.Equal("GAMEPLAY", MenuUp.name);

		Game.ChangeState(GameManager.GameState.LEVELCOMPLETE);
		// After the first level completes, no menu is expected to be up.
		Assert.False(MenuUp);
		Game.ChangeState(GameManager.GameState.LEVELCOMPLETE);
		Game.ChangeState(GameManager.GameState.LEVELCOMPLETE);
		// The third LEVELCOMPLETE is expected to become RATEUS instead.
		Assert.Equal(GameManager.GameState.RATEUS, Game.GetCurrentGameState());
		Assert.Equal("RATEUS", MenuUp.name);
	}

	[Fact]
	public void SuccessfulLevelWaitsBeforeItsMenu()
	{
		Game.ChangeState(GameManager.GameState.GAMEPLAY);
		Variables.isLevelSuccessfull = true;
		Game.ChangeState(GameManager.GameState.LEVELCOMPLETE);
		// At 60 frames a second, 2.4 s is 144 frames and the GAMEPLAY menu is still up; by 156
		// frames it has gone, so the change must land in between.
		Wait(2.4f);
		Assert.Equal("GAMEPLAY", MenuUp.name);
		Wait(0.2f);
		Assert.False(MenuUp);
	}

	[Fact]
	public void AdsShowOnFirstModeSelectionAndEveryGameplayUntilPaidAway()
	{
		Game.ChangeState(GameManager.GameState.MODESELECTION);
		Game.ChangeState(GameManager.GameState.MODESELECTION);
		Assert.Equal(1, Constants.AdsCounter);
		Game.ChangeState(GameManager.GameState.GAMEPLAY);
		Game.ChangeState(GameManager.GameState.GAMEPLAY);
		// Two MODESELECTION changes count one ad, and each GAMEPLAY change adds one: 1 + 2 = 3.
		Assert.Equal(3, Constants.AdsCounter);

		Game.PurchaseProductResult(Cash4500, true, "", "");
		Game.ChangeState(GameManager.GameState.GAMEPLAY);
		Assert.Equal(3, Constants.AdsCounter);
	}

	[Fact]
	public void SoundStatePlaysItsClipButNotWhileMuted()
	{
		// The stub AudioSource logs "Sound: " plus the clip name. Console.Out is restored in
		// finally, so a failing call can't leave later tests writing into this StringWriter.
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try {
			Game.ChangeState(GameManager.SoundState.COIN);
			SoundManager.Instance.effectSource.mute = true;
			Game.ChangeState(GameManager.SoundState.ROAR);
		}
		finally {
			Console.SetOut(console);
		}
		Assert.Contains("Sound: COIN", output.ToString());
		Assert.DoesNotContain("ROAR", output.ToString());
	}

	[Fact]
	public void CoinsAddedAndSubtractedAreSaved()
	{
		Game.AddCoins(500);
		Game.SubtractCoins(200);
		// 500 − 200 = 300, expected to be saved at once.
		Assert.Equal(300, PlayerPrefs.GetInt("totalCoins"));
	}

	[Fact]
	public void StorePurchaseGrantsNothingWhilePaidResultsGrantAndSave()
	{
		// Starting a purchase alone must grant nothing; only a successful PurchaseProductResult
		// grants the product.
		Game.PurchasePackage(Cash4500);
		Assert.Equal(0, UserPrefs.totalCoins);
		Assert.False(UserPrefs.isIgnoreAds);

		Game.PurchaseProductResult(Cash4500, true, "", "");
		Assert.Equal(4500, PlayerPrefs.GetInt("totalCoins"));

		Game.ChangeState(GameManager.GameState.VEHICLESELECTIONMENU);
		// One frame lets the selection menu come up before it is fetched and moved to player 1,
		// whose buy panel shows.
		EngineHost.Step();
		Scene.Menu<PlayerChoiceHandler>().IncrementIndex();
		PlayerBuyController buy = Scene.Menu<PlayerBuyController>();
		Assert.True(buy.buyPanel.activeSelf);
		Game.PurchaseProductResult(UnlockAll, true, "", "");
		Assert.All(UserPrefs.playerUnlockArray, Assert.True);
		Assert.Equal(1, PlayerPrefs.GetInt("Player3"));
		// The player choice menu that is up shows the unlock and the coins.
		Assert.False(buy.buyPanel.activeSelf);
		// The first child of the second player button is expected to be hidden once everything is
		// unlocked.
		Assert.False(buy.playerButtons[1].transform.GetChild(0).gameObject.activeSelf);
		Assert.Equal("4500", buy.totalCoins.text);
	}

	[Fact]
	public void SaveThenLoadGivesTheSameValuesBack()
	{
		UserPrefs.isMusic = false;
		UserPrefs.totalCoins = 1234;
		UserPrefs.playerID = 2;
		UserPrefs.playerUnlockArray[2] = true;
		// Values are saved, overwritten and then loaded, so each assertion proves that the value
		// came back from PlayerPrefs.
		UserPrefs.Save();
		UserPrefs.isMusic = true;
		UserPrefs.totalCoins = 0;
		UserPrefs.playerID = 0;
		UserPrefs.playerUnlockArray[2] = false;
		UserPrefs.Load();
		Assert.False(UserPrefs.isMusic);
		Assert.Equal(1234, UserPrefs.totalCoins);
		Assert.Equal(2, UserPrefs.playerID);
		Assert.True(UserPrefs.playerUnlockArray[2]);
	}
}
