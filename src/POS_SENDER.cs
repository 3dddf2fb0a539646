/*
 * Test sender and receiver for car positions. It sends the pose of the car named by GameManager's
 * car-created event and eases RTM_obj toward the last pose received. Sending starts five seconds
 * after Start, only if Google Play is connected, and stops when peers disconnect. Packets use the
 * same 17-byte 'p' layout as P2P_CAR.
 */
using UnityEngine;
using System;
using SA.Common.Pattern;
using System.Collections.Generic;


public class POS_SENDER : MonoBehaviour {

	public GameObject RTM_obj;
	GameObject senderCar;
	bool sendValid;
	public UILabel dbg;
	List<byte> dtList;
	byte[] sendData;
	private Vector3 RTM_pos;
	private float LocAngle;
	private int fpsCount;
	// Use this for initialization
	void OnEnable () {
		RTM_pos = Vector3.zero;
		dtList = new List<byte>();
		GameManager._OnCreate_Car += GameManager__OnCreate_Car;
		GooglePlayRTM.ActionPeersDisconnected += ActionPeersDisconnected;

		GooglePlayRTM.ActionDataRecieved += Pos_Recv;
		
		
		// The frame rate is capped at 30 while this component is enabled.
		Application.targetFrameRate = 30;
	}
	void OnDisable(){
		GameManager._OnCreate_Car -= GameManager__OnCreate_Car;
		GooglePlayRTM.ActionDataRecieved -= Pos_Recv;
		GooglePlayRTM.ActionPeersDisconnected -= ActionPeersDisconnected;
	}
	void Pos_Recv(GP_RTM_Network_Package package){
        try{
        	char head = (char)package.buffer[0];
        	if(head == 'p'){
	        	 float x = System.BitConverter.ToSingle(package.buffer, 1);
	        	 float y = System.BitConverter.ToSingle(package.buffer, 5);
	        	 float z = System.BitConverter.ToSingle(package.buffer, 9);

	                LocAngle = System.BitConverter.ToSingle(package.buffer, 13);

	                RTM_pos = new Vector3(x,y,z);
	        }
        }catch{
        }
    }
    private void ActionPeersDisconnected(string[] participantsids){
    	dbg.text = "disconnect";
    	sendValid = false;
    }
	private void GameManager__OnCreate_Car(GameObject createdCar){
		// SendPos reads this car, so it must be set before sendValid turns true.
		senderCar = createdCar;
	}

	private void SendTest(){
		sendValid = true;
		dbg.text = "start";
	}
	void SendPos () {


	        dtList.Clear();
	        dtList.Add((byte)'p');
			dtList.AddRange(BitConverter.GetBytes(senderCar.transform.position.x));
			dtList.AddRange(BitConverter.GetBytes(senderCar.transform.position.y));
			dtList.AddRange(BitConverter.GetBytes(senderCar.transform.position.z));
			dtList.AddRange(BitConverter.GetBytes(senderCar.transform.localEulerAngles.y));
		    sendData = dtList.ToArray();
	        Singleton<GooglePlayRTM>.Instance.SendDataToAll(sendData, GP_RTM_PackageType.UNRELIABLE);
	}
	void Start(){
		if(GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED){
			dbg.text = "wait...";
			// SendTest runs 5 seconds later by name and turns on sending.
			Invoke("SendTest", 5f);
		}else{
			dbg.text = GooglePlayConnection.State.ToString();
		}
	}
	
	void FixedUpdate () {
		if(sendValid){
		fpsCount++;
		    // This counts physics steps, not frames: at a 0.02 s fixed step, every 7th step is
		    // about 7 sends per second.
		    if(fpsCount >= 7){
		    	fpsCount = 0;
		    	SendPos();
		    }
	    }
	        RTM_obj.transform.position = Vector3.Lerp(RTM_obj.transform.position, RTM_pos, 5*Time.deltaTime);
						// Yaw is applied straight away, while position is eased.
						RTM_obj.transform.localEulerAngles = new Vector3(0, LocAngle, 0);

	}
}
