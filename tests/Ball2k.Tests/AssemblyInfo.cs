using Xunit;

// The engine stand-in and the game keep global state (scene, PlayerPrefs, static model flags): one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
