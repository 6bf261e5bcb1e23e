/*
 * Manages the level's world objects: buildings that act as targets, collectible spawners kept near
 * a minimum count, and destructible props the player can knock over. Initialize does the setup
 * once: it builds the table of spawner pairs, spawns the first collectibles, initializes buildings
 * and destructibles, and subscribes to game reset and plate delivery. Each frame, Update animates
 * every hit destructible (blink, slide, spin, respawn) and then the active target building. Other
 * code picks targets through the GetRandomTarget overloads, reports pickups through
 * OnCollectibleCollected, and calls HitDestructible with the player's position, using its return
 * value as a speed multiplier. PopulateBuildingsArray and PopulateCollectibleSpawnerArray fill the
 * serialized arrays from the scene.
 */
using System;
using System.Collections.Generic;
using CyleBex;
using CyleBex.Events;
using CyleBex.Utility;
using UnityEngine;
using Random = UnityEngine.Random;

public class World : InitializableSingletonMB<World>
{
    [Header("Buildings")]
    [SerializeField] public Building[] Buildings;
    [Tooltip("How much the building scales up during target animation, relative to original scale")]
    public Vector3 AnimScaleAmount;
    [Tooltip("Maximum flash amount during target animation")]
    [Range(0f, 1f)] public float AnimFlashAmount;

    /// <summary>
    /// The building that UpdateBuildings animates each frame; SetActiveTarget is the only code that
    /// replaces it.
    /// </summary>
    private Building activeTarget;

    [Header("Collectibles")]
    public CollectibleSpawner[] CollectibleSpawners;
    /// <summary>
    /// Holds one entry per unordered pair of spawners; InitCollectibles fills it and
    /// IsSpawnerNearOtherActive scans it to keep new collectibles apart.
    /// </summary>
    private TransformDistance[] spawnerDistances;
    [Tooltip("Number of collectibles to keep spawned in the world")]
    public int MinSpawnedCollectibles;
    [Tooltip("Minimum distance between spawned collectibles")]
    public float MinDistBetweenCollectibles;
    /// <summary>
    /// Live collectible count, raised only when SpawnRandomCollectible actually spawns and lowered
    /// by OnCollectibleCollected.
    /// </summary>
    private int spawnedCollectibles;

    [Header("Destructibles")]
    public DestructibleData[] Destructibles;

    [Tooltip("The sound effect played when the destructible is hit")]
    public PooledAudioResourceBase DestructibleHitSoundEffect;

    [Tooltip("The type of particle effect to play when this destructible is hit")]
    public EffectType DestructibleHitEffect;

    [Tooltip("The settings the hit effect takes, if any")]
    public EffectSettings DestructibleHitEffectSettings;

    public ScreenshakeParams DestructibleScreenShakeParams;

    [Tooltip("Speed of the animation")]
    public float AnimSpeed = 1.0f;
    
    [Tooltip("How much the destructable reduces the player's speed.")]
    public float DestructibleSpeedModifier = 0.6f;

    [Tooltip("How fast the object moves when hit.")]
    public float DestructibleSlideStartVeloMin = 8.0f;
    /// <summary>
    /// Upper bound of the random slide speed drawn in HitDestructible.
    /// </summary>
    public float DestructibleSlideStartVeloMax = 10.0f;

    [Tooltip("How quickly the object slows down after being hit.")]
    public float DestructibleSlideDecel = 25.0f;

    [Tooltip("How fast the object rotates when hit.")]
    public float DestructibleRotSpeedMin = 60.0f;
    /// <summary>
    /// Upper bound of the random spin, in degrees per second about z, drawn in HitDestructible.
    /// </summary>
    public float DestructibleRotSpeedMax = 80.0f;

    [Tooltip("How quickly the object stops rotating.")]
    public float DestructibleRotDecel = 80.0f;

    [Tooltip("How quickly the object blinks after being hit.")]
    public float DestructibleBlinkLength = 0.28f;

    [Tooltip("How long the object remains blinking after being hit")]
    public float DestructibleBlinkDuration = 3.0f;

    [Tooltip("How long until the destructible respawns")]
    public float DestructibleRespawnDelay = 1.0f;

    [Tooltip("How far the player must be from this destructible for it to respawn")]
    public float DestructibleMinRespawnDist = 10.0f;

