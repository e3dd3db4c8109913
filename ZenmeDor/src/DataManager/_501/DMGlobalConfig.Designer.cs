namespace ZenmeDor.DataManager._501 {
    using System.Data.SqlClient;
    using System;
    
    
    public partial class DMGlobalConfig : System.ComponentModel.Component {
        
        private ConnectionManager connectionManager;
        
        private global::System.ComponentModel.IContainer components;
        
        private global::System.Data.SqlClient.SqlCommand sqlSelectCommand1;
        
        private global::System.Data.SqlClient.SqlConnection sqlConnection1;
        
        private global::System.Data.SqlClient.SqlCommand sqlInsertCommand1;
        
        private global::System.Data.SqlClient.SqlDataAdapter sqlDataAdapterGlobalConfig;
        
        private global::System.Data.SqlClient.SqlCommand sqlSelectCommand2;
        
        private global::System.Data.SqlClient.SqlCommand sqlInsertCommand2;
        
        private global::System.Data.SqlClient.SqlCommand sqlUpdateCommand1;
        
        private global::System.Data.SqlClient.SqlCommand sqlDeleteCommand1;
        
        private global::System.Data.SqlClient.SqlDataAdapter sqlDataAdapterFirmware;
        
        private global::System.Data.SqlClient.SqlCommand sqlSelectCommand3;
        
        private global::System.Data.SqlClient.SqlCommand sqlInsertCommand3;
        
        private global::System.Data.SqlClient.SqlCommand sqlUpdateCommand2;
        
        private global::System.Data.SqlClient.SqlCommand sqlDeleteCommand2;
        
        private global::System.Data.SqlClient.SqlDataAdapter sqlDataAdapterEditbalePhoneBook;
        
        private global::System.Data.SqlClient.SqlCommand sqlSelectCommand4;
        
        private global::System.Data.SqlClient.SqlCommand sqlInsertCommand4;
        
        private global::System.Data.SqlClient.SqlCommand sqlUpdateCommand3;
        
        private global::System.Data.SqlClient.SqlCommand sqlDeleteCommand3;
        
        private global::System.Data.SqlClient.SqlDataAdapter sqlDataAdapterUser;
        
        private global::System.Data.SqlClient.SqlCommand sqlSelectCommand5;
        
        private global::System.Data.SqlClient.SqlCommand sqlInsertCommand5;
        
        private global::System.Data.SqlClient.SqlCommand sqlUpdateCommand4;
        
        private global::System.Data.SqlClient.SqlCommand sqlDeleteCommand4;
        
        private global::System.Data.SqlClient.SqlDataAdapter sqlDataAdapterUserData;
        
        private global::System.Data.SqlClient.SqlCommand sqlSelectCommand6;
        
        private global::System.Data.SqlClient.SqlCommand sqlInsertCommand6;
        
        private global::System.Data.SqlClient.SqlDataAdapter sqlDataAdapterUserNTAccounts;
        
        private global::System.Data.SqlClient.SqlCommand sqlSelectCommand8;
        
        private global::System.Data.SqlClient.SqlCommand sqlInsertCommand7;
        
        private global::System.Data.SqlClient.SqlCommand sqlUpdateCommand5;
        
        private global::System.Data.SqlClient.SqlCommand sqlDeleteCommand5;
        
        private global::System.Data.SqlClient.SqlDataAdapter sqlDataAdapterUserExtensions;
        
        private global::System.Data.SqlClient.SqlCommand sqlSelectCommand9;
        
        private global::System.Data.SqlClient.SqlCommand sqlInsertCommand8;
        
        private global::System.Data.SqlClient.SqlCommand sqlUpdateCommand6;
        
        private global::System.Data.SqlClient.SqlCommand sqlDeleteCommand6;
        
        private global::System.Data.SqlClient.SqlDataAdapter sqlDataAdapterGroups;
        
        private global::System.Data.SqlClient.SqlCommand sqlSelectCommand10;
        
        private global::System.Data.SqlClient.SqlDataAdapter sqlDataAdapterGroupMSNs;
        
        private global::System.Data.SqlClient.SqlCommand sqlSelectCommand11;
        
        private global::System.Data.SqlClient.SqlCommand sqlInsertCommand9;
        
        private global::System.Data.SqlClient.SqlCommand sqlUpdateCommand7;
        
        private global::System.Data.SqlClient.SqlCommand sqlDeleteCommand7;
        
        private global::System.Data.SqlClient.SqlDataAdapter sqlDataAdapterGroupExtensions;
        
        private global::System.Data.SqlClient.SqlCommand sqlSelectCommand12;
        
        private global::System.Data.SqlClient.SqlCommand sqlInsertCommand10;
        
        private global::System.Data.SqlClient.SqlCommand sqlUpdateCommand8;
        
        private global::System.Data.SqlClient.SqlCommand sqlDeleteCommand8;
        
        private global::System.Data.SqlClient.SqlDataAdapter sqlDataAdapterGateways;
        
        private global::System.Data.SqlClient.SqlCommand sqlSelectCommand13;
        
        private global::System.Data.SqlClient.SqlCommand sqlInsertCommand11;
        
        private global::System.Data.SqlClient.SqlCommand sqlUpdateCommand9;
        
        private global::System.Data.SqlClient.SqlCommand sqlDeleteCommand9;
        
        private global::System.Data.SqlClient.SqlDataAdapter sqlDataAdapterGateWayLines;
        
        private global::System.Data.SqlClient.SqlCommand sqlSelectCommand14;
        
        private global::System.Data.SqlClient.SqlCommand sqlInsertCommand12;
        
        private global::System.Data.SqlClient.SqlCommand sqlUpdateCommand10;
        
        private global::System.Data.SqlClient.SqlCommand sqlDeleteCommand10;
        
        private global::System.Data.SqlClient.SqlDataAdapter sqlDataAdapterLineOutNumRanges;
        
        private global::System.Data.SqlClient.SqlCommand sqlSelectCommand15;
        
        private global::System.Data.SqlClient.SqlDataAdapter sqlDataAdapterLineMSNs;
        
        private global::System.Data.SqlClient.SqlCommand sqlSelectCommand7;
        
        private global::System.Data.SqlClient.SqlDataAdapter sqlDataAdapterUserMSNs;
        
        private global::System.Data.SqlClient.SqlCommand sqlSelectCommand16;
        
        private global::System.Data.SqlClient.SqlDataAdapter sqlDataAdapterGroupMembers;
        
        private global::System.Data.SqlClient.SqlCommand sqlSelectCommand17;
        
        private global::System.Data.SqlClient.SqlCommand sqlInsertCommand13;
        
        private global::System.Data.SqlClient.SqlCommand sqlUpdateCommand11;
        
        private global::System.Data.SqlClient.SqlCommand sqlDeleteCommand11;
        
        private global::System.Data.SqlClient.SqlDataAdapter sqlDataAdapterLinks;
        
        private global::System.Data.SqlClient.SqlCommand sqlSelectCommand18;
        
        private global::System.Data.SqlClient.SqlCommand sqlInsertCommand14;
        
        private global::System.Data.SqlClient.SqlCommand sqlUpdateCommand12;
        
        private global::System.Data.SqlClient.SqlCommand sqlDeleteCommand12;
        
        private global::System.Data.SqlClient.SqlDataAdapter sqlDataAdapterLinkNumRanges;
        
        private global::System.Data.SqlClient.SqlCommand sqlSelectCommand19;
        
        private global::System.Data.SqlClient.SqlCommand sqlInsertCommand15;
        
        private global::System.Data.SqlClient.SqlDataAdapter sqlDataAdapterPhoneBook;
        
        private global::System.Data.SqlClient.SqlCommand sqlSelectCommand20;
        
        private global::System.Data.SqlClient.SqlCommand sqlInsertCommand16;
        
        private global::System.Data.SqlClient.SqlCommand sqlUpdateCommand13;
        
        private global::System.Data.SqlClient.SqlCommand sqlDeleteCommand13;
        
        private global::System.Data.SqlClient.SqlDataAdapter sqlDataAdapterPhoneCalls;
        
        private global::System.Data.SqlClient.SqlCommand sqlSelectCommand21;
        
        private global::System.Data.SqlClient.SqlCommand sqlInsertCommand17;
        
        private global::System.Data.SqlClient.SqlCommand sqlUpdateCommand14;
        
        private global::System.Data.SqlClient.SqlCommand sqlDeleteCommand14;
        
        private global::System.Data.SqlClient.SqlDataAdapter sqlDataAdapterRedialItems;
        
        private global::System.Data.SqlClient.SqlCommand sqlSelectCommand22;
        
        private global::System.Data.SqlClient.SqlCommand sqlInsertCommand18;
        
        private global::System.Data.SqlClient.SqlCommand sqlUpdateCommand15;
        
        private global::System.Data.SqlClient.SqlCommand sqlDeleteCommand15;
        
        private global::System.Data.SqlClient.SqlDataAdapter sqlDataAdapterUserSignalRelation;
        
        private global::System.Data.SqlClient.SqlDataAdapter sqlDataAdapterGroupSignalRelation;
        
        private global::System.Data.SqlClient.SqlCommand sqlCommand1;
        
        private global::System.Data.SqlClient.SqlCommand sqlCommand2;
        
        private global::System.Data.SqlClient.SqlCommand sqlCommand3;
        
        private global::System.Data.SqlClient.SqlCommand sqlCommand4;
        
        private global::System.Data.SqlClient.SqlCommand sqlSelectCommand23;
        
        private global::System.Data.SqlClient.SqlCommand sqlInsertCommand19;
        
        private global::System.Data.SqlClient.SqlCommand sqlUpdateCommand16;
        
        private global::System.Data.SqlClient.SqlCommand sqlDeleteCommand16;
        
        private global::System.Data.SqlClient.SqlDataAdapter sqlDataAdapterLineOutNumRepl;
        
        private global::System.Data.SqlClient.SqlCommand sqlSelectCommand24;
        
        private global::System.Data.SqlClient.SqlCommand sqlInsertCommand20;
        
        private global::System.Data.SqlClient.SqlCommand sqlUpdateCommand17;
        
        private global::System.Data.SqlClient.SqlCommand sqlDeleteCommand17;
        
        private global::System.Data.SqlClient.SqlDataAdapter sqlDataAdapterLCRRates;
        
        public DMGlobalConfig(string connectionString) {
            this.InitializeComponent();
            connectionManager = new ConnectionManager(ref sqlConnection1, connectionString);
        }

        public DMGlobalConfig(System.ComponentModel.IContainer container, string connectionString) {
            container.Add(this);
            this.InitializeComponent();
            connectionManager = new ConnectionManager(ref sqlConnection1, connectionString);
        }

        public void Dispose() {
            connectionManager.Connection.Dispose();
            connectionManager = null;
            base.Dispose();
        }

        public void fillDataSet(ref DataSet501 ds) {
            try {
                connectionManager.open();
                try {
                    sqlDataAdapterGlobalConfig.Fill(ds);
                    sqlDataAdapterFirmware.Fill(ds);
                    sqlDataAdapterEditbalePhoneBook.Fill(ds);
                    sqlDataAdapterLCRRates.Fill(ds.LcrRates);

                    sqlDataAdapterUser.Fill(ds);
                    sqlDataAdapterUserData.Fill(ds);
                    sqlDataAdapterUserExtensions.Fill(ds);
                    sqlDataAdapterUserMSNs.Fill(ds);
                    sqlDataAdapterUserNTAccounts.Fill(ds);
                    sqlDataAdapterPhoneBook.Fill(ds);
                    sqlDataAdapterRedialItems.Fill(ds);
                    sqlDataAdapterPhoneCalls.Fill(ds);
                    sqlDataAdapterUserSignalRelation.Fill(ds);

                    sqlDataAdapterGroups.Fill(ds);
                    sqlDataAdapterGroupMSNs.Fill(ds);
                    sqlDataAdapterGroupExtensions.Fill(ds);
                    sqlDataAdapterGroupMembers.Fill(ds);
                    sqlDataAdapterGroupSignalRelation.Fill(ds);

                    sqlDataAdapterGateways.Fill(ds);
                    sqlDataAdapterGateWayLines.Fill(ds);
                    sqlDataAdapterLineOutNumRanges.Fill(ds);
                    sqlDataAdapterLineOutNumRepl.Fill(ds);
                    sqlDataAdapterLineMSNs.Fill(ds);
                    sqlDataAdapterLinks.Fill(ds);
                    sqlDataAdapterLinkNumRanges.Fill(ds);
                } finally {
                    connectionManager.close();
                }
            } catch (System.Exception e) {
                throw new SWConfigDataSharedLib.Exceptions.SSystemException("Fill DataSet GlobalConfig 501 Failed. " + e.Message, e);
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
