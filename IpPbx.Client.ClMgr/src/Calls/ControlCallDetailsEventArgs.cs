namespace IpPbx.Client.ClMgr.Calls
{
    /// <summary>
    /// Control Call Details event arguments
    /// </summary>
    public class ControlCallDetailsEventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ControlCallDetailsEventArgs"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="number">The number.</param>
        /// <param name="employeeId">Employee identifier.</param>
        /// <param name="siteId">The site id.</param>
        /// <param name="dialedNumber">The dialed number.</param>
        public ControlCallDetailsEventArgs(string name, string number, int employeeId, int siteId, string dialedNumber = null)
        {
            this.Name = name;
            this.Number = number;
            this.EmployeeId = employeeId;
            this.SiteId = siteId;
            // The dialed number is set only when the line's acknowledged dial string differs from
            // the peer number.
            this.DialedNumber = dialedNumber;
        }

        /// <summary>
        /// Gets the employee identifier.
        /// </summary>
        /// <value>
        /// The employee identifier.
        /// </value>
        public int EmployeeId { get; private set; }

        /// <summary>
        /// Gets the name of the remote caller or callee.
        /// </summary>
        /// <value>
        /// The name of the remote caller or callee.
        /// </value>
        public string Name { get; private set; }

        /// <summary>
        /// Gets the number of the remote caller or callee.
        /// </summary>
        /// <value>
        /// The number of the remote caller or callee.
        /// </value>
        public string Number { get; private set; }

        /// <summary>
        /// Gets the number which has been dialed.
        /// </summary>
        /// <value>
        /// The number which has been dialed.
        /// </value>
        public string DialedNumber { get; private set; }

        /// <summary>
        /// Gets the site identifier.
        /// </summary>
        /// <value>
        /// The site identifier.
        /// </value>
        public int SiteId { get; private set; }
    }
}
