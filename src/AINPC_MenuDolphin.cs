using UnityEngine;

// A preview player of the player choice menu.
public class AINPC_MenuDolphin : MonoBehaviour
{
	[HideInInspector]
	public int DolphinIndex;
	// The camera pose that shows this player.
	public Transform showCasePosition;

	public void Selected()
	{
		transform.LookAt(showCasePosition.position);
	}
}
