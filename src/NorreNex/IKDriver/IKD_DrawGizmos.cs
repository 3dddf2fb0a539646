/*
 * Draws an editor-only box gizmo on this object, solid or wireframe, in the chosen colour and
 * size; any type other than Cube falls back to the wireframe box.
 */
using UnityEngine;

namespace NorreNex.IKDriver
{
	public class IKD_DrawGizmos : MonoBehaviour
{
		
		public enum GizmoType { Cube, WireCube
		}
		
	
		public GizmoType gizmoType;
		public Color gizmoColor = Color.green;
		public Vector3 gizmoSize  = new Vector3( 0.14f, 0.14f, 0.14f );
		
		
		void  OnDrawGizmos()
{
Gizmos.color = gizmoColor;
// Using the local-to-world matrix makes the box follow the object's position, rotation and scale,
// so drawing at Vector3.zero centres it on the object.
Gizmos.matrix = this.transform.localToWorldMatrix;
switch( gizmoType )
{
case GizmoType.Cube:
Gizmos.DrawCube( Vector3.zero, gizmoSize );
break;
case GizmoType.WireCube:
Gizmos.DrawWireCube( Vector3.zero, gizmoSize );
break;
default:
Gizmos.DrawWireCube( Vector3.zero, gizmoSize );
break;
}
}

	
	}
}
