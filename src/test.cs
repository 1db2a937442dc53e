/*
 * Debug component that turns a bone each frame about an axis pointing toward the player's right,
 * and draws that axis as gizmos.
 */
using UnityEngine;

public class test : MonoBehaviour
{
    public Transform bone;
    public Transform player;
    public Vector3 Rotation = Vector3.zero;
    public int sign = 1;
    public Vector3 normalRotation;
    public Vector3 minRotation;
    public Vector3 rotateAxis = Vector3.zero;
    public float rotateIndex;
   
    public Vector3 axisPoint;
    /// <summary>
    /// LateUpdate runs after animation, so the turn is added on top of each frame's animated pose.
    /// </summary>
    void LateUpdate () {
        if (bone==null)
        {
            return;
        }

        axisPoint = bone.position + player.right*1f;
       
        

        // The world point one unit to the player's right is converted to bone-local coordinates
        // and used as the axis, turned by negative rotateIndex degrees.
        rotateAxis = bone.InverseTransformPoint(axisPoint);
        bone.Rotate(rotateAxis, -rotateIndex);
        
    }
    void OnDrawGizmos()
    {
        if (bone == null)
        {
            return;
        }
        Gizmos.color = Color.magenta;

        Gizmos.DrawSphere(bone.position, 0.03f);
        Gizmos.DrawLine(bone.position, axisPoint);
        Gizmos.DrawSphere(axisPoint, 0.03f);
        Gizmos.color = Color.white;
    }
}
