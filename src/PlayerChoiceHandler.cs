/*
 * Runs the player selection menu. It spawns the menu players from a prefab, gathers per-player
 * camera start and end points from two named scene objects, and moves the main camera to the
 * selected player. UserPrefs.playerID and Constants.PlayerIndex count in opposite directions, and
 * both arrow handlers step them together, so their sum stays at the 3 set in Start. After each
 * change the name sprite, the buy panel and PlayerSkills.Evolve are refreshed, then SelectDolphin
 * restarts the camera move that Update drives every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerChoiceHandler : MonoBehaviour
{
	//Variables for Playerpreview and Animation
	public PlayerBuyController buyController;
	public Image PlayerNameImage;
	public Sprite[] PlayerNamesTexture;
	public GameObject nextArrow;
	public GameObject preArrow;
	Animator NPCAnim;
    Transform MainCamera;
	Transform[] PlayerViewPoints;
	Transform PlayerViewPointsParent;
	int NumberofPlayers;
	public string CameraStartPointParentName;
	public string CameraEndPointParentName;
	public GameObject MenuPlayerParent;
	public GameObject MenuPlayerParentPrefab;
	GameObject CameraStartPointParent;
	GameObject CameraEndPointParent;
	GameObject[] MenuPlayers;
	Vector3[] CameraStartPoints;
	Vector3[] CameraEndPoints;
	Transform showcasePosition;
	GameObject NPC;
	bool moveCamera;
	float lerpCounter;
	float lerp_factor=0.005f;
    void Awake()
    {
        UserPrefs.Save();
        UserPrefs.Load();
    }

    void OnDisable()
    {
        Destroy(MenuPlayerParent);
    }

    void Start()
    {
		MenuPlayerParent = Instantiate(MenuPlayerParentPrefab);
        NumberofPlayers = MenuPlayerParent.transform.childCount;
		GetPlayerViewPoints ();
        for(int i=0; i < MenuPlayers.Length; i++)
        {
              MenuPlayers[i].GetComponent<AINPC_MenuDolphin>().DolphinIndex = i;
        }

        MainCamera=Camera.main.transform;

		InvokeRepeating ("playRoarSound",2f,10f);

		//Set children to do corresponding actions of the ID
		if (UserPrefs.playerID == 0) {
				preArrow.SetActive(false);		
		}
		if (UserPrefs.playerID == 3) {
			nextArrow.SetActive (false);
		}

		// The index runs opposite to the ID: playerID 0 gives PlayerIndex 3, and playerID 3 gives
		// 0.
		Constants.PlayerIndex = 3 - UserPrefs.playerID;
		
	buyController.setBuyPanel ();
	buyController.setUpgradePanel ();
	//setting the images to corresponding prefs
	PlayerNameImage.sprite = PlayerNamesTexture [UserPrefs.playerID];

    GetComponent<PlayerSkills>().Evolve();

      SelectDolphin();
    }

    void Update()
    {
        MoveCamera();
    }

    void MoveCamera()
    {
		// The first phase is counted in frames: lerpCounter grows by 0.005 each frame, so the
		// sweep from start point to end point takes 200 frames at any frame rate. The camera keeps
		// looking at the selected player the whole time.
		if (moveCamera) 
		  {
             Camera.main.transform.position=Vector3.Lerp(CameraStartPoints[Constants.PlayerIndex],CameraEndPoints[Constants.PlayerIndex],lerpCounter);
             lerpCounter+=lerp_factor;
         	 Camera.main.transform.LookAt(MenuPlayers[Constants.PlayerIndex].transform.position);
          
             if(lerpCounter>=1)
		      {
		       moveCamera=false;
 	          }		
            
 	      }
        else
	      {
		    // After the sweep, each frame closes a Time.deltaTime times 4 share of the gap to the
		    // player's showcase position and rotation, so the camera eases in with no fixed end
		    // time.
		    Camera.main.transform.position = Vector3.Lerp(Camera.main.transform.position, MenuPlayers[Constants.PlayerIndex].GetComponent<AINPC_MenuDolphin>().showCasePosition.position, Time.deltaTime * 4);
            Camera.main.transform.rotation = Quaternion.Slerp(Camera.main.transform.rotation, MenuPlayers[Constants.PlayerIndex].GetComponent<AINPC_MenuDolphin>().showCasePosition.rotation, Time.deltaTime * 4);  
          }

    }

    //Methods to switch in Playerarray
	void SelectDolphin()
	{
		lerpCounter=0;
		moveCamera=true;	
		if (MainCamera) {
			// Snapping to the start point keeps the new sweep from beginning wherever the last one
			// stopped. MainCamera is cached in Start before the first SelectDolphin call.
			MainCamera.position = CameraStartPoints [Constants.PlayerIndex];
		}
		if (MenuPlayers [Constants.PlayerIndex].GetComponent<AINPC_MenuDolphin> ()) {
			MenuPlayers [Constants.PlayerIndex].GetComponent<AINPC_MenuDolphin> ().Selected ();
			MenuPlayers [Constants.PlayerIndex].GetComponent<Animator>().SetTrigger("swim");
		}
	}
	
	public void IncrementIndex()
	{
		SingeltonBase<GameManager>.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND);
		if (Constants.PlayerIndex>0)
		{

			// Going from PlayerIndex 1 to 0 reaches ID 3, so the next arrow is hidden, as Start
			// does for ID 3.
			if (Constants.PlayerIndex == 1) {
						nextArrow.SetActive (false);
			}
			preArrow.SetActive (true);
			UserPrefs.playerID++;
			Constants.PlayerIndex--;
	
			PlayerNameImage.sprite = PlayerNamesTexture [UserPrefs.playerID];
	
		  	buyController.setBuyPanel ();
		  	buyController.setUpgradePanel ();

			GetComponent<PlayerSkills>().Evolve();

			SelectDolphin();
		}
	}
	public void DecrementIndex()
	{
		if (Constants.PlayerIndex < NumberofPlayers - 1) 
		{
			SingeltonBase<GameManager>.Instance.ChangeState (GameManager.SoundState.BUTTONCLICKSOUND);
			// With four players, PlayerIndex 2 becomes 3 and playerID 1 becomes 0, so the previous
			// arrow is hidden as Start does for ID 0.
			if (Constants.PlayerIndex == NumberofPlayers - 2) {
				preArrow.SetActive (false);
			}
			nextArrow.SetActive (true);
			UserPrefs.playerID--;
			Constants.PlayerIndex++;

			PlayerNameImage.sprite = PlayerNamesTexture [UserPrefs.playerID];

			buyController.setBuyPanel ();
			buyController.setUpgradePanel ();

			GetComponent<PlayerSkills>().Evolve();

			SelectDolphin ();

		}
	}

	public void GetPlayerViewPoints()
	{
        MenuPlayers = new GameObject[MenuPlayerParent.transform.childCount];
        for (int i = 0; i < MenuPlayerParent.transform.childCount; i++)
        {
            MenuPlayers[i] = MenuPlayerParent.transform.GetChild(i).gameObject;
        }

		// GameObject.Find looks the parents up by name, so each must be active in the scene. Child
		// order gives the per-player index shared with MenuPlayers.
		CameraStartPointParent = GameObject.Find (CameraStartPointParentName);
		CameraStartPoints = new Vector3[CameraStartPointParent.transform.childCount];
		for (int i = 0; i < CameraStartPointParent.transform.childCount; i++) {
			
			CameraStartPoints[i]=CameraStartPointParent.transform.GetChild (i).position;

		}
		CameraEndPointParent = GameObject.Find (CameraEndPointParentName);
		CameraEndPoints = new Vector3[CameraEndPointParent.transform.childCount];
		for (int i = 0; i < CameraEndPointParent.transform.childCount; i++) {
			CameraEndPoints[i]=CameraEndPointParent.transform.GetChild (i).position;
		}
	}
	
	void playRoarSound()
	{
		SingeltonBase<GameManager>.Instance.ChangeState (GameManager.SoundState.ROAR);
	}
}
