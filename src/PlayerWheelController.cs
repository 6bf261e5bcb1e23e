/*
 * Lays grass marks under a wheel while it is inside a Grass trigger. Entering adds a mark set back
 * against the player's velocity, Update adds one each frame while inGrass, and exiting adds one
 * set ahead. lastSkid carries the index returned by the previous AddSkidMark into the next call
 * and is set to -1 on exit.
 */
using UnityEngine;
using UnityEngine.UI;
using CyleBex.Events;
using CyleBex.Utility;
using Rewired;
using CyleBex;

public class PlayerWheelController : MSBehaviour
{
	[Tooltip ("Skidmarks controller in scene")]
    public Skidmarks Skidmarks;
	[Tooltip("How far back (relative to player's velocity) does the first grass mark start")]
	public float FirstMarkOffset = 3;
    private bool inGrass;
    private Player player;

    private int lastSkid = -1;
    #region Events
    public override void Initialize()
    {
        base.Initialize();
        // The player supplies the velocity used to offset the entry and exit marks.
        player = GetComponentInParent<Player>();
        if (player == null)
        {
            Debug.LogError("[PlayerWheelController] Could not find Player in parent!");
        }
    }
    private void Update()
    {
        if (inGrass)
        {
            AddGrassMark(transform.position);
        }
    }
    #endregion
    #region Methods
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // The !inGrass check keeps overlapping grass triggers from adding a second entry mark.
        if (!inGrass && collision.CompareTag("Grass"))
        {
            var pos = (Vector2)transform.position;
            // With velocity (10,0), FirstMarkOffset 3 and deltaTime 0.016, the mark sits 0.48
            // units behind.
            pos += -player.Velocity * FirstMarkOffset * Time.deltaTime;
            AddGrassMark(pos);
            inGrass = true;
        }

    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.CompareTag("Grass"))
        {
            var pos = (Vector2)transform.position;
            pos += player.Velocity * FirstMarkOffset * Time.deltaTime;
            AddGrassMark(pos);
            inGrass = false;
            // Setting -1 here keeps the next entry from passing the previous strip's index.
            lastSkid = -1;
        }
    }
    #endregion

    #region Grass Marks

    private void AddGrassMark(Vector2 position)
    {
        lastSkid = Skidmarks.AddSkidMark(position, -transform.forward, 1f, lastSkid);
    }

    #endregion
}
