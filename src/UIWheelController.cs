/*
 * Turns the on-screen steering wheel toward plus or minus MaxAngle while the Horizontal axis is
 * held, and eases it back to upright when the axis is released.
 */
using UnityEngine;
using CyleBex;
using CyleBex.Events;
using CyleBex.Utility;

public class UIWheelController : MonoBehaviour
{
	public float TurningSpeed;
	public float MaxAngle;

    private void Update()
    {
		float input = RewiredHelper.Player.GetAxis("Horizontal");
		float rotAngle = 0f;

		if (input != 0)
		{
			// Only the sign matters: any positive input gives -MaxAngle.
			rotAngle = MaxAngle * -Mathf.Sign(input);
		}

		Quaternion targetRot = Quaternion.Euler(0f, 0f, rotAngle);

		transform.rotation = Quaternion.Lerp(transform.rotation, targetRot, TurningSpeed * Time.deltaTime);
	}
}
