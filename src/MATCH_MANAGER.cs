/*
 * Runs a two-player real-time match through the GooglePlayRTM singleton. While enabled it listens
 * for invitation, connection and data events, and shows the room status each frame until the room
 * reports connecting. Three seconds after that it broadcasts an "i:car:R_G_B" packet. When the
 * peer's packet of that form arrives, it tints the ghost material with the peer's colour and stops
 * listening for data. It then works out this player's participant index and the other player's
 * name, and starts the race through ONLINE_MANAGER and the GameManager on GM. Disconnect events
 * clear the flags and re-enable the match button.
 */
using UnityEngine;
using SA.Common.Pattern;
using System;
using System.Text;


public class MATCH_MANAGER : MonoBehaviour {

	[Header("Ghost Material")]
	public Material ghostMat;
	public UILabel dbg;
	public UILabel statusLB;
	public GameObject GM;
	/// <summary>
	/// Stays false while Update polls the room status, and becomes true once the status is
	/// connecting. From then on Update only shows "READY..." and schedules the car-information
	/// send.
	/// </summary>
	private bool startConnection;
	private bool onrecv;
	/// <summary>
	/// Makes sure the car-information send is scheduled only once per connection. A peer disconnect
	/// or QuickMatch clears it.
	/// </summary>
	private bool sendInformation;
	private int playerListIndex;
	void OnDisable() {
		GooglePlayInvitationManager.ActionInvitationReceived -= _ActionInvitationReceived;
		GooglePlayInvitationManager.ActionInvitationAccepted -= _ActionInvitationAccepted;
		GooglePlayRTM.ActionP2PConnected -= OnP2P_Connect;
		GooglePlayRTM.ActionP2PDisconnected -= OnP2P_Disconnected;
		GooglePlayRTM.ActionDisconnectedFromRoom -= On_Disconnected;
		// The data handler removes itself after the first car packet and sets onrecv, so it is
		// removed here only if that has not happened yet.
		if(!onrecv){
			GooglePlayRTM.ActionDataRecieved -= _OnRecv_CarInformation;
		}
	}
	
	void OnEnable() {
		GooglePlayInvitationManager.ActionInvitationReceived += _ActionInvitationReceived;
		GooglePlayInvitationManager.ActionInvitationAccepted += _ActionInvitationAccepted;
		GooglePlayRTM.ActionP2PConnected += OnP2P_Connect;
		GooglePlayRTM.ActionP2PDisconnected += OnP2P_Disconnected;
		GooglePlayRTM.ActionDisconnectedFromRoom += On_Disconnected;
		GooglePlayRTM.ActionDataRecieved += _OnRecv_CarInformation;
		onrecv = false;
	}

	void Start () {
		startConnection = false;
		// Unless the rematch flag is set, any room left over from before is left when this starts.
		if( !MyPrefab.getReMetch()){
			//we are needed to close the match.
			Singleton<GooglePlayRTM>.Instance.LeaveRoom();
		}
	}

	void Update () {

		if( !startConnection){
			switch (Singleton<GooglePlayRTM>.Instance.currentRoom.status){
				case GP_RTM_RoomStatus.ROOM_STATUS_ACTIVE :
					statusLB.text = "ROOM STATUS ACTIVE";
					break;
				case GP_RTM_RoomStatus.ROOM_STATUS_AUTO_MATCHING:
					statusLB.text = "ROOM STATUS AUTO MATCHING";
					break;
				case GP_RTM_RoomStatus.ROOM_STATUS_CONNECTING:
					statusLB.text = "ROOM STATUS CONNECTING";
					// Only the connecting status flips startConnection; every other status keeps
					// the polling going.
					startConnection = true;
					break;
				case GP_RTM_RoomStatus.ROOM_STATUS_INVITING:
					statusLB.text = "ROOM STATUS INVITING";
					break;
				default:
					statusLB.text = "READY";
				break;
			}
		}else{
			if(statusLB.text != "READY..."){
				statusLB.text = "READY...";
			}
			if(!sendInformation){
		    	sendInformation = true;
	            // The send runs 3 seconds later by method name, so the name string must match
	            // InvokeSendCarInformation.
	            Invoke("InvokeSendCarInformation", 3f);
		    }
		}
	}
    private void OnP2P_Connect(string val) {
        GetComponent<ONLINE_MANAGER>().waitLoader.SetActive(false);
        dbg.text ="CONNECT...";
    
    }
    void On_Disconnected() {
    	startConnection = false;
    	dbg.text = "DISCONNECT...";
		GetComponent<ONLINE_MANAGER>().waitLoader.SetActive(false);
    }
    private void OnP2P_Disconnected(string val) {
    	startConnection = false;
    	sendInformation = false;
    	dbg.text = "DISCONNECT : " + val;
    	GetComponent<ONLINE_MANAGER>().ActiveMatch();
    	GetComponent<ONLINE_MANAGER>().waitLoader.SetActive(false);
    }

