using UnityEngine;

/// <summary>
/// Settings and progress, kept through PlayerPrefs. The item unlock arrays hold 1 for an unlocked
/// item and 0 for a locked one; item 0 of each, like player 0, is unlocked from the start.
/// </summary>
public static class UserPrefs
{
	public static bool isSound = true;
	public static bool isMusic = true;
	public static bool isRatesUS;
	public static bool isIgnoreAds;
	public static bool isCoinsPurchsed;
	public static bool hasPurchased;
	public static bool hasRestored;
	public static int totalCoins;
	public static int playerID;
	public static bool[] playerUnlockArray = { true, false, false, false };
	public static int[] riderUnlock = { 1, 0, 0, 0, 0, 0 };
	public static int[] saddleUnlock = { 1, 0, 0 };
	public static int[] hairUnlock = { 1, 0, 0, 0 };
	public static int[] bodyUnlock = { 1, 0, 0 };

	public static void Save()
	{
		SetBool("isSound", isSound);
		SetBool("isMusic", isMusic);
		SetBool("isRatesUS", isRatesUS);
		SetBool("isIgnoreAds", isIgnoreAds);
		SetBool("isCoinsPurchsed", isCoinsPurchsed);
		SetBool("hasPurchased", hasPurchased);
		SetBool("hasRestored", hasRestored);
		PlayerPrefs.SetInt("totalCoins", totalCoins);
		PlayerPrefs.SetInt("playerID", playerID);
		for (int i = 0; i < playerUnlockArray.Length; i++)
			SetBool("Player" + i, playerUnlockArray[i]);
		PlayerPrefs.Save();
	}

	// What nothing is saved for keeps its value.
	public static void Load()
	{
		isSound = GetBool("isSound", isSound);
		isMusic = GetBool("isMusic", isMusic);
		isRatesUS = GetBool("isRatesUS", isRatesUS);
		isIgnoreAds = GetBool("isIgnoreAds", isIgnoreAds);
		isCoinsPurchsed = GetBool("isCoinsPurchsed", isCoinsPurchsed);
		hasPurchased = GetBool("hasPurchased", hasPurchased);
		hasRestored = GetBool("hasRestored", hasRestored);
		totalCoins = PlayerPrefs.GetInt("totalCoins", totalCoins);
		playerID = PlayerPrefs.GetInt("playerID", playerID);
		GetItemPrefs();
	}

	// Stores the player unlock defaults where nothing is saved yet.
	public static void ItemPrefs()
	{
		for (int i = 0; i < playerUnlockArray.Length; i++)
			if (!PlayerPrefs.HasKey("Player" + i))
				SetBool("Player" + i, playerUnlockArray[i]);
	}

	public static void GetItemPrefs()
	{
		for (int i = 0; i < playerUnlockArray.Length; i++)
			playerUnlockArray[i] = GetBool("Player" + i, playerUnlockArray[i]);
	}

	// The item unlocks and the chosen items; PlayerCustomization takes a missing "Riders1" for a
	// first run.
	public static void AttributesSetupSave()
	{
		SaveArray("Riders", riderUnlock);
		SaveArray("Saddles", saddleUnlock);
		SaveArray("Hairs", hairUnlock);
		SaveArray("Bodies", bodyUnlock);
		PlayerPrefs.SetInt("riderNumber", Variables.riderNumber);
		PlayerPrefs.SetInt("saddleNumber", Variables.saddleNumber);
		PlayerPrefs.SetInt("hairNumber", Variables.hairNumber);
		PlayerPrefs.SetInt("bodyNumber", Variables.bodyNumber);
		PlayerPrefs.Save();
	}

	// A chosen item is always the last unlocked choice of its category.
	public static void AttributesSetupLoad()
	{
		LoadArray("Riders", riderUnlock);
		LoadArray("Saddles", saddleUnlock);
		LoadArray("Hairs", hairUnlock);
		LoadArray("Bodies", bodyUnlock);
		Variables.riderNumber = Variables.lastRiderUnlocked = PlayerPrefs.GetInt("riderNumber");
		Variables.saddleNumber = Variables.lastSaddleUnlocked = PlayerPrefs.GetInt("saddleNumber");
		Variables.hairNumber = Variables.lastHairUnlocked = PlayerPrefs.GetInt("hairNumber");
		Variables.bodyNumber = Variables.lastBodyUnlocked = PlayerPrefs.GetInt("bodyNumber");
	}

	static void SaveArray(string key, int[] array)
	{
		for (int i = 0; i < array.Length; i++)
			PlayerPrefs.SetInt(key + i, array[i]);
	}

	static void LoadArray(string key, int[] array)
	{
		for (int i = 0; i < array.Length; i++)
			array[i] = PlayerPrefs.GetInt(key + i, array[i]);
	}

	static void SetBool(string key, bool value)
	{
		PlayerPrefs.SetInt(key, value ? 1 : 0);
	}

	static bool GetBool(string key, bool value)
	{
		return PlayerPrefs.GetInt(key, value ? 1 : 0) == 1;
	}
}
