using Xunit;

// The tests share the registry, files and processes.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
