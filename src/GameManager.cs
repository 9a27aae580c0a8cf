/*
 * Central game-flow hub: callers move the game between menu and play states, trigger sound cues
 * and report store outcomes through the ChangeState overloads and the purchase callback. A
 * game-state change records the previous state and may replace a level completion with a rate
 * prompt. It then hands the menu switch to SubMenuManager through a coroutine and runs per-state
 * side effects such as ads and analytics events. A sound change stores the cue and asks
 * SoundManager to play. Purchase results are logged to analytics, grant coins or unlocks in
 * UserPrefs and are saved, then MenuManager is told.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// Other code reaches this class through SingeltonBase&lt;GameManager&gt;.Instance, and it reaches
/// the other managers the same way.
/// </summary>
public class GameManager : SingeltonBase<GameManager>
{
	// Subscribers notifications of state changes
	public delegate void StateHandler(GameState state);

	public event StateHandler OnStateChange;
	public enum GameState {
		INTRO,
		MAINMENU,
		EPISODEMENU,
		LEVELSELECTIONMENU,
		VEHICLESELECTIONMENU,
		CAMERAROTATION,
		CRASHED,
		TIMEOVER,
		PAUSED,
		GAMEPLAY,
		RATEUS,
		OUTOFCOINS,
		STORE,
		LEVELCOMPLETE,
		LEVELFAIL,
		LEVELSKIP,
		LEVELSETTINGS,
		PAUSEMENU,
		THANKYOU,
		EPISODEUNLOCK,
		LOADING,
		REWARDMENU,
		UNLOCKALLLEVELS,
		LOCKEDLEVELUNLOCK,
		DOOROPENED,
		TUTORIAL,
		DOORCLOSED,
		ATTACKINSTRUCTIONS,
		Escape,
		EVOLVEMENU,
		FAMILYMENU,
		PLAYERSELECTIONMENU,
		BUYMOREHINTS,
		MODESELECTION,
	};

	public enum SoundState{
		BUTTONCLICKSOUND,
		MUTESOUND,
		UNMUTESOUND,
		MENUSOUND,
		LEVELCOMPLETIONSOUND,
		PLAYERATTACKSOUND,
		PLAYERRUNSOUND,
		WATERSPLASHSOUND,
		MUTEMUSIC,
		UNMUTEMUSIC,
		HITSOUND,
		UPGRADESOUND,
		THUNDERSOUND,
		RAINSOUND,
		GAMEPLAYSOUND,
		LEVELFAIL,
		NEIGHSOUND,
		GOSOUND,
		DOOROPENING,
		THREE,
		TWO,
		ONE,
		BEEPSOUND,
		AUDIENCECHEER,
		BEAGLESOUND,
		STARSFILLSOUND,
		STOPSOUND,
		COIN,
		ROAR,
		DEATH,
		NONE,
		electric,
		lazer,
		whirl,
		mine,
	};

	/// <summary>
	/// Both state fields start at INTRO, the first enum member, until the first SetGameState call.
	/// </summary>
	GameState previousGameState;
	GameState currentGameState;
	SoundState currentSoundState;



	/// <summary>
	/// Counts level completions since the last rate prompt; ChangeState compares it with 2 to
	/// decide when to show RATEUS.
	/// </summary>
	int RateUsCount;

	/// <summary>
	/// Stays true from launch until the first MODESELECTION change, so the mode-selection ad is
	/// requested once per session.
	/// </summary>
	bool gameLaunch = true;
	void Awake()
	{
		// Awake runs before Start, so these item preferences are set up before UserPrefs.Load is
		// called there.
		UserPrefs.ItemPrefs ();
		UserPrefs.GetItemPrefs ();
	}

	void Start () {
		UserPrefs.Load ();
		// The ad counter restarts at zero on every launch.
		Constants.AdsCounter = 0;
		SingeltonBase<GAManager>.Instance.LogDesignEvent ("GameLaunch:Splash");
		if (UserPrefs.isSound == false) {
		}
	}

	//
	// Returns the current state of the gamemanager
	//
	public GameState GetCurrentGameState()
	{
		return currentGameState;
	}

	//
	// Returns the previous state of the gamemanager
	//
	public GameState GetPreviousGameState()
	{
		return previousGameState;
	}
	//
	// Returns the sound state of the gamemanager
	//
	public SoundState GetSoundState()
	{
		return currentSoundState;
	}
	//
	// Updates the state of the gamemanager
	//    - save off current state into the last state
	//    - update new state with new state
	//
	private void SetGameState(GameState state)
	{
		// The old current state becomes previous, so two calls in a row, as on the rate-us path,
		// leave the intermediate state as previous.
		previousGameState = currentGameState;
		currentGameState = state;
	}

	//
	// Sets the sound state of the gamemanager
	//
	private void SetSoundState(SoundState state)
	{
		currentSoundState = state;
	}
	void InstRateUs()
	{
	}
	
	//
	// Changes the state of the gamemanager.
	//
	IEnumerator changeStateInSubMenuManager(GameState state)
	{
		// Delays let the level-end scene play before the menu appears: 2.5 s on success and 2.0 s
		// on failure. There is no wait for other states or when the matching Variables flag is
		// false.
		if(Variables.isLevelSuccessfull && state ==  GameState.LEVELCOMPLETE){
			yield return new WaitForSeconds(2.5f);
		}else if(Variables.isLevelFail && state ==  GameState.LEVELFAIL){
			yield return new WaitForSeconds(2.0f);
		}
		SingeltonBase<SubMenuManager>.Instance.SwitchMenu (state);
	}
	
	public void ChangeState(GameState state)
	{
		// The requested state is recorded first, so previousGameState holds the state from before
		// this call even if the request is replaced below.
		SetGameState(state);
		
		//rateus
		if(RateUsCount == 2 && state == GameState.LEVELCOMPLETE && UserPrefs.isRatesUS == false){
			state = GameState.RATEUS;
			SetGameState(state);
			RateUsCount = 0;
		}
		//rateus
		
		
		
		StartCoroutine(changeStateInSubMenuManager(state));
		// Switches on the stored state, so a replaced completion runs no LEVELCOMPLETE branch and
		// the count is not increased.
		switch (currentGameState) {
		case GameState.INTRO:

			break;
			
		case GameState.MODESELECTION:
			
			if(gameLaunch){
				SingeltonBase<AdsManager>.Instance.DisplayAd();
				gameLaunch = false;
			}

			break;
	   	case GameState.MAINMENU:
			if(SingeltonBase<GameManager>.Instance.GetPreviousGameState() !=GameState.PLAYERSELECTIONMENU && SingeltonBase<GameManager>.Instance.GetPreviousGameState() !=GameState.PAUSEMENU){
				if(!gameLaunch && SingeltonBase<GameManager>.Instance.GetPreviousGameState() == GameState.GAMEPLAY){
				}
			}
			break;
		case GameState.TIMEOVER:

			break;
		case GameState.PAUSED:
			
			break;
		case GameState.LEVELCOMPLETE:
			RateUsCount++;

			break;
		case GameState.LEVELFAIL:

			break;
		case GameState.GAMEPLAY:
			//GA Events
			SingeltonBase<GAManager>.Instance.LogDesignEvent("PlayArea:Start");

			SingeltonBase<AdsManager>.Instance.DisplayAd();
			break;
		case GameState.CRASHED:

			break;


		}
	}

	public void ChangeState(SoundState soundState)
	{
		// PlaySound takes no argument, so the cue is stored first, where SoundManager can read it
		// through GetSoundState.
		SetSoundState(soundState);
		SingeltonBase<SoundManager>.Instance.PlaySound();
	}
	public void ChangeState(SoundState soundState, GameState gameState)
	{
		// The sound is applied before the game state, so the cue is requested before the
		// menu-switch coroutine starts.
		ChangeState (soundState);
		ChangeState (gameState);
	}
	public void PurchasePackage(string package)
	{
		// The event name ends with the value from GetPackagePrice, for example "Store:IAP:Try:299"
		// for the 27500cash package, or 0 for an id it does not know.
		SingeltonBase<StoreManager>.Instance.PurchasePackage ( package );
		//GA Event for Store IAP started price tier.
		SingeltonBase<GAManager>.Instance.LogDesignEvent("Store:IAP:Try:" + GetPackagePrice(package));
	}
	
	public void Restore ()
	{
		SingeltonBase<StoreManager>.Instance.RestoreCompletedTransactions();
	}
	
	public void ShowLeaderBoard ()
	{
		
	}
	
	public void GoogleSignIn()
	{
	
	}
	
	public void ShowAchievements ()
	{
		
	}
	
	public void SubmitScore(long vehiclesParked, long coinsCollected)
	{
	}
	public void SubmitAchievement()
	{

	}
	public void AddCoins(int coins)
	{
		// Each change is saved at once; the amount is applied as given, so a negative value moves
		// the balance the other way.
		UserPrefs.totalCoins += coins;
		UserPrefs.Save ();


	}

	public void SubtractCoins(int coins)
	{
		UserPrefs.totalCoins -= coins;

		UserPrefs.Save ();

	}

	public void PurchaseProductResult(string package, bool result, string purchaseData, string signature)
	{
		// Analytics are logged for both outcomes before anything is granted; a failed purchase
		// stops after logging.
		LogGAEvent(package, result,purchaseData,signature);
		LogResourceEvent(package);
		
		if(result) {

			// Any successful purchase sets the ignore-ads flag, whichever package it was.
			UserPrefs.isIgnoreAds = true;

			SingeltonBase<SoundManager>.Instance.PlaySound();
			// Package ids are matched exactly. For example, the 27500cash id sets
			// currentPackageCoins to 27500, adds 27500 through AddCoins (which saves) and logs a
			// cash resource event of 27500.
			if(package == "com.brilaro.mermaidrace.4500cash"){
				
				Variables.currentPackageCoins = 4500;
				AddCoins(4500);
				UserPrefs.isCoinsPurchsed = true;
				SingeltonBase<GAManager>.Instance.LogResourceEvent(false,"Cash",4500f , "Cash","Cash");
			}
			else if(package == "com.brilaro.mermaidrace.10000cash"){
				
				Variables.currentPackageCoins = 10000;
				AddCoins(10000);
				UserPrefs.isCoinsPurchsed = true;
				SingeltonBase<GAManager>.Instance.LogResourceEvent(false,"Cash",10000f , "Cash","Cash");
			}
			else if(package == "com.brilaro.mermaidrace.27500cash"){
				
				Variables.currentPackageCoins = 27500;
				AddCoins(27500);
				UserPrefs.isCoinsPurchsed = true;
				SingeltonBase<GAManager>.Instance.LogResourceEvent(false,"Cash",27500f , "Cash","Cash");
			}
			else if(package == "com.brilaro.mermaidrace.48500cash"){
				
				Variables.currentPackageCoins = 48500;
				AddCoins(48500);
				UserPrefs.isCoinsPurchsed = true;
				SingeltonBase<GAManager>.Instance.LogResourceEvent(false,"Cash",48500f , "Cash","Cash");
			}
			else if(package == "com.brilaro.mermaidrace.85000cash"){
				
				Variables.currentPackageCoins = 85000;
				AddCoins(85000);
				UserPrefs.isCoinsPurchsed = true;
				SingeltonBase<GAManager>.Instance.LogResourceEvent(false,"Cash",85000f , "Cash","Cash");
			}
			else if(package == "com.brilaro.mermaidrace.85000cash"){
				
				Variables.currentPackageCoins = 130000;
				AddCoins(130000);
				UserPrefs.isCoinsPurchsed = true;
				SingeltonBase<GAManager>.Instance.LogResourceEvent(false,"Cash",130000f , "Cash","Cash");
			}
			else if(package == "com.brilaro.mermaid.vgpseatreasure"){
				
				Variables.currentPackageCoins = 7500;
				// Records a gem amount alongside the coins, though only coins are added here.
				Variables.currentPackageGems = 7500;
				AddCoins(7500);
				UserPrefs.isCoinsPurchsed = true;
				SingeltonBase<GAManager>.Instance.LogResourceEvent(false,"Cash",7500f , "Cash","Cash");
			}
		
			// These two ids unlock every entry in playerUnlockArray and set both purchase flags,
			// then save, since no AddCoins call has saved them.
			if(package == "com.brilaro.horse.racing.derby2016.package1" || package == "com.brilaro.horse.racing.derby2016.package2"){
				for(int i = 0; i < UserPrefs.playerUnlockArray.Length; i++){
					UserPrefs.playerUnlockArray[i] = true;
				}

				if(UserPrefs.hasPurchased == false){
					UserPrefs.hasPurchased = true;
				}
				if(UserPrefs.hasRestored == false){
					UserPrefs.hasRestored = true;
				}
				
				UserPrefs.Save();
			}
			// MenuManager is notified only on success, so the result it receives here is always
			// true.
			SingeltonBase<MenuManager>.Instance.PurchaseProductResult(package,result);
		}
	}
	void LogGAEvent(string package, bool result, string purchaseData, string signature)
	{
		if(result){
			// A success sends the price with the store's purchase data and signature; a failure
			// becomes a design event such as "Store:IAP:Fail:99".
			SingeltonBase<GAManager>.Instance.LogBusinessEvent(GetPackagePrice(package),"Cash","Cash", purchaseData , signature);
		}else {
			SingeltonBase<GAManager>.Instance.LogDesignEvent("Store:IAP:Fail:" + GetPackagePrice(package));
		}
	}
	void LogResourceEvent (string packageID)
	{
		int item = 0;
		int amount = 0;
		if(packageID ==  "com.brilaro.mermaidrace.4500cash"){
			item = 2000;
			amount = 4500;
		}
		else if(packageID ==  "com.brilaro.mermaidrace.10000cash"){
			item = 2500;
			amount = 10000;
		}
		else if(packageID ==  "com.brilaro.mermaidrace.27500cash"){
			item = 6000;
			amount = 27500;
		}
		else if(packageID ==  "com.brilaro.mermaidrace.48500cash"){
			item = 0000;
			amount = 48500;

		}
		else if(packageID ==  "com.brilaro.mermaidrace.85000cash"){
			item = 7500;
			amount = 85000;
		}
		else if(packageID == "com.brilaro.mermaid.vgpseatreasure"){
			item = 7500;
			amount = 7500;

		}
	}
	int GetPackagePrice(string package)
	{
		// Unknown package ids fall through every branch and return 0.
		int packagePrice = 0;
		if(package ==  "com.brilaro.mermaidrace.4500cash"){
			packagePrice = 99;
		}
		else if(package == "com.brilaro.mermaidrace.10000cash"){
			packagePrice = 99;
		}
		else if(package == "com.brilaro.mermaidrace.27500cash"){
			packagePrice = 299;
		}
		else if(package == "com.brilaro.mermaidrace.48500cash"){
			packagePrice = 499;
		}
		else if(package == "com.brilaro.mermaidrace.85000cash"){
			packagePrice = 999;
		}
		else if(package == "com.brilaro.mermaid.vgpseatreasure"){
			packagePrice = 799;
		}
		return packagePrice;
	}
	
	
	public void AddTime(float time)
	{
		// FindWithTag returns null when no active object has the tag, and the call then throws;
		// otherwise SendMessage invokes AddTime on the found object's components.
		GameObject.FindWithTag("Thumb").SendMessage("AddTime",time);
	}

	public void ShowTime(int price)
	{
		// Uses the same lookup-and-message pattern, calling ScaledTimerText with the given value.
		GameObject.FindWithTag("TimerText").SendMessage("ScaledTimerText",price);
	}
}
