/*
 * Shows whether the currently selected player is owned, and shows the coin total. A locked player
 * gets the buy panel with its coin price and a disabled play button; an unlocked one gets no panel
 * and an enabled play button.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerBuyController : MonoBehaviour
{
	public GameObject[] playerButtons;
	public GameObject buyPanel;
	public GameObject upgradePanel;
	public Text  playerPrice;
    public Text totalCoins;
    public Text playerUnlockText;
    public Image coinsSprite;
    public Image Coin;
    public GameObject playBtn;
    public GameObject unlockAllBtn;
    [HideInInspector]
    string coinsUnlockText;
    string inAppUnlockText= "$0.99";

    void Start()
	{
        coinsUnlockText = Constants.PLAYER_PRICES[UserPrefs.playerID].ToString();
		setBuyPanel();
        setTotalCoins();
    }

	public void setButtonsStatus()
	{
		// Each unlock flag drives the first child of the button at the same index: hidden when
		// unlocked, shown when locked. So playerButtons needs at least as many entries as the flag
		// array.
		for(int i=0; i<UserPrefs.playerUnlockArray.Length; i++)
		{
			if(UserPrefs.playerUnlockArray[i])
				playerButtons[i].transform.GetChild(0).gameObject.SetActive(false);
			else
				playerButtons[i].transform.GetChild(0).gameObject.SetActive(true);
		}
	}

	//Setting/Updating of Buy&Upgrade-Panel
	public void setBuyPanel()
	{

		if (UserPrefs.playerUnlockArray [UserPrefs.playerID] == true)
		{
			buyPanel.SetActive (false);

			playBtn.GetComponent<Button>().interactable = true;
		} else {
            // The price is read again here because UserPrefs.playerID may have changed since
            // Start.
            coinsUnlockText = Constants.PLAYER_PRICES[UserPrefs.playerID].ToString();
            buyPanel.SetActive(true);
            playerUnlockText.text = coinsUnlockText;
            coinsSprite.enabled = true;
            playBtn.GetComponent<Button>().interactable = false;
        }
	}

	public void setUpgradePanel()
	{
		if (UserPrefs.playerUnlockArray [UserPrefs.playerID] == true)
		{
		}
	}

    public void setTotalCoins()
    {
        totalCoins.text = UserPrefs.totalCoins.ToString();
    }
}
