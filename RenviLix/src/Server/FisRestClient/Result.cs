namespace RenviLix.Server.FisRestClient
{
    /// <summary>
    /// Value object representing either a success or a failure.
    /// </summary>
    public enum Result
    {
        /// <summary>
        /// Succeeded is the default value, 0, so an uninitialized Result reads as success.
        /// </summary>
        Succeeded,
        Failure
    }
}
