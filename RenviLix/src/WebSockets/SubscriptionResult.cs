namespace RenviLix.WebSockets
{
    /// <summary>
    /// The data of the SubscriptionSucceeded push notification: the web client learns that its
    /// session is authenticated and which user it now receives notifications for.
    /// </summary>
    public class SubscriptionResult
    {
        public bool Succeeded { get; set; }

        public int UserId { get; set; }

        public string Message { get; set; }
    }
}
