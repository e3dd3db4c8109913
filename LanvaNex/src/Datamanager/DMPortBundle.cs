namespace LanvaNex.Datamanager
{
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Collections.Generic;
    using System.ComponentModel;
    using SWConfigDataSharedLib.Exceptions;
    using SWConfigDataSharedLib.Enums;

    public partial class DMPortBundle : System.ComponentModel.Component
    {
        #region DB Interaction Methods

        /// <summary>
        /// Gets the IDs of the routed numbers whose description matches the argument.
        /// </summary>
        /// <param name="Description">The description to search for.</param>
        /// <returns>A possibly empty array of numbers that is a real copy of the data from the db.</returns>
        public int[] GetRoutedNumberIDsWithDescriptionLike(string Description)
        {
            try
            {
                DataSet ds = new DataSet();
                sqlDataAdapterRoutedNumberIDsByDescription.SelectCommand.Parameters["@Description"].Value = Description;
                this.sqlDataAdapterRoutedNumberIDsByDescription.Fill(ds, "IDs");
                List<Int32> numbers = new List<Int32>(ds.Tables[0].Rows.Count);
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    // Each row's first column is cast straight to Int32, so the query must return
                    // a non-null int in that column; a DBNull or other type throws
                    // InvalidCastException, which neither catch clause maps.
                    numbers.Add((Int32)row[0]);
                }
                return numbers.ToArray();
            }
            catch (System.InvalidOperationException e)
            {
                throw new UserDbException(UserDbException.Err.SELECTING_DATA, e.Message);
            }

            catch (System.Data.SqlClient.SqlException e)
            {
                throw new UserDbException(UserDbException.Err.SELECTING_DATA, e.Message);
            }
            finally
            {
                // The connection is closed on every path, including errors, although this method
                // never opens it; the adapter's Fill opens and closes its own connection when it
                // finds it closed.
                connectionManager.close();
            }
        }

        /// <summary>
        /// Fills the PortPSK table with the PSKs for the port bundle.
        /// </summary>
        /// <param name="ds">The vessel for the PSKs.</param>
        /// <param name="type">Which PSKs to fill. 'All' is not allowed.</param>
        public void FillDataSetWithPSK(DataSetPortBundle ds, int PortID, PSKType type)
        {
            try
            {
                connectionManager.open();
                try
                {
                    // Clearing first means the table holds only the PSKs of this port and type,
                    // with no rows left over from an earlier call mixed in.
                    ds.PortPSK.Clear();
                    // The enum goes to the @Type parameter as a short, so PSKType values must fit
                    // in 16 bits.
                    sqlDataAdapterPortPSK.SelectCommand.Parameters["@Type"].Value = (short)type;
                    sqlDataAdapterPortPSK.SelectCommand.Parameters["@PortID"].Value = PortID;
                    sqlDataAdapterPortPSK.Fill(ds.PortPSK);
                }
                finally
                {
                    // Closing in an inner finally releases the connection before the outer
                    // handlers wrap the error, so a failed fill never leaves it open.
                    connectionManager.close();
                }
            }
            catch (SqlException e)
            {
                // SQL errors are reported as database errors; any other failure, including a
                // missing parameter name, becomes a system exception.
                throw new UserDbException(e);
            }
            catch (Exception e)
            {
                throw new SSystemException(e.Message,e);
            }
        }

        /// <summary>
        /// Updates PortPSK table.
        /// </summary>
        /// <param name="ds">The data to be updated.</param>
        public void UpdateDataSetWithPSK(DataSetPortBundle ds)
        {
            try
            {
                connectionManager.open();
                try
                {
                    // Update writes only the rows whose RowState is Added, Modified or Deleted, so
                    // an unchanged table sends nothing to the database.
                    sqlDataAdapterPortPSK.Update(ds.PortPSK);
                }
                finally
                {
                    connectionManager.close();
                }
            }
            catch (SqlException e)
            {
                throw new UserDbException(e);
            }
            catch (Exception e)
            {
                throw new SSystemException(e.Message, e);
            }

        }

        /// <summary>
        /// Fills out the DataSet with the value lists. Please see the doc for the ValueLists enum for details.
        /// </summary>
        /// <param name="valueLists">Indicating which value lists to include.</param>
        /// <returns>DataSet with the value lists as required.</returns>
        public DataSet getValueLists(ValueLists valueLists)
        {
            DataSet dataSet = new DataSet();

            try
            {
                // Each flag fills its own table, named after the flag, so callers can combine
                // flags to fetch several lists in one call; a value with no flags set returns an
                // empty DataSet.
                if ((valueLists & ValueLists.LocationID) != 0)
                    this.sqlDataAdapterValueListLocations.Fill(dataSet, ValueLists.LocationID.ToString());

                if ((valueLists & ValueLists.PublicNumberID) != 0)
                    this.sqlDataAdapterValueListPublicNumber.Fill(dataSet, ValueLists.PublicNumberID.ToString());

                if ((valueLists & ValueLists.ProfileID) != 0)
                    this.sqlDataAdapterValueListProfile.Fill(dataSet, ValueLists.ProfileID.ToString());

                if ((valueLists & ValueLists.GroupID) != 0)
                    this.sqlDataAdapterValueListGroupID.Fill(dataSet, ValueLists.GroupID.ToString());

                if ((valueLists & ValueLists.UserID) != 0)
                    this.sqlDataAdapterValueListUserID.Fill(dataSet, ValueLists.UserID.ToString());

                if ((valueLists & ValueLists.PortBundleID) != 0)
                    this.sqlDataAdapterValueListPortBundle.Fill(dataSet, ValueLists.PortBundleID.ToString());

                return dataSet;
            }
            catch (Exception e)
            {
                // Any failure while filling is reported the same way, and the lists already filled
                // are discarded with the DataSet.
                throw new UserDbException(UserDbException.Err.SETTING_FILLING_UP_DATATABLES, e.Message);
            }
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
