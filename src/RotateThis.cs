/*
 * Spins the object about its own position around rotateDirection at speed degrees per second,
 * scaled by frame time.
 */
using UnityEngine;

public class RotateThis : GameClass
{

    public float speed = 10f;
    public Vector3 rotateDirection = Vector3.forward;

    private void Update()
    {
        transform.RotateAround(transform.position, rotateDirection, Time.deltaTime * speed);
    }

}
