using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using SWConfigDataSharedLib.Exceptions;

namespace LanvaNex.Datamanager
{
    /// <summary>
    /// Data manager of the users' CTI settings (table CtiSettings of <see cref="DataSetCtiSettings"/>,
    /// one row per user): the controlled number and the 3pcc flags. A controlled number belongs
    /// to one user only: saving it takes it from every other user who held it.
    /// </summary>
    public partial class DMCtiSettings : Component
    {
        /// <summary> the database connection manager.
        /// </summary>
        protected ConnectionManager connectionManager;

        private IContainer components = null;

        public DMCtiSettings()
        {
            InitializeComponent();
            connectionManager = new ConnectionManager(ref this.sqlConnection1);
        }

        public DMCtiSettings(string connectionString)
        {
            InitializeComponent();
            connectionManager = new ConnectionManager(ref this.sqlConnection1, connectionString);
        }

        public DMCtiSettings(IContainer container)
        {
            container.Add(this);
            InitializeComponent();
            connectionManager = new ConnectionManager(ref this.sqlConnection1);
        }

        /// <summary>Fills the CTI settings of the user.</summary>
        public void fillDataSetCtiSetting(ref DataSetCtiSettings ds, int UserID)
        {
            this.sqlDataAdapterCtiSettingsByUserID.SelectCommand.Parameters["@UserID"].Value = UserID;
            DMAdapters.Fill(connectionManager, ds, this.sqlDataAdapterCtiSettingsByUserID);
        }

        /// <summary>
        /// Writes the DataSet's changes in one transaction. The controlled number of each added or
        /// changed row (by its searchable form) is first cleared at every other user holding it;
        /// those users' IDs are added to duplicateUsers.
        /// </summary>
        public void UpdateDataSet(DataSetCtiSettings ds, ref List<int> duplicateUsers)
        {
            if (duplicateUsers == null)
                duplicateUsers = new List<int>();
            try
            {
                connectionManager.open();
                connectionManager.beginTransaction();
                connectionManager.registerTransactionConnection(this.sqlDataAdapterCtiSettings);
                connectionManager.registerTransactionConnection(this.sqlCommandGetDuplicateUsers);
                connectionManager.registerTransactionConnection(this.sqlCommandRemoveDuplicates);

                foreach (DataRow row in ds.CtiSettings.Rows)
                {
                    if ((row.RowState != DataRowState.Added && row.RowState != DataRowState.Modified) || row.IsNull("SearchControlledNumber"))
                        continue;
                    string number = (string)row["SearchControlledNumber"];
                    if (number.Length == 0)
                        continue;
                    foreach (SqlCommand command in new[] { this.sqlCommandGetDuplicateUsers, this.sqlCommandRemoveDuplicates })
                    {
                        command.Parameters["@SearchControlledNumber"].Value = number;
                        command.Parameters["@UserID"].Value = row["UserID"];
                    }
                    using (SqlDataReader reader = this.sqlCommandGetDuplicateUsers.ExecuteReader())
                        while (reader.Read())
                            if (!duplicateUsers.Contains(reader.GetInt32(0)))
                                duplicateUsers.Add(reader.GetInt32(0));
                    this.sqlCommandRemoveDuplicates.ExecuteNonQuery();
                }

                this.sqlDataAdapterCtiSettings.Update(ds);
                connectionManager.commitTransaction();
            }
            catch (DBConcurrencyException e)
            {
                connectionManager.rollbackTransaction();
                throw new SDBConcurrencyException(e.Message, e);
            }
            catch (SqlException e)
            {
                connectionManager.rollbackTransaction();
                throw new UserDbException(UserDbException.Err.GENERAL_DB_UPDATE_ERROR, e.Message);
            }
            catch (Exception e)
            {
                connectionManager.rollbackTransaction();
                throw new SSystemException(e.Message, e);
            }
            finally
            {
                connectionManager.close();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }
    }
}
