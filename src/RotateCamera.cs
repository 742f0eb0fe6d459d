/*
 * A singleton that declares a rotation flag and fields for mouse, movement and touch state; it
 * defines no methods of its own.
 */
using UnityEngine;
using PRINOFEN;



public class RotateCamera : Singleton<RotateCamera>
{

    public bool canRotate = true;

    private Vector2 mousePos;
    private Vector2 currentMousePosition;

    private float xMovement;
    private float yMovement;
    private float speed = 0;

    private bool touched;

    Vector2 oldMouePosition = Vector2.zero;

    private LayerMask RotationMask;
   

}
