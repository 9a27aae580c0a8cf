/*
 * Runs a character customization menu with four categories (hair, saddle, body and rider), each
 * stepped through by its own button. Hair, saddle and body put the chosen material on a skinned
 * mesh renderer, and every category highlights one selection sprite. Awake creates or reloads the
 * saved unlock tables, and Start shows the selections stored in Variables. Each category button
 * moves its counter forward and wraps it, keeps the choice only if it is unlocked, and then shows
 * either Play or Buy with a price. Constants.PlayerIndex and the shared price field carry the last
 * browsed item through BuyButton, the confirmation popup and BuyPopUpConfirmButton, which
 * completes the purchase.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerCustomization : MonoBehaviour {


	[SerializeField] private SkinnedMeshRenderer saddleRenderer;
	[SerializeField] private SkinnedMeshRenderer hairRenderer;
	[SerializeField] private SkinnedMeshRenderer bodyRenderer;
	public Material[] hairs;
	public Material[] body;
	public Material[] saddle;
	/// <summary>
	/// Current browsed index per category. It may point at a locked item, unlike the Variables
	/// fields, which only ever get unlocked indices.
	/// </summary>
	private int hairCounter;
	private int saddleCounter;
	private int bodyCounter;
	private int riderCounter;
	public GameObject[] hairSelectionSprite;
	public GameObject[] bodySelectionSprite;
	public GameObject[] saddleSelectionSprite;
	public GameObject[] riderSelectionSprite;
	public Button[] customizationButtons;
	public Text unlockButtonPriceText;
	public Text cashText;
	/// <summary>
	/// Set by PriceDecsion when a locked item is shown, then read by BuyButton and BuyProduct.
	/// Browsing must therefore come before buying.
	/// </summary>
	private int price;

	public GameObject unlockAllButton;
	public GameObject playButton;
	public GameObject buyButton;
	private SkinnedMeshRenderer[] allRenderers;
	private MeshRenderer[] hats;
	private bool resetAllButtonPositions;

	/// <summary>
	/// Press counters that detect a switch between categories. Only the category pressed most
	/// recently stays above zero.
	/// </summary>
	private int resetCountHair = 0;
	private int resetCountSaddle = 0;
	private int resetCountBody = 0;
	private int resetCountRider = 0;
	private Animator currentCharacterAnimator;

	void Awake(){

		// Seeded from the last unlocked indices, so on the first press any other category whose
		// last unlocked index is above zero triggers a reset.
		resetCountBody = Variables.lastBodyUnlocked;
		resetCountHair = Variables.lastHairUnlocked;
		resetCountRider = Variables.lastRiderUnlocked;
		resetCountSaddle = Variables.lastSaddleUnlocked;

		resetAllButtonPositions = false;

		// With no "Riders1" key, default unlock data is saved. Otherwise it is loaded and saved
		// again.
		if(!PlayerPrefs.HasKey("Riders1")){
			UserPrefs.AttributesSetupSave();
		}
		else{
			UserPrefs.AttributesSetupLoad();
			UserPrefs.AttributesSetupSave();
		}
		buyButton.SetActive(false);

	}

	// Use this for initialization
	void Start () {

		hairCounter = Variables.hairNumber;
		saddleCounter = Variables.saddleNumber;
		bodyCounter = Variables.bodyNumber;
		riderCounter = Variables.riderNumber;

		AttributeSelection(hairs,hairCounter,hairRenderer);
		Selection (hairSelectionSprite,hairCounter);
		AttributeSelection(body,bodyCounter,bodyRenderer);
		Selection (bodySelectionSprite,bodyCounter);
		AttributeSelection(saddle,saddleCounter,saddleRenderer);
		Selection (saddleSelectionSprite,saddleCounter);
		Selection (riderSelectionSprite,riderCounter);
	}

	public void HairButton(){
		
		SwitchRiderAnimation(true);
		// Pressing the same category again only increments its own count. Switching in from
		// another category zeroes the others and restores every category to its last unlocked item
		// before stepping. For example, after browsing to a locked saddle, pressing hair puts back
		// the owned saddle and then moves hair on from lastHairUnlocked.
		resetCountHair++;
		if(resetCountBody>0 || resetCountSaddle>0 || resetCountRider>0){
			resetCountBody = resetCountSaddle = resetCountRider = 0;
			resetAllButtonPositions = true;
		}
		if(resetAllButtonPositions)
		{
			ResetButtonsPositions();
			resetAllButtonPositions = false;
		}
		// 2 marks hair, so BuyPopUpConfirmButton buys from hairUnlock.
		Constants.PlayerIndex = 2;
		this.hairCounter++;

		// Wraps around: with 3 materials, counter 2 goes to 3 and then to 0.
		if(hairCounter  >= hairs.Length){
			hairCounter = 0;
		}
		// Locked items are only previewed. Variables keep the last owned choice.
		if(UserPrefs.hairUnlock[hairCounter] == 1){
			Variables.lastHairUnlocked = hairCounter;
			Variables.hairNumber = hairCounter;
		}
		BuyingSystem(UserPrefs.hairUnlock,hairCounter,0);
		AttributeSelection (hairs,hairCounter,hairRenderer);
		Selection (hairSelectionSprite,hairCounter);
	}
	public void SaddleButton(){
		SwitchRiderAnimation(true);
		resetCountSaddle++;
		if(resetCountBody>0 || resetCountHair>0 || resetCountRider>0){
			resetCountBody = resetCountHair = resetCountRider = 0;
			resetAllButtonPositions = true;
		}
		if(resetAllButtonPositions)
		{
			ResetButtonsPositions();
			resetAllButtonPositions = false;
		}
		Constants.PlayerIndex = 1;
		this.saddleCounter++;

		if(saddleCounter >= saddle.Length){
			saddleCounter = 0;
		}
		if(UserPrefs.saddleUnlock[saddleCounter] == 1){
			Variables.lastSaddleUnlocked = saddleCounter;
			Variables.saddleNumber = saddleCounter;
		}
		BuyingSystem(UserPrefs.saddleUnlock,saddleCounter,1);
		AttributeSelection (saddle,saddleCounter,saddleRenderer);
		Selection (saddleSelectionSprite,saddleCounter);
	}
	public void BodyButton(){
		SwitchRiderAnimation(true);
		resetCountBody++;
		if(resetCountHair>0 || resetCountSaddle>0 || resetCountRider>0){
			resetCountHair = resetCountSaddle = resetCountRider = 0;
			resetAllButtonPositions = true;
		}
		if(resetAllButtonPositions)
		{
			ResetButtonsPositions();
			resetAllButtonPositions = false;
		}
		Constants.PlayerIndex = 3;
		this.bodyCounter++;

		if(bodyCounter >= body.Length){
			bodyCounter = 0;
		}
		if(UserPrefs.bodyUnlock[bodyCounter] == 1){
			Variables.lastBodyUnlocked = bodyCounter;
			Variables.bodyNumber = bodyCounter;
		}
		BuyingSystem(UserPrefs.bodyUnlock,bodyCounter,2);
		AttributeSelection (body,bodyCounter,bodyRenderer);
		Selection (bodySelectionSprite,bodyCounter);
	}

	public void RiderButton(){
		resetCountRider++;
		if(resetCountHair>0 || resetCountSaddle>0 || resetCountBody>0){
			resetCountHair = resetCountSaddle = resetCountBody = 0;
			resetAllButtonPositions = true;
		}
		if(resetAllButtonPositions)
		{
			ResetButtonsPositions();
			resetAllButtonPositions = false;
		}
		Constants.PlayerIndex = 0;
		this.riderCounter++;

		// Wraps on the unlock table length because riders have no material array.
		if(riderCounter >= UserPrefs.riderUnlock.Length){
			riderCounter = 0;
		}
		if(UserPrefs.riderUnlock[riderCounter] == 1){
			Variables.lastRiderUnlocked = riderCounter;
			Variables.riderNumber = riderCounter;
		}
		BuyingSystem(UserPrefs.riderUnlock,riderCounter,3);
		Selection (riderSelectionSprite,riderCounter);
		SwitchRiderAnimation(true);
	}

	//Resets all the button to last unlocked from startup
	private void ResetButtonsPositions()
	{
		bodyCounter = Variables.lastBodyUnlocked;
		AttributeSelection(body,bodyCounter,bodyRenderer);
		Selection (bodySelectionSprite,bodyCounter);

		riderCounter = Variables.lastRiderUnlocked;
		Selection (riderSelectionSprite,riderCounter);

		saddleCounter = Variables.lastSaddleUnlocked;
		AttributeSelection(saddle,saddleCounter,saddleRenderer);
		Selection (saddleSelectionSprite,saddleCounter);

		hairCounter = Variables.lastHairUnlocked;
		AttributeSelection(hairs,hairCounter,hairRenderer);
		Selection(hairSelectionSprite , hairCounter);
	}

	void EnableMeshRenders(int riderNumber){
	
	}

	void SwitchRiderAnimation(bool value){

	}

	//Active the selected button sprite and deactivate the rest
	void Selection(GameObject[] array,int index){
		// Every call plays the click sound, including the calls from Start and
		// ResetButtonsPositions.
		GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
		for(int a=0;a<array.Length;a++){
			if(a == index){
				array[a].SetActive(true);
			}
			else{
				array[a].SetActive(false);
			}
		}
	}
	/// <summary>
	/// An index outside the array leaves the renderer's material unchanged.
	/// </summary>
	void AttributeSelection(Material[] array,int index,SkinnedMeshRenderer renderer){
		for(int a=0;a<array.Length;a++){
			if(a == index){
				renderer.material = array[a];
			}
		}
	}

	/// <summary>
	/// priceCategory is 0 for hair, 1 for saddle, 2 for body and 3 for rider, matching
	/// PriceDecsion.
	/// </summary>
	void BuyingSystem(int[] array,int index , int priceCategory){

		if(array[index]==1){
			playButton.SetActive(true);
			buyButton.SetActive(false);
		}
		else{

			PriceDecsion(priceCategory,index);
			// For example, rider index 1 gives " 1500$".
			unlockButtonPriceText.text = " "+price+"$";
			playButton.SetActive(false);
			buyButton.SetActive(true);
		}
	}

	//Disables all other button except current button
	void ButtonDisableSystem(int index){
		// Makes only the button at index interactable. An index outside the array disables them
		// all.
		for(int a=0;a<customizationButtons.Length;a++)
		{
			if(index == a){
				customizationButtons[a].interactable = true;
			}
			else{
				customizationButtons[a].interactable = false;
			}
		}
	}
	void EnableAllButton(){
		for(int a=0;a<customizationButtons.Length;a++)
		{
			customizationButtons[a].interactable = true;
		}
	}
	//Buy Items Button
	public void BuyButton(){
		GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);

		// Compares coins against the price of the item shown last. The popup calls
		// BuyPopUpConfirmButton when the player confirms.
		if(UserPrefs.totalCoins >= this.price){
			Object.Instantiate (Resources.Load ("uGUIMenus/BuyConfirmationPopup"));
		}
		else{
			GameManager.Instance.ChangeState(GameManager.GameState.OUTOFCOINS);
		}

	}
	
	public void BuyPopUpConfirmButton(){
		
		// PlayerIndex is set by the category button pressed last, so this buys the item currently
		// shown in that category.
		if(Constants.PlayerIndex == 0){
			BuyProduct(UserPrefs.riderUnlock, riderCounter,"Rider");
		}
		else if( Constants.PlayerIndex == 1){
			BuyProduct(UserPrefs.saddleUnlock,saddleCounter,"Saddle");
		}
		else if( Constants.PlayerIndex == 2){
			BuyProduct(UserPrefs.hairUnlock,hairCounter,"Mane");
		}
		else if( Constants.PlayerIndex == 3){
			BuyProduct(UserPrefs.bodyUnlock,bodyCounter,"competitorBody");
		}
				
	}
	void BuyProduct(int[] array , int index , string item){


		// Marked unlocked before BuyingSystem runs below, so that call sees 1 and swaps Buy for
		// Play. The category argument 0 is then ignored.
		array[index] = 1;
		GameObject.FindWithTag ("Referrer").GetComponent<ReferenceScript> ().InstantiateEffect ();
		// The price deducted is the one set when the item was browsed.
		UserPrefs.totalCoins -= price;
		UserPrefs.Save();
		cashText.text = string.Empty+UserPrefs.totalCoins;
		// Makes the purchase the new restore point for ResetButtonsPositions and the stored
		// selection.
		LastUnlockedItem(index,item);
		UserPrefs.AttributesSetupSave();
		BuyingSystem (array,index,0);		
		SingeltonBase<GAManager>.Instance.LogResourceEvent(true, "Cash", price, "Cash", "Cash");


	}
	void LastUnlockedItem(int index,string item){

		// The keys match the strings passed by BuyPopUpConfirmButton. Any other string changes
		// nothing.
		if(item.Equals("Rider")){
			Variables.lastRiderUnlocked = index;
			Variables.riderNumber = index;
		}
		else if(item.Equals("Saddle")){
			Variables.lastSaddleUnlocked = index;
			Variables.saddleNumber = index;
		}
		else if(item.Equals("Mane")){
			Variables.lastHairUnlocked = index;
			Variables.hairNumber = index;
		}
		else if(item.Equals("competitorBody")){
			Variables.lastBodyUnlocked = index;
			Variables.bodyNumber = index;
		}
	}

	void PriceDecsion(int priceCategory,int index){

		// Maps category and index to a price. Index 0 and any pair not listed leave price at its
		// previous value. Example: category 3 and index 4 gives 3500.
		if(priceCategory == 3 && index == 1) {
			price = 1500;
		}
		else if(priceCategory == 3 && index == 2) {
			price = 2500;
		}
		else if(priceCategory == 3 && index == 3) {
			price = 2500;
		}
		else if(priceCategory == 3 && index == 4) {
			price = 3500;
		}
		else if(priceCategory == 3 && index == 5) {
			price = 4500;
		}
		else if(priceCategory == 2 && index == 1) {
			price = 2500;
		}
		else if(priceCategory == 2 && index == 2) {
			price = 4000;
		}
		else if(priceCategory == 1 && index == 1) {
			price =  1000;
		}
		else if(priceCategory == 1 && index == 2) {
			price = 1500;
		}
		else if(priceCategory == 0 && index == 1) {
			price =  1000;
		}
		else if(priceCategory == 0 && index == 2) {
			price =  1500;
		}
		
	}
}
