/*
 * A collectible hides itself when a Player-tagged collider enters its trigger, plays its sound if
 * one is set, and reports to the spawner given to Init, so Init must run before any trigger can
 * fire.
 */
using UnityEngine;

[RequireComponent(typeof(Collider2D))]
public abstract class Collectible : MonoBehaviour
{
    [Tooltip("Sound effect to play when collected")]
    public PooledAudioResource CollectedSound;

    protected CollectibleSpawner spawner;

    protected Collider2D collider;

    public virtual void Init(CollectibleSpawner spawner)
    {
        this.spawner = spawner;

        // Safety check to make sure we don't break triggers
        this.collider = GetComponent<Collider2D>();

        // Without trigger mode OnTriggerEnter2D is never raised, so a solid collider is switched
        // to a trigger after the warning.
        if (!collider.isTrigger)
        {
            Debug.LogWarningFormat("[Collectible] Collectible \"{0}\" has a collider, but it is not marked as Trigger.", name);

            collider.isTrigger = true;
        }
    }

    public virtual void Spawn()
    {
        gameObject.SetActive(true);
    }

    protected virtual void OnCollected()
    {
        if (CollectedSound != null)
        {
            AudioManager.Instance.PlayOneShot(CollectedSound);
        }

        // The spawner is told before this object is deactivated.
        spawner.OnChildCollected(this);

        gameObject.SetActive(false);
    }

    private void OnTriggerEnter2D(Collider2D collider)
    {
        // Only an object that is itself active can be collected.
        if (this.gameObject.activeSelf && collider.CompareTag("Player"))
        {
            OnCollected();
        }
    }
}
