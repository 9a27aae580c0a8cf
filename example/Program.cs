// Plays the engine's part: loads the scene, runs its frames at 60 a second and hands each typed
// command to the components, as a click, a key or a call of the game would.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
	const string Commands = "Commands: state NAME | sound NAME | hair | saddle | body | rider | buy | yes | no | esc | next | prev"
		+ " | pause | resume | addcoins N | subcoins N | purchase PACKAGE | restore | addtime N | showtime N | wait N | quit";

	static void Main()
	{
		// Builds the managers, camera and menu prefabs, then runs one frame so the Start of each
		// enabled component in the scene has run before the first command.
		Scene.Load();
		EngineHost.Step();
		Console.WriteLine(Commands);
		string line;
		// Reading stops at the end of input or at a line that reads quit, with spaces around it
		// allowed.
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit") {
			// Only the command and its argument count; further words are ignored. A blank line
			// gives a null command, which Run rejects, so the command list prints again.
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			try {
				Console.WriteLine(Run(words.FirstOrDefault(), words.Length > 1 ? words[1] : "") ? Describe() : Commands);
			}
			catch (Exception e) {
				// A bad number, an unknown enum name or a missing menu or popup is reported by
				// exception type and message, and the loop reads on.
				Console.WriteLine(e.GetType().Name + ": " + e.Message);
			}
		}
	}

	static bool Run(string command, string arg)
	{
		GameManager game = GameManager.Instance;
		switch (command) {
		// Names are matched ignoring case; a name not in the enum throws ArgumentException.
		case "state": game.ChangeState(Enum.Parse<GameManager.GameState>(arg, true)); break;
		case "sound": game.ChangeState(Enum.Parse<GameManager.SoundState>(arg, true)); break;
		// Scene.Menu throws unless the menu now up carries the component, so shop commands act
		// only while the shop menu is up.
		case "hair": Scene.Menu<PlayerCustomization>().HairButton(); break;
		case "saddle": Scene.Menu<PlayerCustomization>().SaddleButton(); break;
		case "body": Scene.Menu<PlayerCustomization>().BodyButton(); break;
		case "rider": Scene.Menu<PlayerCustomization>().RiderButton(); break;
		case "buy": Scene.Menu<PlayerCustomization>().BuyButton(); break;
		case "yes": Popup().Button_Yes(); break;
		case "no": Popup().Button_No(); break;
		// The key is held for the frame run at the end of Run, and Step clears it after that
		// frame.
		case "esc": EngineHost.PressKey(KeyCode.Escape); break;
		case "next": Scene.Menu<PlayerChoiceHandler>().IncrementIndex(); break;
		case "prev": Scene.Menu<PlayerChoiceHandler>().DecrementIndex(); break;
		case "pause":
			Scene.Menu<PauseResume>().pauseGame(0.5f);
			Scene.Menu<PauseResume>().Freeze();
			break;
		case "resume":
			Scene.Menu<PauseResume>().UnFreeze();
			Scene.Menu<PauseResume>().resumeGame();
			break;
		case "addcoins": game.AddCoins(int.Parse(arg)); break;
		case "subcoins": game.SubtractCoins(int.Parse(arg)); break;
		case "purchase": game.PurchasePackage(arg); break;
		case "restore": game.Restore(); break;
		case "addtime": game.AddTime(float.Parse(arg)); break;
		case "showtime": game.ShowTime(int.Parse(arg)); break;
		// Runs N×60−1 frames here plus the one at the end of Run: wait 2 gives 119 + 1 = 120
		// frames, and wait 0 gives only the final one.
		case "wait":
			for (int frame = 1; frame < float.Parse(arg) * 60; frame++)
				EngineHost.Step();
			break;
		default: return false;
		}
		// Every known command ends with one frame, so Update and any due coroutine react before
		// Describe reads the scene.
		EngineHost.Step();
		return true;
	}

	static BuyConfirmationPopupListener Popup()
	{
		// Prefabs lie outside the scene, so this finds only a popup copy put on screen.
		return UnityEngine.Object.FindObjectOfType<BuyConfirmationPopupListener>() ?? throw new InvalidOperationException("no popup on screen");
	}

	// The state, the menu up and the coins, then what that menu shows.
	static string Describe()
	{
		GameObject menu = SubMenuManager.Instance.currentMenu;
		// A copy keeps its prefab's name, so this reads a name such as GAMEPLAY. A null or
		// destroyed menu reads none through Object's bool conversion.
		string line = "state " + GameManager.Instance.GetCurrentGameState() + ", menu " + (menu ? menu.name : "none") + ", coins " + UserPrefs.totalCoins;
		PlayerCustomization shop = menu ? menu.GetComponent<PlayerCustomization>() : null;
		PlayerChoiceHandler choice = menu ? menu.GetComponent<PlayerChoiceHandler>() : null;
		PauseResume hud = menu ? menu.GetComponent<PauseResume>() : null;
		// Each section needs its component on the menu that is up; in the scene built by
		// Scene.Load, each menu carries at most one of the three.
		if (shop)
			line += " | showing rider " + Shown(shop.riderSelectionSprite) + ", saddle " + Shown(shop.saddleSelectionSprite)
				+ ", mane " + Shown(shop.hairSelectionSprite) + ", body " + Shown(shop.bodySelectionSprite)
				+ "; chosen " + Variables.riderNumber + "/" + Variables.saddleNumber + "/" + Variables.hairNumber + "/" + Variables.bodyNumber
				+ "; price" + shop.unlockButtonPriceText.text + ", buy " + On(shop.buyButton) + ", play " + On(shop.playButton)
				+ (UnityEngine.Object.FindObjectOfType<BuyConfirmationPopupListener>() ? ", popup open" : "");
		if (choice)
			line += " | player " + UserPrefs.playerID + " (" + choice.PlayerNameImage.sprite.name + "), next " + On(choice.nextArrow)
				+ ", prev " + On(choice.preArrow) + ", buy panel " + On(choice.buyController.buyPanel) + " at " + choice.buyController.playerUnlockText.text
				+ ", play clickable " + choice.buyController.playBtn.GetComponent<Button>().interactable + ", camera at " + Camera.main.transform.position;
		// The Thumb object is a child of the gameplay menu, so FindWithTag finds it only while a
		// copy of that menu is up.
		if (hud)
			line += " | time scale " + Time.timeScale + ", paused " + Variables.isPaused + ", pause button clickable "
				+ hud.btn_Pause.interactable + " alpha " + hud.btn_Pause.GetComponent<Image>().alpha + ", timer label " + On(hud.lbl_TimerSystem)
				+ ", joystick " + On(hud.joyStick.gameObject) + ", timer '" + hud.lbl_TimerSystem.GetComponent<Text>().text
				+ "', thumb '" + GameObject.FindWithTag("Thumb").GetComponent<Text>().text + "'";
		return line;
	}

	static int Shown(GameObject[] selectionSprites)
	{
		// Gives the index of the first active selection sprite, or −1 when none is active.
		return Array.FindIndex(selectionSprites, s => s.activeSelf);
	}

	static string On(GameObject go)
	{
		// activeSelf ignores the parents, so a child of a hidden panel still reads shown.
		return go.activeSelf ? "shown" : "hidden";
	}
}
