namespace RenviLix.Server
{
    /// <summary>
    /// Accounting items of a report that get extra handling. The report names an item by the Name
    /// of its AccountItemType row, which is the member's name here.
    /// </summary>
    public enum AccountingPositionType
    {
        /// <summary>The devices counted per day; the report adds the devices without basic functionality.</summary>
        AccountingPositionDevice
    }
}
