using Xunit;

// The engine stand-in's objects, scenes and frames are process-wide: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
