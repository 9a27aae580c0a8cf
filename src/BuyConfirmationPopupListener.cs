using UnityEngine;

public class BuyConfirmationPopupListener : MonoBehaviour {

	private PlayerCustomization customize;

	// Use this for initialization
	void Start () {
		
		// Needs an object tagged PlayerSelectionMenu with a PlayerCustomization in the scene when
		// the popup opens.
		customize = GameObject.FindWithTag("PlayerSelectionMenu").GetComponent<PlayerCustomization>();
		if(UserPrefs.isSound){
			// Music stays muted while the popup is open; both buttons and Escape unmute sound and music per
			// the saved settings.
			SoundManager.Instance.muteMusicExceptEffectSource();
		}
	}

	void Update () {
		//Close popup on Escape, unmuting as the buttons do
		if (Input.GetKeyDown(KeyCode.Escape)) {
			if(UserPrefs.isSound){
				SoundManager.Instance.UnMuteSound();
			}
			if(UserPrefs.isMusic){
				SoundManager.Instance.UnMuteMusic();
			}
			Destroy(gameObject);
		}
	}

	public void Button_Yes()
	{
		GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
		if(UserPrefs.isSound){
			SoundManager.Instance.UnMuteSound();
		} 
		if(UserPrefs.isMusic){
			SoundManager.Instance.UnMuteMusic();
		}
		customize.BuyPopUpConfirmButton();
		Destroy(gameObject);
	}
	
	public void Button_No()
	{
		GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
		if(UserPrefs.isSound){
			SoundManager.Instance.UnMuteSound();
		} 
		if(UserPrefs.isMusic){
			SoundManager.Instance.UnMuteMusic();
		}
		Destroy(gameObject);
	}

}
