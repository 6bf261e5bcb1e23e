/*
 * Title that shakes the screen and plays a hit sound once ShakeDelay seconds have passed since it
 * was enabled. The countdown restarts on every enable, and a ShakeDelay of zero or less never
 * triggers the shake.
 */
using UnityEngine;
using CyleBex;
using CyleBex.Events;


public class OuttaGasTitle : Title
{
	[Header("Screenshake")]
	[Tooltip("How long after the title is activated should the camera shake")]
	public float ShakeDelay;
	public ScreenshakeParams ScreenshakeParams;

	[Header("Audio")]
	public PooledAudioResource HitSound;
    public float HitSoundVolume = 1f;
	private float shakeDelay;

	protected override void OnEnable()
	{
		shakeDelay = ShakeDelay;
		base.OnEnable();
	}

	protected override void init()
	{
		base.init();
	}

	protected override void Update()
	{
		base.Update();

		if (shakeDelay > 0)
		{
			shakeDelay -= Time.deltaTime;

			if (shakeDelay <= 0f)
			{
				ShakeScreen();
			}
		}
	}

	protected override void startGame()
	{
        base.startGame();
	}

	private void ShakeScreen()
	{
		// The shake goes out as an event for listeners to perform. The hit sound plays at
		// HitSoundVolume.
		EventDispatcher.Dispatch(ScreenshakeEvent.GetCached(this.ScreenshakeParams));
        AudioManager.Instance.PlayOneShot(this.HitSound, this.HitSoundVolume);
	}
}
