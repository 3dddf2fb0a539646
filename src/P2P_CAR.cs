/*
 * Exchanges car positions with the other player during an online race and eases the ghost car
 * toward the last pose received. OnInit must run before anything is sent: it creates the byte
 * list, caps the frame rate at 40 and subscribes to data and disconnect events. After that, every
 * fifth frame sends a 17-byte 'p' packet, and SendFinish sends a one-byte 'f' packet. Once either
 * side's finish is seen, sending and ghost movement stop.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using SA.Common.Pattern;

public class P2P_CAR : MonoBehaviour {

	private GameManager GM;
	private float LocAngle;
	private Vector3 ghostCarNextPos;
	private bool ready;
	private int fpsCount;
	List<byte> dtList;
	byte[] sendData;
	private bool finishSend;
	private bool yourDisconnect;
	public bool p2pFinish;
	public void OnInit(){
		
	    dtList = new List<byte>();
	   	Application.targetFrameRate = 40;
		GooglePlayRTM.ActionDataRecieved += Pos_Recv;
		GooglePlayRTM.ActionP2PDisconnected += OnP2P_Disconnected;
		ready = true;
	}
	
	void OnDisable() {
		// ready is set only by OnInit, so the handlers are removed only if they were added.
		if(ready){
			GooglePlayRTM.ActionDataRecieved -= Pos_Recv;
			GooglePlayRTM.ActionP2PDisconnected -= OnP2P_Disconnected;
		}
	}
	private void OnP2P_Disconnected(string val) {
        yourDisconnect = true;
    }
	void Start () {
		GM = GetComponent<GameManager>();
	}
	public void SendFinish(){
		
		/*
		*  IF WE DON'T SEND FINISH MESSAGE TO OTHER
		*  FORCE DISCONNECT ERROR WILL OCCUR !!!!!
		*  CAUTUION !!!!!!
		*/

		dtList.Clear();
		dtList.Add((byte)'f');
	    sendData = dtList.ToArray();
	    finishSend = true;
	    // Sets finishSend before sending, so from here on Update and Pos_Recv do nothing.
	    Singleton<GooglePlayRTM>.Instance.SendDataToAll(sendData, GP_RTM_PackageType.UNRELIABLE);
	    SA.Analytics.Google.Manager.Client.SendEventHit("ONLINE_MATCH","FINISH",Application.loadedLevelName,-1,false);
	}
	private void Pos_Recv(GP_RTM_Network_Package package){
        // After a finish, incoming packets are ignored and the ghost keeps its last target.
        if(finishSend){
        	return;
        }
        try{
        	char head = (char)package.buffer[0];
        	if(head == 'p'){
        		// Byte 0 is the tag, bytes 1–4 hold x, 5–8 hold y, 9–12 hold z and 13–16 hold yaw,
        		// all in BitConverter's native byte order. A packet that is too short throws, and
        		// the empty catch drops it.
        		float x = System.BitConverter.ToSingle(package.buffer, 1);
        		float y = System.BitConverter.ToSingle(package.buffer, 5);
        		float z = System.BitConverter.ToSingle(package.buffer, 9);
        		LocAngle = System.BitConverter.ToSingle(package.buffer, 13);
            	ghostCarNextPos = new Vector3(x,y,z);
            }else if(head == 'f'){
            	// A peer finish stops this side as well, through both p2pFinish and finishSend.
            	p2pFinish = true;
            	finishSend = true;
            }
        }catch{
        }
    }
    private IEnumerator SendPos(){
    	
        dtList.Clear();
        dtList.Add((byte)'p');
        dtList.AddRange(BitConverter.GetBytes(GM.tempCar.transform.position.x));
		dtList.AddRange(BitConverter.GetBytes(GM.tempCar.transform.position.y));
		dtList.AddRange(BitConverter.GetBytes(GM.tempCar.transform.position.z));
		dtList.AddRange(BitConverter.GetBytes(GM.tempCar.transform.localEulerAngles.y));
	    sendData = dtList.ToArray();
        Singleton<GooglePlayRTM>.Instance.SendDataToAll(sendData, GP_RTM_PackageType.UNRELIABLE);
    	yield return null;
    }
	// Update is called once per frame
	void Update () {
		if(p2pFinish){
			return;
		}
		if(finishSend){
			return;
		}
		if(ready){
			fpsCount++;
			// At the 40 fps cap, sending every 5 frames gives about 8 position packets per second.
			if(fpsCount >= 5){
				fpsCount = 0;
				StartCoroutine(SendPos());
			}
			

		}
		
			// A factor of 5*deltaTime is 0.125 at 40 fps, so the ghost closes one eighth of the
			// remaining gap each frame. LerpAngle takes the short way around 360 degrees.
			GM.ghostCar.transform.position = Vector3.Lerp(GM.ghostCar.transform.position, ghostCarNextPos, 5*Time.deltaTime);
					GM.ghostCar.transform.localEulerAngles = new Vector3(0, Mathf.LerpAngle(GM.ghostCar.transform.localEulerAngles.y, LocAngle, Time.deltaTime*5f), 0);
	}
}