    private void _ActionInvitationReceived(GP_Invite result) {
    }

    private void _ActionInvitationAccepted(GP_Invite result) {
        AndroidMessage.Create(string.Empty, result.InvitationType.ToString() + " / " + result.Id + " / " + result.Variant);
        Singleton<GooglePlayRTM>.Instance.AcceptInvitation(result.Id);
    }
    
    private void _OnRecv_CarInformation(GP_RTM_Network_Package package){
    	// The first byte picks the packet type, and only 'i' is handled here. Position 'p' and
    	// finish 'f' packets fall through untouched.
    	char head = (char)package.buffer[0];
    	if(head == 'i'){
    		UTF8Encoding encoding = new System.Text.UTF8Encoding();
            string data = encoding.GetString(package.buffer);
            // Example: "i:car2:255_0_128" splits into ["i", "car2", "255_0_128"], giving the
            // peer's car name "car2" and colour r=255, g=0, b=128.
            string[] ddatas = data.Split(':');
            dbg.text = ddatas[1];
            string[] rgbs = ddatas[2].Split('_');
            int r = Convert.ToInt32(rgbs[0]);
            int g = Convert.ToInt32(rgbs[1]);
            int b = Convert.ToInt32(rgbs[2]);
            Color32 sendColor = new Color32();
            sendColor.r = (byte)r;
            sendColor.g = (byte)g;
            sendColor.b = (byte)b;
            ghostMat.SetColor("_Color", sendColor);
            onrecv = true;
            // Unsubscribing here stops later packets from starting the game a second time.
            GooglePlayRTM.ActionDataRecieved -= _OnRecv_CarInformation;
            playerListIndex = 0;
            int indexer = 0;
            string nonPlayerId = string.Empty;
            // The participant whose DisplayName equals the signed-in player's name sets
            // playerListIndex, and any other participant's name goes to nonPlayerId. For
            // participants [peer, self] the result is index 1 and the peer's name.
            foreach (var participant in Singleton<GooglePlayRTM>.Instance.currentRoom.participants) {
	        	if(Singleton<GooglePlayManager>.Instance.player.name == participant.DisplayName){
	        		playerListIndex = indexer;
	        	}else{
	        		nonPlayerId = participant.DisplayName;
	        	}
	        	indexer++;
	        }
	        GM.SetActive(true);
    		GetComponent<ONLINE_MANAGER>().OnlineStart();
            GM.GetComponent<GameManager>().OnlineStart(ddatas[1], playerListIndex, nonPlayerId);
    	}
    }
    void InvokeSendCarInformation() {
    	string activeCar = MyPrefab.getActiveCar();
    	UTF8Encoding encoding = new System.Text.UTF8Encoding();
    	// Colour channels are read from PlayerPrefs keys built as car name plus "R", "G" or "B"; a
    	// key that is missing reads as 0.
    	string colorset = PlayerPrefs.GetInt(activeCar + "R").ToString() + "_" + PlayerPrefs.GetInt(activeCar + "G").ToString() + "_" + PlayerPrefs.GetInt(activeCar + "B").ToString();
        byte[] byteArrayPackage = encoding.GetBytes("i:"+ activeCar + ":" + colorset );
        Singleton<GooglePlayRTM>.Instance.SendDataToAll(byteArrayPackage, GP_RTM_PackageType.RELIABLE);
    }
    public void Init_RTM(){
    	Singleton<GooglePlayInvitationManager>.Instance.RegisterInvitationListener();
    }
    /// <summary>
    /// Clears both flags and leaves the current room, then uses SceneCode as the room variant.
    /// Auto-matching only pairs players that share the same variant, and FindMatch is then called
    /// with 1 and 2.
    /// </summary>
    public void QuickMatch(int SceneCode){
        startConnection = false;
        sendInformation = false;
    	Singleton<GooglePlayRTM>.Instance.LeaveRoom();
    	Singleton<GooglePlayRTM>.Instance.SetVariant(SceneCode);
        Singleton<GooglePlayRTM>.Instance.FindMatch(1, 2);
    }
}
