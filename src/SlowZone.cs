/*
 * Marks an area whose SpeedModifier MoveForward multiplies into its speed while TriggerStay
 * reports it.
 */
using UnityEngine;

public class SlowZone : MonoBehaviour
{
    public float SpeedModifier;
}
