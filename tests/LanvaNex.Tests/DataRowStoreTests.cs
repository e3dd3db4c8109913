/*
 * Exercises the process-wide DataRowStore singleton, which hands out a Guid key for each added
 * DataRow and can drop every row of that key's DataSet at once. Because the singleton is shared,
 * each test uses its own DataSet.
 */
using System;
using System.Data;
using LanvaNex.Datamanager;
using SWConfigDataSharedLib.Exceptions;
using Xunit;

namespace LanvaNexTests
{
    public class DataRowStoreTests
    {
        private static DataRow NewRow(DataSet ds)
        {
            DataTable t = ds.Tables.Add("T");
            t.Columns.Add("ID", typeof(int));
            return t.Rows.Add(1);
        }

        [Fact]
        public void RowsOfOneDataSetAreRemovedTogether()
        {
            var ds = new DataSet("RowStoreTest");
            DataRow first = NewRow(ds);
            DataRow second = ds.Tables["T"].Rows.Add(2);

            Guid a = DataRowStore.Instance.Add(first);
            Guid b = DataRowStore.Instance.Add(second);
            Assert.Same(second, DataRowStore.Instance[b].dataRow);

            // Removing by the first row's key also deletes the second row, both from its table and
            // from the store, because both rows belong to the same DataSet.
            DataRowStore.Instance.RemoveDataSet(a);

            Assert.Equal(0, ds.Tables["T"].Rows.Count);
            Assert.False(DataRowStore.Instance.Contains(b));
            Assert.Throws<SDBConcurrencyException>(() => DataRowStore.Instance[b]);
        }

        [Fact]
        public void EmptyKeyIsRejected()
        {
            // The empty Guid is refused with UserDbException, whereas a key that was removed
            // throws SDBConcurrencyException.
            Assert.Throws<UserDbException>(() => DataRowStore.Instance[Guid.Empty]);
        }
    }
}
