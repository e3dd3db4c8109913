// The tests start 011's managers and facades as 007 does: they set process-wide state (the database connection
// strings, the presence-manager address, the token-signing certificate), so they run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
