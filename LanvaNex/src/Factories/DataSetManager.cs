using System.Data;

namespace LanvaNex.Factories
{
    /// <summary>
    /// Helpers for copying values between DataRow objects.
    /// </summary>
    public class DataSetManager
    {
        /// <summary>
        /// Kopiert den Inhalt der Felder eines DataSet in das DataSet eines Anderen.
        /// </summary>
        /// <param name="sourceRow">DataRow, das Inhalte zur Kopie bereitstellt</param>
        /// <param name="destRow">Ziel, da, was die neuen Inhalte bekommen soll.</param>
        public static void copyContentOfFields(DataRow sourceRow, DataRow destRow)
        {
            // Columns come from the source table; each one must also exist by name in the
            // destination row.
            foreach (DataColumn column in sourceRow.Table.Columns)
            {
                // Read-only columns are skipped because writing to them would throw.
                if (!column.ReadOnly)
                    destRow[column.ColumnName] = sourceRow[column.ColumnName];
            }
        }
    }
}
