using UnityEngine;

public class SubMenuManager : SingeltonBase<SubMenuManager>
{
	[HideInInspector]
	public GameObject currentMenu;

	// Takes down the menu put up last and puts up a copy of the state's menu prefab, if it has one.
	public void SwitchMenu(GameManager.GameState state)
	{
		if (currentMenu)
			Destroy(currentMenu);
		Object menu = Resources.Load("uGUIMenus/" + state);
		currentMenu = menu ? (GameObject)Instantiate(menu) : null;
	}
}
