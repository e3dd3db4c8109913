// The tests start RenviLix's managers and facades as ConfigDataStoreService does: they set process-wide state (the database connection
// strings, the presence-manager address, the token-signing certificate), so they run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
[assembly: RenviLix.Tests.NoAmbientTransaction]

namespace RenviLix.Tests
{
    /// <summary>
    /// Under Mono a thread that opens a net.tcp ServiceHost is left with an ambient transaction of Mono's WCF (a
    /// thread-static field of System.Transactions); once its scope is complete, every later SqlConnection.Open on
    /// that thread fails with "The current TransactionScope is already complete" instead of reaching its server.
    /// xUnit runs the tests on threads it reuses, so each test starts and ends with none on its thread.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Assembly)]
    public sealed class NoAmbientTransaction : Xunit.Sdk.BeforeAfterTestAttribute
    {
        static readonly System.Reflection.FieldInfo Ambient = typeof(System.Transactions.Transaction).GetField("ambient",
            System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic);

        public override void Before(System.Reflection.MethodInfo methodUnderTest) => Ambient?.SetValue(null, null);
        public override void After(System.Reflection.MethodInfo methodUnderTest) => Ambient?.SetValue(null, null);
    }
}