    public override void Initialize()
    {
        // Returns early once initialized, so the listeners below are not registered twice.
        if (IsInitialized) return;
        base.Initialize();
        // Empty arrays are only logged; setup still runs with them.
        if (Buildings.Length == 0) Debug.LogError($"Building array is empty! (Did you forget to populate it?)");
        if (CollectibleSpawners.Length == 0) Debug.LogError($"Spawners array is empty! (Did you forget to populate it?)");
        if (Destructibles.Length == 0) Debug.LogError($"Destructibles array is empty! (Did you forget to populate it?)");
        InitCollectibles();
        InitBuildings();
        InitDestructibles();
        AddEventListeners();
    }

    private void Update()
    {
        UpdateDestructibles();
        UpdateBuildings();
    }

    private void AddEventListeners()
    {
        EventDispatcher.AddListener<GameResetEvent>(Event_OnGameReset);
    }

    private void Event_OnGameReset(GameResetEvent e)
    {
        // A reset restores every destructible, hit or not, and leaves collectibles and buildings
        // as they are.
        ResetDestructibles();
    }
    
    private void UpdateBuildings()
    {
        activeTarget.Animate(AnimScaleAmount, AnimFlashAmount, AnimSpeed);
    }

    public void PopulateBuildingsArray()
    {
        Transform[] targetZoneTransforms = FindAllChildrenWithTag("Target Zone", transform);
        // The array is rebuilt with one slot per tagged zone, so a zone without a Building
        // ancestor keeps a default slot and triggers the warning below.
        Buildings = new Building[targetZoneTransforms.Length];

        for (int i = 0; i < targetZoneTransforms.Length; i++)
        {
            Transform parent = targetZoneTransforms[i].parent;

            // Walks up through the ancestors until one is tagged Building or the top of the
            // hierarchy is passed. The walk can go above this object's own transform.
            for (int j = 1; ; j++)
            {
                if (parent == null) break;

                if (parent.CompareTag("Building"))
                {
                    Buildings[i] = new Building(parent, targetZoneTransforms[i]);
                    break;
                }
                else
                {
                    parent = parent.parent;
                }
            }

            if (Buildings[i] == default)
            {
                Debug.LogWarning($"[World] Could not find a building for target zone!", targetZoneTransforms[i]);
            }
        }
    }

    private void InitBuildings()
    {
        for (int i = 0; i < Buildings.Length; i++)
        {
            Buildings[i].Initialize();
        }
    }

    public void SetActiveTarget(Building targetBuilding)
    {
        // The old target is deactivated before the new one is activated, so through this method
        // only one building is active at a time.
        activeTarget.DeactivateTarget();
        activeTarget = targetBuilding;
        activeTarget.ActivateTarget();
    }

    public Building GetRandomTarget()
    {
        // Try x times to pick a random target
        for (int i = 0; i < 400; i++)
        {
            int index = Random.Range(0, Buildings.Length);
            Building b = Buildings[index];
            
            if (b.TargetZone != null)
            {
                return b;
            }

            Debug.LogWarningFormat("[World](GetRandomTarget) Found a null reference in the targets array at position {0}, try repopulating the array to fix this warning.", index);
        }

        Debug.LogError($"[World](GetRandomTarget) Couldn't find any target zone! Only something very wrong could cause this.");
        return default;
    }

    public Building GetRandomTarget(Building excluding)
    {
        // Draws from the overload above until the pick differs from excluding. With a single
        // building that is also excluded, all 400 tries fail and default is returned.
        for (int i = 0; i < 400; i++)
        {
            Building b = GetRandomTarget();
            if (b != excluding) return b;
        }

        Debug.LogError($"[World](GetRandomTarget) Couldn't find any target zone! Only something very wrong could cause this.");
        return default;
    }

