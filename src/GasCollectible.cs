/*
 * On collection this pickup spawns its effect at its position and resets the game timer, then the
 * base class plays the sound, reports to the spawner and hides it.
 */
using UnityEngine;

public class GasCollectible : Collectible
{
    public override void Init(CollectibleSpawner spawner)
    {
        base.Init(spawner);
    }

    protected override void OnCollected()
    {
        EffectManager.Instance.SpawnEffect(EffectType.GasCollectible, transform.position);

        GameManager.Instance.ResetTimer();

        base.OnCollected();
    }
}
