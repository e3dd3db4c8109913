// The tracing test attaches a listener to the process-wide trace; tests run one at a time so no
// other test writes into its file meanwhile.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
