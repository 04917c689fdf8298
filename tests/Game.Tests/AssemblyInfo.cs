using Xunit;

// The game keeps static singletons (`self`): the tests share one world and run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
