// In-process tests share the game's statics (event listeners, singletons, saves), so they run one
// at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
