namespace IpPbx.Configuration.Model.Entities
{
    /// <summary>Number of rows the row cache holds for one kind of DataSet.</summary>
    public class RowStoreTelemetryEntry
    {
        /// <summary>Type name of the DataSet.</summary>
        public string Name { get; set; }

        public long TotalValue { get; set; }
    }
}
