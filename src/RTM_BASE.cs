/*
 * Demo lobby for Google Play real-time multiplayer. It shows the signed-in player's name and
 * avatar, the current room status and participants, and any received data as UTF-8 text.
 * Invitations go through a chain of two Android dialogs, and invitations reported as accepted are
 * joined. Buttons sign in or out, open the invitation UIs, auto-match, load the test scene and
 * send a test string. Each subscription added in OnEnable is removed in OnDisable.
 */
using UnityEngine;
using SA.Common.Pattern;
using System.Text;
using System.Collections.Generic;

public class RTM_BASE : MonoBehaviour {
	
	[Header("USER PANEL")]
	public UILabel userName;
	public UITexture userTexture;
	[Header("DBG")]
	public UILabel dbg;
	public UILabel statusLB;
	public UILabel recvLB;
	[Header("USER LIST")]
	public List<UILabel> uList;
	private bool openEn;
	/// <summary>
	/// Holds the id of the latest real-time invitation. A newer invitation replaces it before the
	/// manage dialog is answered, and then that newer id is the one accepted or declined.
	/// </summary>
	private string inviteId = string.Empty;
	void OnEnable() {
        GooglePlayInvitationManager.ActionInvitationReceived += OnInvite;
        GooglePlayInvitationManager.ActionInvitationAccepted += ActionInvitationAccepted;
        GooglePlayConnection.ActionPlayerConnected += _ActionPlayerConnected;
        GooglePlayConnection.ActionPlayerDisconnected += _ActionPlayerDisconnected;
        GooglePlayConnection.ActionConnectionResultReceived += _ActionConnectionResultReceived;
        
		GooglePlayRTM.ActionDataRecieved += OnGCDataReceived;
		GooglePlayRTM.ActionP2PConnected += OnP2P_Connect;
    }

    void OnDisable() {
        GooglePlayInvitationManager.ActionInvitationReceived -= OnInvite;
        GooglePlayInvitationManager.ActionInvitationAccepted -= ActionInvitationAccepted;
        GooglePlayConnection.ActionPlayerConnected -= _ActionPlayerConnected;
        GooglePlayConnection.ActionPlayerDisconnected -= _ActionPlayerDisconnected;
        GooglePlayConnection.ActionConnectionResultReceived -= _ActionConnectionResultReceived;
		
		GooglePlayRTM.ActionDataRecieved -= OnGCDataReceived;
		GooglePlayRTM.ActionP2PConnected -= OnP2P_Connect;
    }

	private void OnP2P_Connect(string val) {
        dbg.text ="CONNECT : " + val;
		/*
		* MUST DONT SEND DATE BEFORE OnP2P_Connect EVENT CALLED !
		*/
    
    }
    private void OnGCDataReceived(GP_RTM_Network_Package package) {
        UTF8Encoding encoding = new System.Text.UTF8Encoding();
        // Every packet is decoded as UTF-8, including the binary position packets.
        string data = encoding.GetString(package.buffer);
        recvLB.text = data;
    }

