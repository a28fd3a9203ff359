/*
 * Spins its object every frame by speed degrees about the local axis named "x", "y" or "z"; any
 * other value leaves the rotation at zero, so nothing turns.
 */
using UnityEngine;

public class Animation_Rotation : MonoBehaviour
{
    public string axis;
    public float speed;
    private Vector3 rotation;
    
    void Start()
    { 
        if (axis == "x")
            rotation = new Vector3(speed, 0, 0);
        else if (axis == "y")
            rotation = new Vector3(0, speed, 0);
        else if (axis == "z")
            rotation = new Vector3(0, 0, speed);
    }
    
    void Update()
    {
        transform.Rotate(rotation);
    }
}
