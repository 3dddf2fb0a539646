/*
 * Serializable snapshot of one position and one local rotation, kept as six separate floats that
 * the constructor copies from two Vector3 values.
 */
using UnityEngine;
using System;

[Serializable]
public class FrameData{
  
  	public float localRotX;
    public float localRotY;
    public float localRotZ;
    public float posX;
    public float posY;
    public float posZ;


  public FrameData(Vector3 pos, Vector3 localRot ){
    this.posX = pos.x;
    this.posY = pos.y;
    this.posZ = pos.z;
    this.localRotX = localRot.x;
    this.localRotY = localRot.y;
    this.localRotZ = localRot.z;
  }

}    
