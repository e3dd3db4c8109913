/*
 * Checks that EnumMapper finds the enum type of an int column from its table name and column name,
 * and returns null for columns it does not map.
 */
using System;
using System.Data;
using LanvaNex.Datamanager;
using Xunit;

namespace LanvaNexTests
{
    public class EnumMapperTests
    {
        [Theory]
        [InlineData("Users", "CallPermission", typeof(CallPermission))]
        [InlineData("Port", "MediaEncryptionType", typeof(UserMediaEncryptionType))]
        [InlineData("ChangeLog", "Kind", typeof(KindOfChange))]
        [InlineData("Users", "Name", null)]
        [InlineData("users", "CallPermission", null)]
        public void ColumnTypeComesFromTableAndColumnName(string table, string column, Type expected)
        {
            var dt = new DataTable(table);
            DataColumn col = dt.Columns.Add(column, typeof(int));

            // The table name must match exactly, including case: "users" is not mapped even though
            // "Users" is.
            Assert.Equal(expected, new EnumMapper().getColumnType(col));
        }

        [Fact]
        public void UnknownAreaGivesNoEnums()
        {
            Assert.Empty(new EnumMapper().getEnumTypes("NoSuchArea"));
        }
    }
}
