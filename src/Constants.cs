public static class Constants
{
	public static int AdsCounter;
	// The browsed shop category, or the preview player of the player choice menu.
	public static int PlayerIndex;
	// Coin price of each player by player ID; player 0 is free.
	public static int[] PLAYER_PRICES = { 0, 2000, 3500, 5000 };
}
