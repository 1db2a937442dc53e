/*
 * Stores three inspector-set vectors for local offset, scale and rotation.
 */
using UnityEngine;

public class UIGunInfo : MonoBehaviour
{
    public Vector3 uiLocalOffset;
    public Vector3 uiLocalScale;
    public Vector3 uiLocalRotation;
}
