using Xunit;

// Each job test plays the game in a process of its own against a server's real-time answers:
// one at a time, so a busy machine doesn't hold an answer back past the player's wait.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
