using Xunit;

// The engine stand-in's player loop and the program's singletons are process-wide: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
