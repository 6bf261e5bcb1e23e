using System;
using UnityEngine;

/// <summary>
/// Pool-based manager for all pooled effects. The actual implementation of each effect is implemented by its own unique script.
/// </summary>
public class EffectManager : MonoBehaviour
{
    public EffectManager() { } // So Unity can inspect.

    #region Properties/Fields
    /* Singleton Instance */
    public static EffectManager Instance { get; private set; }

    public GameManager GameManager;

    /// <summary>
    /// Slots are indexed by type value minus one, so the first real EffectType must have value 1
    /// and None value 0.
    /// </summary>
    [Tooltip("Must include all EffectTypes and must be in order by their enum value (sorry)")]
    public EffectDefinition[] Effects;
    #endregion

    /* Stores Inactive Effects in a queue so they can be efficiently dequeued. */
    private FixedQueue<Effect>[] inactivePool;

    /* Stores Active Effects in a list to tally inactive running effects. */
    private FixedList<Effect>[] activePool;

    void Awake()
    {
        SetInstanceOrDestroySelf();
        // A second manager has destroyed itself and builds no pools.
        if (Instance != this) return;
        InitPools();
    }

    // Intialize the singleton instance of the ParticleManager or cleans up self.
    void SetInstanceOrDestroySelf()
    {
        // A destroyed previous instance compares equal to null, so it is replaced rather than
        // blocking.
        if (Instance != null)
        {
            Debug.LogWarning("[ParticleManager] Already an instance of ParticleManager in the scene, destroying self...");
            DestroyImmediate(this); // No OnDestroy cleanup should be needed.
            return;
        }

        Instance = this;
    }

    // Initializes pooled particle systems.
    void InitPools()
    {
        // Sized by Effects.Length, so any Type value above that length has no slot.
        this.inactivePool = new FixedQueue<Effect>[Effects.Length];
        this.activePool = new FixedList<Effect>[Effects.Length];

        for (int i = 0; i < Effects.Length; i++)
        {
            EffectDefinition particleSystem = Effects[i];
            // Type value 3 lands in slot 2. Two definitions with the same Type overwrite the slot,
            // and a type with none leaves it null.
            int typeIndex = GetTypeIndex(particleSystem.Type);

            // Capacity equals PoolSize, matching the number of instances created below.
            inactivePool[typeIndex] = new FixedQueue<Effect>((uint)particleSystem.PoolSize);
            activePool[typeIndex] = new FixedList<Effect>((uint)particleSystem.PoolSize);

            // Names come from i + 1, not from Type, so they match only when Effects[i].Type equals
            // i + 1.
            string particlePoolName = Enum.GetName(typeof(EffectType), i + 1);

            for (int j = 0; j < particleSystem.PoolSize; j++)
            {
                Effect instance = Instantiate(particleSystem.EffectPrefab);

                // Ensure correct cloned positioning / scaling post-parent set.
                Vector3 localScale = instance.transform.localScale;
                // SetParent keeps world transforms, shrinking local scale under a scaled parent: a
                // parent at scale 2 would turn local 1 into 0.5.
                Vector3 position = instance.transform.position;

                if (particleSystem.Parent != null)
                {
                    instance.transform.SetParent(particleSystem.Parent);
                }
                else
                {
                    instance.transform.SetParent(transform);
                }

                // Restores the prefab's local scale, so under that parent the effect shows at
                // world scale 2.
                instance.transform.localScale = localScale;
                instance.transform.position = position;

                instance.name = "[" + particlePoolName + "] Pooled Particle System";

                // Kept inactive so it stays hidden and idle until spawned.
                instance.gameObject.SetActive(false);

                inactivePool[typeIndex].Enqueue(instance);
            }
        }
    }

    /// <summary>
    /// Spawn an inactive effect from the pool of effects which matches the provided type.
    /// </summary>
    /// <param name="type"> The type of effect to spawn. There should be one prefab for each type to represent its visual effect.</param>
    /// <param name="settings"> The settings to initialize the effect with.</param>
    public void SpawnEffect(EffectType type, EffectSettings settings = null)
    {
        // Spawns at the world origin (0, 0, 0).
        this.SpawnEffect(type, new Vector3(), settings);
    }

    public void SpawnEffect(EffectType type, Vector3 position, EffectSettings settings = null)
    {
        // None is dropped silently here; GetInactiveEffect would log an error for it.
        if (type == EffectType.None)
            return; // Don't bother spawning an effect with this type. Sensible default.

        Effect effect = GetInactiveEffect(type);

        // An exhausted or invalid pool drops the spawn; no extra instance is ever created.
        if (effect == null)
            return;

        /* Initialize the particle system and dequeue it from the inactive pool. */
        effect.Initialize(position, settings);
        // Activated after Initialize so the effect is already in place when it turns on and a
        // play-on-awake system starts there.
        effect.gameObject.SetActive(true);
        activePool[GetTypeIndex(type)].Add(effect);
    }

    /* Watch the running particle systems and check if they're no longer running. */
    void Update()
    {
        for (int i = 0; i < activePool.Length; i++)
        {
            for (int j = 0; j < activePool[i].Elements; j++)
            {
                if (activePool[i][j].IsFinished)
                {
                    Effect inactiveEffect = activePool[i].RemoveAt(j);
                    inactiveEffect.gameObject.SetActive(false);
                    // Deactivated before re-queuing so an idle pooled effect is never visible.
                    inactivePool[i].Enqueue(inactiveEffect);
                }
            }
        }
    }

    //~~~~~~~~~~~~~ Private Methods ~~~~~~~~~~~~~//

    // Try to return an inactive particle system from the respective inactive pool.
    Effect GetInactiveEffect(EffectType type)
    {
        // Repeated here for callers that skip SpawnEffect's check.
        if (type == EffectType.None)
        {
            Debug.LogError("[EffectManager] Attempt to get inactive effect of type \"None\"");
            return null;
        }

        int effectTypeIndex = GetTypeIndex(type);

        if (effectTypeIndex >= inactivePool.Length)
        {
            Debug.LogErrorFormat("[EffectMananager] Invalid effect type index of {0} returned for effect type {1}",
                effectTypeIndex, System.Enum.GetName(typeof(EffectType), type));
            return null;
        }

        // Empty means all PoolSize instances are active; the request is dropped with a warning.
        if (inactivePool[effectTypeIndex].Elements == 0)
        {
            Debug.LogWarningFormat("[EffectManager] Attempt to get an inactive effect, but effect pool for effect type {0} is empty!",
                System.Enum.GetName(typeof(EffectType), type));
            return null;
        }

        return inactivePool[effectTypeIndex].Dequeue();
    }

    /// <summary>
    /// Value 1 maps to slot 0; None (0) would map to -1, which is why it is filtered first.
    /// </summary>
    int GetTypeIndex(EffectType type) { return (int)type - 1; }
}
