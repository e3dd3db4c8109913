using Xunit;

// Effort builds its row types at run time; under Mono that is not safe from parallel tests.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
