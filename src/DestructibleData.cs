using CyleBex.Utility;
using UnityEngine;
using System;

[Serializable]
public struct DestructibleData
{
    public Transform Transform;             //The transform of the destructible
    public SwapModels SwapModels;           //Before and after hit mesh
    public Renderer Renderer;               //The renderer of the destructible
    public Collider2D Collider;             //The collider of the destructible
    public Vector3 OriginalPosition;        //Where the object was before the shard was hit
    public Quaternion OriginalRotation;     //What the rotation was before the shard was hit
    
    public Timer RespawnTimer;              //The amount of time until the model respawns
    public Timer BlinkTimer;                //How long until the next blink
    public Timer BlinkDurationTimer;        //How long the mesh is on/off for while blinking

    public bool IsHit;                      //Is the shard hit
    public float Velocity;                  //The velocity of the shard
    public Vector2 Direction;               //The direction the shard is heading
    public float Rotation;                  //The rotation of the shard
    public float LastRotation;              //The rotation of the shard before it got hit (used to determine if it started rotating again)

    public DestructibleData(Transform transform) // Constructor
    {
        Transform = transform;                                      //Transform.
        // SwapModels, Renderer and Collider2D are looked up on this same transform and are null if
        // absent.
        this.SwapModels = transform.GetComponent<SwapModels>();     //Swap Models.
        Renderer = transform.GetComponent<Renderer>();              //Renderer.
        Collider = transform.GetComponent<Collider2D>();            //Collider.
        IsHit = false;                                              //Is hit.
        // These start zeroed rather than from the transform; new Quaternion() is (0,0,0,0), not
        // identity, so both must be filled before use.
        OriginalPosition = new Vector3();                           //Original Position.
        OriginalRotation = new Quaternion();                        //Original Rotation.
        // Each entry gets its own new timers.
        RespawnTimer = new Timer();                                 //Respawn timer.
        BlinkTimer = new Timer();                                   //Blink timer.
        BlinkDurationTimer = new Timer();                           //Blink duration timer.
        Velocity = 0f;                                              //Velocity.
        Direction = new Vector2();                                  //Direction.
        Rotation = 0f;                                              //Rotation.
        LastRotation = 0f;                                          //Last rotation.
    }
}
