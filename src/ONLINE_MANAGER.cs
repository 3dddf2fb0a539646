/*
 * Switches the online lobby between a sign-in panel and a match panel based on Google Play sign-in
 * state, and passes matchmaking to the MATCH_MANAGER on the same object. Start and the connection
 * events pick the panel. A successful sign-in also registers the invitation listener and
 * re-enables the match button. Quick match disables the button's collider and shows the wait
 * loader, which MATCH_MANAGER's connect and disconnect callbacks hide again. OnlineStart swaps the
 * lobby for the race HUD.
 */
using UnityEngine;
using SA.Common.Pattern;

public class ONLINE_MANAGER : MonoBehaviour {
	[Header("GUI Elements")]
	public GameObject buttonPanel;
	public GameObject controlPanel;
	public GameObject uiPanel;
	[Header("Online Panel")]
	[Space(10)]
	public GameObject OnlinePanel;
	public GameObject RTMPanel;
	public GameObject ONLINEPanel;
	public UILabel userNameLB;
	public GameObject BackTimerPanel;
	public GameObject waitLoader;
	public GameObject matchButton;
	[Header("Room Code")]
	[Space(10)]
	public int ROOM_CODE;

	/// <summary>
	/// Set in Start and used by OnLoginPlayer and Click_QuickMatch.
	/// </summary>
	private MATCH_MANAGER MM;
	void OnDisable() {
		GooglePlayConnection.ActionConnectionResultReceived -= GooglePlayConnection_ActionConnectionResultReceived;
        GooglePlayConnection.ActionPlayerDisconnected -= GooglePlayConnection_ActionPlayerDisconnected;
	}
	void OnEnable() {
    	GooglePlayConnection.ActionConnectionResultReceived += GooglePlayConnection_ActionConnectionResultReceived;
        GooglePlayConnection.ActionPlayerDisconnected += GooglePlayConnection_ActionPlayerDisconnected;
    }
	void GooglePlayConnection_ActionPlayerDisconnected () {
        DontLogin();
        waitLoader.SetActive(false);
    }
    void GooglePlayConnection_ActionConnectionResultReceived (GooglePlayConnectionResult result) {
        // On success the match panel and player name are shown; on failure the error code appears
        // in a dialog and the sign-in panel comes back.
        if(result.IsSuccess) {
            OnLoginPlayer();
            userNameLB.text = Singleton<GooglePlayManager>.Instance.player.name;
        } else {
            AndroidMessage.Create("Error Login","Error Code : " + result.code.ToString() );
            DontLogin();
        }
        
    }

	void Start () {

		MM = GetComponent<MATCH_MANAGER>();
		if(Singleton<GooglePlayConnection>.Instance.IsConnected){
			OnLoginPlayer();
		}else{
			DontLogin();
		}
	}
	private void OnLoginPlayer(){
		OnlinePanel.SetActive(false);
		RTMPanel.SetActive(true);
		MM.Init_RTM();
		GetComponent<ONLINE_MANAGER>().ActiveMatch();
	}
	private void DontLogin(){
		OnlinePanel.SetActive(true);
		RTMPanel.SetActive(false);
	}
	/*==========================BUTTON CLICK START===========================*/

	public void Click_OnConnect(){
		// If already connected, no new connection is made and the match panel is shown directly.
		if( !Singleton<GooglePlayConnection>.Instance.IsConnected ){
			Singleton<GooglePlayConnection>.Instance.Connect();
		}else{
			OnLoginPlayer();
		}
		
	}

	public void Click_Logout(){
		//don't forgot leave room if logout user . because that is a multiplayer game !
		Singleton<GooglePlayRTM>.Instance.LeaveRoom();
		Singleton<GooglePlayConnection>.Instance.Disconnect();
	}
	public void Click_QuickMatch(){
		// Turning off the BoxCollider is what blocks further clicks. ActiveMatch turns it back on
		// after sign-in or a peer disconnect.
		matchButton.GetComponent<UIButton>().enabled = false;
		matchButton.GetComponent<BoxCollider>().enabled = false;
		matchButton.GetComponent<UIButton>().enabled = true;
		// ROOM_CODE becomes the match variant, so only players using the same code are matched
		// together.
		MM.QuickMatch(ROOM_CODE);
		waitLoader.SetActive(true);

	}

	public void Click_Garage(){
		GameObject sound = GameObject.Find("GamePlaySound");
		// The GamePlaySound object is destroyed at once, before menuV2 is loaded through the
		// LoadingScript on Panel_Loading.
		DestroyImmediate(sound);
		GameObject.Find("Panel_Loading").GetComponent<LoadingScript>().OpenAsycLevel("menuV2");
	}

	/*==========================BUTTON CLICK END===========================*/
	void OpenLoading(){

	}
	public void ActiveMatch(){
		matchButton.GetComponent<UIButton>().enabled = false;
		matchButton.GetComponent<BoxCollider>().enabled = true;
		matchButton.GetComponent<UIButton>().enabled = true;
	}

	void CloseLoading(){

	}

	/// <summary>
	/// Called by MATCH_MANAGER when the peer's car information arrives. It shows the race panels
	/// and hides the online lobby.
	/// </summary>
	public void OnlineStart(){
		buttonPanel.SetActive(true);
		controlPanel.SetActive(true);
		uiPanel.SetActive(true);
		ONLINEPanel.SetActive(false);
		BackTimerPanel.SetActive(true);
	}
}