    public Building GetRandomTarget(float dist, Vector3 pos, Building excluding = default, int attempts = 0)
    {
        // Using the squared radius avoids a square root per check; the test below requires a
        // distance strictly less than dist.
        float distSq = Mathf.Pow(dist, 2);

        for (int i = 0; i < 400; i++)
        {
            Building b = GetRandomTarget(excluding);

            if ((b.TargetZone.position - pos).sqrMagnitude < distSq)
            {
                return b;
            }
        }

        // Widens the radius by 8 for up to five more rounds. For example, dist 20 tries 20, 28,
        // 36, 44, 52 and 60 before returning default, and each round makes up to 400 picks that
        // may themselves retry.
        if (attempts < 5)
        {
            Debug.LogWarning($"[World](GetRandomBuilding) Could not find a building within provided parameters! Expanding search until I find one...");
            return GetRandomTarget(dist + 8.0f, pos, excluding, attempts + 1);
        }

        Debug.LogError($"[World](GetRandomBuilding) Could not find a building within provided parameters! Can not continue expanding search, returning null.");
        return default;
    }

    private void InitCollectibles()
    {
        // Init spawners
        for (int i = 0; i < CollectibleSpawners.Length; i++)
        {
            CollectibleSpawners[i].Init();
        }

        // Create array of distances from one spawner to all the others
        int size = MathHelper.Fact(CollectibleSpawners.Length - 1);
        spawnerDistances = new TransformDistance[size];

        int index = 0;
        for (int i = 0; i < CollectibleSpawners.Length; i++)
        {
            // Starting j at i + 1 records each pair once and never pairs a spawner with itself.
            for (int j = i + 1; j < CollectibleSpawners.Length; j++)
            {
                spawnerDistances[index] = new TransformDistance(
                    CollectibleSpawners[i].transform,
                    CollectibleSpawners[j].transform
                );

                index++;
            }
        }

        // Re-check number of spawned collectibles when
        // player delivers plate
        EventDispatcher.AddListener<PlateDeliveredEvent>((PlateDeliveredEvent e) =>
        {
            RepopulateCollectibles();
        });

        // Populate initial collectibles
        RepopulateCollectibles();
    }

    public void OnCollectibleCollected(CollectibleSpawner spawner)
    {
        // Only the count changes; no replacement spawns until RepopulateCollectibles runs again.
        spawnedCollectibles--;
    }

    private void RepopulateCollectibles()
    {
        // Spawns one collectible at a time up to MinSpawnedCollectibles and stops as soon as an
        // attempt adds nothing. For example, with a minimum of 5 but only 3 spawners far enough
        // apart, the loop ends at 3 instead of spinning.
        while (spawnedCollectibles < MinSpawnedCollectibles)
        {
            int previousCount = spawnedCollectibles;
            SpawnRandomCollectible();
            if (spawnedCollectibles == previousCount) break;
        }
    }

    public void PopulateCollectibleSpawnerArray()
    {
        // Replaces the array with every active CollectibleSpawner in the loaded scenes, not only
        // those under this object.
        CollectibleSpawners = FindObjectsOfType<CollectibleSpawner>();
    }

    private CollectibleSpawner GetRandomCollectibleSpawner(float distFromActive, CollectibleSpawner excluding = null)
    {
        // The <= bound gives 401 draws. A spawner qualifies when it is not excluded, holds no
        // collectible and has no neighbour with an active collectible within distFromActive.
        for (int i = 0; i <= 400; i++)
        {
            int randIndex = Random.Range(0, CollectibleSpawners.Length);

            if ((CollectibleSpawners[randIndex] != excluding)
                && !CollectibleSpawners[randIndex].HasActiveCollectible
                && !IsSpawnerNearOtherActive(CollectibleSpawners[randIndex], distFromActive))
            {
                return CollectibleSpawners[randIndex];
            }
        }

        // Returns null once every draw has failed; SpawnRandomCollectible treats null as no spawn.
        Debug.LogError($"[World] Could not get a new random collectible spawner! Is there more than one collectible in the world?");
        return null;
    }

    private bool IsSpawnerNearOtherActive(CollectibleSpawner spawner, float minDist)
    {
        // Find spawner that the given spawner would be closest to at the min dist value
        for (int i = 0; i < spawnerDistances.Length; i++)
        {
            // Checks only pairs that include this spawner and lie within minDist, inclusive, using
            // the float cast of a pair as its distance. Any other end that holds an active
            // collectible makes this spawner too close.
            if (spawnerDistances[i].HasTransform(spawner.transform) && (float)spawnerDistances[i] <= minDist)
            {
                CollectibleSpawner other = spawnerDistances[i].GetOtherTransform(spawner.transform).GetComponent<CollectibleSpawner>();

                if (other.HasActiveCollectible)
                {
                    return true;
                }
            }
        }

        return false;
    }

