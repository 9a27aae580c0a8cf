public static class Variables
{
	public enum LevelType {
		Normal,
		BombDiffuse,
	};

	public static bool isLevelSuccessfull;
	public static bool isLevelFail;
	public static bool isPaused;
	public static int currentPackageCoins;
	public static int currentPackageGems;
	public static LevelType currentLevelType;

	// The chosen items of the shop, and the last unlocked choice of each category.
	public static int riderNumber;
	public static int saddleNumber;
	public static int hairNumber;
	public static int bodyNumber;
	public static int lastRiderUnlocked;
	public static int lastSaddleUnlocked;
	public static int lastHairUnlocked;
	public static int lastBodyUnlocked;
}
