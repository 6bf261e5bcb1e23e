/*
 * Creates one hidden instance of each prefab as a child at the spawner's origin, then each Spawn
 * shows one of them at random, with only one active at a time. Collectibles call OnChildCollected,
 * which frees the slot and notifies the world, so Spawn can run again. Init must be called before
 * Spawn.
 */
using UnityEngine;

public class CollectibleSpawner : MonoBehaviour
{
    public Collectible[] CollectiblePrefabs;

    private Collectible[] collectibles;
    private Collectible activeCollectible;

    public bool HasActiveCollectible
    {
        get { return activeCollectible != null; }
    }

    public void Init()
    {
        InstantiateCollectibles();
    }

    private void InstantiateCollectibles()
    {
        if (CollectiblePrefabs == null || CollectiblePrefabs.Length == 0)
        {
            Debug.LogWarning("[CollectibleSpawner] No collectible prefabs on this spawner!", this);

            return;
        }

        this.collectibles = new Collectible[CollectiblePrefabs.Length];

        for (int i = 0; i < CollectiblePrefabs.Length; i++)
        {
            collectibles[i] = Instantiate(CollectiblePrefabs[i]);
            
            Transform collectibleTransform = collectibles[i].transform;

            collectibleTransform.SetParent(this.transform);
            collectibleTransform.localPosition = Vector3.zero;

            collectibles[i].Init(this);
            collectibles[i].gameObject.SetActive(false);
        }
    }

    public void Spawn()
    {
        if (activeCollectible != null)
        {
            Debug.LogWarning("[CollectibleSpawner] Spawn called, but there is already a collectible spawned!", this);

            return;
        }

        // The integer overload excludes the maximum, so with three prefabs rand is 0, 1 or 2.
        int rand = Random.Range(0, collectibles.Length);

        activeCollectible = collectibles[rand];

        activeCollectible.Spawn();
    }

    public void OnChildCollected(Collectible child)
    {
        // Clearing the slot before notifying the world makes HasActiveCollectible false, so a
        // Spawn call made from inside the world's handler is accepted.
        activeCollectible = null;

        GameManager.Instance.World.OnCollectibleCollected(this);
    }

    /// <summary>
    /// Marks the spawn point in the editor with a green sphere of radius 0.5.
    /// </summary>
    private void OnDrawGizmos()
    {
        Gizmos.color = Color.green;

        Gizmos.DrawSphere(transform.position, 0.5f);
    }
}