    private void SpawnRandomCollectible(CollectibleSpawner excluding = null)
    {
        var spawner = GetRandomCollectibleSpawner(MinDistBetweenCollectibles, excluding);

        // The count rises only on an actual spawn, which lets RepopulateCollectibles detect a
        // failed attempt.
        if (spawner != null)
        {
            spawner.Spawn();
            spawnedCollectibles++;
        }
    }

    private void InitDestructibles()
    {
        for (int i = 0; i < Destructibles.Length; i++)
        {
            // The original pose is captured once at startup. Reset, the respawn distance test, the
            // hit direction and the effect position all use it.
            Destructibles[i].OriginalPosition = Destructibles[i].Transform.position;
            Destructibles[i].OriginalRotation = Destructibles[i].Transform.rotation;

            // All three timers are made here and restarted with Reset on every hit.
            Destructibles[i].RespawnTimer = Timer.Start(DestructibleRespawnDelay);
            Destructibles[i].BlinkTimer = Timer.Start(DestructibleBlinkLength);
            Destructibles[i].BlinkDurationTimer = Timer.Start(DestructibleBlinkDuration);
        }
    }

    private void ResetDestructibles()
    {
        for (int i = 0; i < Destructibles.Length; i++)
        {
            ResetDestructible(i);
        }
    }

    private void ResetDestructible(int i)
    {
        // Restores pose, visibility and collider. Velocity and Rotation are left as they are; they
        // are ignored while IsHit is false and overwritten by the next hit.
        Destructibles[i].IsHit = false;
        Destructibles[i].Transform.position = Destructibles[i].OriginalPosition;
        Destructibles[i].Transform.rotation = Destructibles[i].OriginalRotation;
        Destructibles[i].Renderer.enabled = true;
        Destructibles[i].Collider.enabled = true;

        if (Destructibles[i].SwapModels != null)
        {
            Destructibles[i].SwapModels.ResetModel();
        }
    }

    private void UpdateDestructibles()
    {
        for (int i = 0; i < Destructibles.Length; i++)
        {
            // Only hit destructibles animate; the others cost one check each.
            if (Destructibles[i].IsHit)
            {
                // Handle blinking
                if (Destructibles[i].BlinkDurationTimer.Update() && Destructibles[i].Renderer.enabled)
                {
                    // Once done blinking, set mesh to be invisible
                    Destructibles[i].Renderer.enabled = false;
                }
                // If blink duration is still going...
                else if (!Destructibles[i].BlinkDurationTimer.IsFinished)
                {
                    // ...toggle the renderer every blinkLength
                    if (Destructibles[i].BlinkTimer.Update())
                    {
                        // BlinkDurationTimer.Update runs every frame in the first condition, so
                        // the duration keeps counting. When it ends the mesh is hidden, and if a
                        // toggle had already hidden it, it stays hidden. With the defaults of 0.28
                        // and 3.0 the mesh flips about 10 times.
                        Destructibles[i].Renderer.enabled = !Destructibles[i].Renderer.enabled;
                        // Restarting the blink timer puts the next toggle one blink length later.
                        Destructibles[i].BlinkTimer.Reset();
                    }
                }

                // Handle sliding
                if (Destructibles[i].Velocity > 0.0f)
                {
                    // Speed falls linearly and is clamped at 0. With the defaults, a start speed
                    // of 8 to 10 stops after 0.32 to 0.4 s, having moved about 1.3 to 2 units.
                    Destructibles[i].Velocity -= DestructibleSlideDecel * Time.deltaTime;

                    if (Destructibles[i].Velocity < 0.0f) Destructibles[i].Velocity = 0.0f;

                    Destructibles[i].Transform.position += (Vector3)(Destructibles[i].Velocity * Time.deltaTime * Destructibles[i].Direction);
                }

                // Handle rotating
                if (Destructibles[i].Rotation > 0.0f)
                {
                    // Rotation is positive inside this block, so the sign term is -1 and the spin
                    // loses DestructibleRotDecel per second. It is lowered before it is applied,
                    // and the block stops running once it reaches zero or below. Default spins of
                    // 60 to 80 stop within 0.75 to 1 s.
                    Destructibles[i].LastRotation = Destructibles[i].Rotation;
                    var rotAmount = DestructibleRotDecel * Time.deltaTime;
                    Destructibles[i].Rotation += rotAmount * -Mathf.Sign(Destructibles[i].LastRotation);
                    Destructibles[i].Transform.rotation *= Quaternion.Euler(0f, 0f, Destructibles[i].Rotation * Time.deltaTime);
                }
                
                // Handle respawning
                if (Destructibles[i].RespawnTimer.Update()
                    && IsPlayerWithinDistance(Destructibles[i].OriginalPosition, DestructibleMinRespawnDist))
                {
                    // A respawn needs the delay to have passed and IsPlayerWithinDistance to
                    // return true. With the defaults (1 s delay, 3 s blink), a respawn can end the
                    // blink early.
                    ResetDestructible(i);
                }
            }
        }
    }