    private void _ActionPlayerConnected() {
        userName.text = Singleton<GooglePlayManager>.Instance.player.name;
        Singleton<GooglePlayInvitationManager>.Instance.RegisterInvitationListener();
        // The avatar texture is read 2 seconds after the player connects, through a by-name
        // Invoke.
        Invoke ("InvokeGetAvatar",2f);
    }
    private void _ActionConnectionResultReceived(GooglePlayConnectionResult result) {
        dbg.text = result.code.ToString();
    }
    private void _ActionPlayerDisconnected() {
        userName.text = "Connect";
    }
    private void InvokeGetAvatar(){
    	userTexture.mainTexture = Singleton<GooglePlayManager>.Instance.player.icon;
    }
    void FixedUpdate () {
    	// The underscores in the status enum name become spaces, so ROOM_STATUS_ACTIVE shows as
    	// "ROOM STATUS ACTIVE".
    	statusLB.text = Singleton<GooglePlayRTM>.Instance.currentRoom.status.ToString().Replace('_',' ');
    	int indexer = 0;
        // Participant i is written to uList[i], so uList must have at least as many labels as
        // there are participants, or indexing throws.
        foreach (var participant in Singleton<GooglePlayRTM>.Instance.currentRoom.participants) {
        	uList[indexer].text = participant.DisplayName;
        	indexer++;
        }
    		
    }
    /*
    * 
    * INVITE OPERATIONS!
    *
    */
    void OnInvite(GP_Invite invitation){
    	if(invitation.InvitationType != GP_InvitationType.TYPE_REALTIME ){
            //we accept only real-time invitations for this example
            return;
        }

        inviteId = invitation.Id;
        // The first button label goes with YES and the second with NO in OnInvDialogComplete.
        AndroidDialog dialog =  AndroidDialog.Create("Invite", "You have new invite from: " + invitation.Participant.DisplayName, "Manage Manually", "Open Google Inbox");
        dialog.ActionComplete += OnInvDialogComplete;
    }
     void OnInvDialogComplete(AndroidDialogResult result) {
        // Only YES and NO are handled; any other dialog result does nothing.
        switch (result) {
            case AndroidDialogResult.YES:
		        AndroidDialog dialog = AndroidDialog.Create("Manage Invite", "Would you like to accept this invite?", "Accept", "Decline");
		        dialog.ActionComplete += OnInvManageDialogComplete;
                    break;
            case AndroidDialogResult.NO:
                Singleton<GooglePlayRTM>.Instance.OpenInvitationInBoxUI();
                    break;
        }
    }

    void OnInvManageDialogComplete(AndroidDialogResult result) {
        switch (result) {
            case AndroidDialogResult.YES:
                Singleton<GooglePlayRTM>.Instance.AcceptInvitation(inviteId);
                break;
            case AndroidDialogResult.NO:
                Singleton<GooglePlayRTM>.Instance.DeclineInvitation(inviteId);
                break;
        }
    }

    void ActionInvitationAccepted(GP_Invite invitation){
    	// The variant is shown before the type check, so non-real-time invitations still update
    	// the label.
    	dbg.text = invitation.Variant.ToString();
        if (invitation.InvitationType != GP_InvitationType.TYPE_REALTIME) {
            //we accept only real-time invitations for this example
            return;
        }
        
        dbg.text = "Starting The Game";

        Singleton<GooglePlayRTM>.Instance.AcceptInvitation(invitation.Id);
    }
    /*==========================BUTTON CLICK START===========================*/
    public void Click_Connect(){
    	// Works as a toggle: it disconnects when connected and connects in any other state.
    	if(GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED) {
            Singleton<GooglePlayConnection>.Instance.Disconnect();
        } else {
            Singleton<GooglePlayConnection>.Instance.Connect();
        }
    }
    public void Click_FindFriend(){
    	// Opens the invitation UI with the same 1 and 2 arguments that FindMatch uses.
    	Singleton<GooglePlayRTM>.Instance.OpenInvitationBoxUI(1, 2);
    }
    public void Click_FindMatch(){
		Singleton<GooglePlayRTM>.Instance.FindMatch(1, 2);
    }

    public void Click_OpenDemo(){
    	Application.LoadLevel("ONLINE_MODE_TEST");
    }

    public void Click_SendTest(){
    	string _data = "hello world";

    /*
    * DATA MUST CONVERT BYTE TO SEND GOOGLE SERVER.
    */
        UTF8Encoding encoding = new System.Text.UTF8Encoding();
        
        // The first byte is 'h', so the 'i', 'p' and 'f' handlers in MATCH_MANAGER, P2P_CAR and
        // POS_SENDER all ignore this packet.
        byte[] byteArrayPackage = encoding.GetBytes(_data);
		Singleton<GooglePlayRTM>.Instance.SendDataToAll(byteArrayPackage, GP_RTM_PackageType.RELIABLE);
    }

    /*==========================BUTTON CLICK END===========================*/
	
}
