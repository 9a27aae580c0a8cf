using UnityEngine;

public class MenuManager : SingeltonBase<MenuManager>
{
	// After a paid purchase, the player choice menu, if it is up, shows the new coins and unlocks.
	public void PurchaseProductResult(string package, bool result)
	{
		GameObject menu = SingeltonBase<SubMenuManager>.Instance.currentMenu;
		PlayerBuyController buyController = menu ? menu.GetComponent<PlayerBuyController>() : null;
		if (result && buyController) {
			buyController.setTotalCoins();
			buyController.setButtonsStatus();
			buyController.setBuyPanel();
		}
	}
}
