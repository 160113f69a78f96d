using Xunit;

// The engine stand-in and the game keep static state (the scene, the frame stack, the prefs).
[assembly: CollectionBehavior(DisableTestParallelization = true)]
