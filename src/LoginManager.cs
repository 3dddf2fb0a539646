/*
 * Shows the signed-in Google Play player's name in a label, connecting first if needed. Start
 * either calls Connect or, when already connected, fills the label at once. The connection-result
 * handler fills the label on success or opens an error dialog with the result code. Unity runs
 * OnEnable before Start, so the handlers are attached in time to catch the result of that Connect
 * call.
 */
using UnityEngine;

public class LoginManager : MonoBehaviour {


	public UILabel userNameLB;
	 


	void OnDisable(){
		GooglePlayConnection.ActionConnectionResultReceived -= GooglePlayConnection_ActionConnectionResultReceived;
		GooglePlayConnection.ActionPlayerDisconnected       -= GooglePlayConnection_ActionPlayerDisconnected;

	}
	
	void OnEnable() {
		
		GooglePlayConnection.ActionConnectionResultReceived += GooglePlayConnection_ActionConnectionResultReceived;
		GooglePlayConnection.ActionPlayerDisconnected       += GooglePlayConnection_ActionPlayerDisconnected;
		
		
		
	}
	
	
	void Start () {
		
		if(!SA.Common.Pattern.Singleton<GooglePlayConnection>.Instance.IsConnected) {
			SA.Common.Pattern.Singleton<GooglePlayConnection>.Instance.Connect();
		} else {
		userNameLB.text = SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.player.name;
		} 
	
	}

	void GooglePlayConnection_ActionPlayerDisconnected() {
	}
	
	void GooglePlayConnection_ActionConnectionResultReceived (GooglePlayConnectionResult result){
		if(result.IsSuccess) {
			userNameLB.text = SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.player.name;
		} else {
			AndroidMessage.Create("Error Login", "Error Code : " + result.code.ToString());
		}
	}
}
