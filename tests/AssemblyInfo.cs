using Xunit;

// Every test shares the one stand-in of the native libraries loaded in this process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
