using System.ServiceModel;

namespace RenviLix.WebServices.Interfaces
{
    /// <summary>
    /// Service contract that provisioning SDC provider must implement in order
    /// to produce accounting reports.
    /// </summary>
    [ServiceContract(ProtectionLevel = System.Net.Security.ProtectionLevel.None)]
    public interface ISDCProviderFacade
    {
        /// <summary>
        /// Returns version of SDC provider WCF service interface's package in 
        /// one of the two formats: 
        ///     "BinaryRevision r1234"  or 
        ///     "OfficialBuild 1.23.45"
        /// </summary>
        [OperationContract]
        string GetVersion();

        /// <summary>
        /// Requests accounting report data for specific day.
        /// </summary>
        /// <param name="year">(optional) specifies which year to get accounting report for. Defaults to the year of day before current day, i.e. day for which accounting should be generated.</param>
        /// <param name="month">(optional) specifies which month to get accounting report for. Defaults to the month of day before current day, i.e. day for which accounting should be generated.</param>
        /// <param name="day">(optional) specifies which day to get accounting report for. Defaults to day before current day, i.e. day for which accounting should be generated.</param>
        /// <param name="xmlReport">out parameter, contains accounting report in XML format.</param>
        /// <param name="errorMessage">out parameter, contains error message or empty string: if report generation was success, must be empty string, otherwize - report could not be retrieved, and 'errorMessage' must describe why.</param>
        /// <returns>returns true if report was created and false - if not</returns>
        [OperationContract]
        bool GetSnapshotReport(string ipPbxUserName, string ipPbxPassword, int year, int month, int day, out string xmlReport, out string errorMessage);

        /// <param name="containerNames">out parameter, a string array of all container names known to IpPbx</param>
        /// <param name="errorMessage">out parameter, an errorMessage (string.Empty if no error)</param>
        [OperationContract]
        bool GetActiveContainerNames(string ipPbxUserName, string ipPbxPassword, out string[] containerNames, out string errorMessage);

        /// <param name="containerKnown">out parameter, true if container with given name is known to IpPbx</param>
        /// <param name="errorMessage">out parameter, an errorMessage (string.Empty if no error)</param>
        [OperationContract]
        bool IsContainerKnown(string ipPbxUserName, string ipPbxPassword, string containerName, out bool containerKnown, out string errorMessage);

        /// <param name="xmlSummary">out parameter, a XML summary of the container containing all sorts of information</param>
        /// <param name="errorMessage">out parameter, an errorMessage (string.Empty if no error)</param>
        [OperationContract]
        bool GetContainerSummary(string ipPbxUserName, string ipPbxPassword, string containerName, out string xmlSummary, out string errorMessage);

        /// <param name="currentUserCountInProfile">out parameter, current number of users using feature profile; 
        /// 0xffff if the feature is not enabled</param>
        /// <param name="errorMessage">out parameter, an errorMessage (string.Empty if no error)</param>
        [OperationContract]
        bool GetCurrentUserCountForFeatureProfile(string ipPbxUserName, string ipPbxPassword, string containerName, string profileName, out int currentUserCountInProfile, out string errorMessage);

        /// <summary>
        /// Here, as in all operations of this contract, a false result means errorMessage holds the
        /// reason, and the out value then counts for nothing.
        /// </summary>
        [OperationContract]
        bool GetMaxUserWithFeatureProfile(string ipPbxUserName, string ipPbxPassword, string containerName, string profileName, out int maxUsersWithProfile, out string errorMessage);

        /// <summary>
        /// Credentials go in plain parameters on every call, and the contract asks for no
        /// protection, so the binding alone decides whether they are encrypted.
        /// </summary>
        [OperationContract]
        bool SetMaxUserWithFeatureProfile(string ipPbxUserName, string ipPbxPassword, string containerName, string profileName, int maxUsersWithProfile, out string errorMessage);

        /// <summary>
        /// The count is meant to be compared with GetMaxConferenceRooms for the same container.
        /// </summary>
        [OperationContract]
        bool GetCurrentConferenceRoomCount(string ipPbxUserName, string ipPbxPassword, string containerName, out int currentConferenceRoomCount, out string errorMessage);

        /// <summary>
        /// Read counterpart of SetMaxConferenceRooms; a false result means maxConferenceRooms
        /// carries no value.
        /// </summary>
        [OperationContract]
        bool GetMaxConferenceRooms(string ipPbxUserName, string ipPbxPassword, string containerName, out int maxConferenceRooms, out string errorMessage);

        /// <summary>
        /// As with every operation in this contract, there is no FaultContract; failures are meant
        /// to be reported through the bool and errorMessage.
        /// </summary>
        [OperationContract]
        bool SetMaxConferenceRooms(string ipPbxUserName, string ipPbxPassword, string containerName, int maxConferenceRooms, out string errorMessage);

        /// <summary>
        /// The names it returns are meant as the profileName arguments for the feature-profile
        /// calls above.
        /// </summary>
        [OperationContract]
        bool GetFeatureProfileNames(string ipPbxUserName, string ipPbxPassword, string containerName, out string[] featureProfileNames, out string errorMessage);
    }
}