    private bool IsPlayerWithinDistance(Vector2 position, float distance)
    {
        // The comparison is in 2D with z dropped, and squared, so no square root is taken.
        float distSqr = (position - (Vector2)GameManager.Instance.Player.transform.position).sqrMagnitude;
        float allowedDistSqr = distance * distance;

        // True when the player is at or beyond distance. For example, distance 10 with the player
        // 12 away gives 100 <= 144, which is true.
        return allowedDistSqr <= distSqr;
    }

    private int GetDestructibleID(Transform destructible)
    {
        // Linear search by reference; logs and returns -1 when the transform is not listed.
        for (int i = 0; i < Destructibles.Length; i++)
        {
            if (destructible == Destructibles[i].Transform)
            {
                return i;
            }
        }

        Debug.LogError("Couldn't find destructible from this transform!", destructible);
        return -1;
    }

    public float HitDestructible(Transform destructible, Vector2 playerPos)
    {
        int index = GetDestructibleID(destructible);

        // Only the first hit counts until the prop resets; later hits return 1, meaning no
        // slowdown.
        if (!Destructibles[index].IsHit)
        {
            Destructibles[index].IsHit = true;
            // Disabling the collider stops further contacts until ResetDestructible turns it back
            // on.
            Destructibles[index].Collider.enabled = false;
            // Restarting the timers makes blinking and respawn count from this hit.
            Destructibles[index].RespawnTimer.Reset();
            Destructibles[index].BlinkDurationTimer.Reset();
            Destructibles[index].BlinkTimer.Reset();

            if (Destructibles[index].SwapModels != null)
            {
                Destructibles[index].SwapModels.Swap();
            }

            Destructibles[index].Velocity = Random.Range(DestructibleSlideStartVeloMin, DestructibleSlideStartVeloMax);
            // The prop is pushed away from the player, measured from its original position. If the
            // player stands exactly there, normalized gives zero and the prop does not slide.
            Destructibles[index].Direction = ((Vector2)Destructibles[index].OriginalPosition - playerPos).normalized;
            Destructibles[index].Rotation = Random.Range(DestructibleRotSpeedMin, DestructibleRotSpeedMax);

            if (DestructibleHitSoundEffect != null)
            {
                // Fire-and-forget: no handle is kept, and a busy pool gives up its longest-playing
                // sound.
                AudioManager.Instance.PlayOneShot(DestructibleHitSoundEffect, 1f, 1f, 0f);
            }

            if (DestructibleHitEffect != EffectType.None)
            {
                // The effect spawns at the original position, not the current one.
                EffectManager.Instance.SpawnEffect(
                    DestructibleHitEffect,
                    Destructibles[index].OriginalPosition,
                    DestructibleHitEffectSettings);
            }

            EventDispatcher.Dispatch(ScreenshakeEvent.GetCached(DestructibleScreenShakeParams));

            // For this first hit the caller receives the speed multiplier, 0.6 by default.
            return DestructibleSpeedModifier;
        }

        return 1.0f;
    }

    private Transform[] FindAllChildrenWithTag(string tag, Transform root)
    {
        List<Transform> tList = new List<Transform>();
        // Searches depth-first: a tagged child is added and its own children are not searched,
        // while untagged children are searched recursively. root itself is never tested.
        foreach (Transform child in root)
        {
            if (child.CompareTag(tag))
            {
                tList.Add(child);
            }
            else
            {
                tList.AddRange(FindAllChildrenWithTag(tag, child));
            }
        }

        return tList.ToArray();
    }
}
