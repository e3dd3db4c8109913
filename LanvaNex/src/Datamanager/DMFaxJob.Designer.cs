namespace LanvaNex.Datamanager {
    
    
    public partial class DMFaxJob : global::System.ComponentModel.Component {
        private void InitializeComponent() {
            global::System.ComponentModel.ComponentResourceManager resources = new global::System.ComponentModel.ComponentResourceManager(typeof(DMFaxJob));
            this.sqlSelectCommand1 = new global::System.Data.SqlClient.SqlCommand();
            this.sqlConnection1 = new global::System.Data.SqlClient.SqlConnection();
            this.sqlInsertCommand1 = new global::System.Data.SqlClient.SqlCommand();
            this.sqlUpdateCommand1 = new global::System.Data.SqlClient.SqlCommand();
            this.sqlDeleteCommand1 = new global::System.Data.SqlClient.SqlCommand();
            this.sqlDataAdapterFaxJobs = new global::System.Data.SqlClient.SqlDataAdapter();
            this.sqlSelectCommand2 = new global::System.Data.SqlClient.SqlCommand();
            this.sqlInsertCommand2 = new global::System.Data.SqlClient.SqlCommand();
            this.sqlUpdateCommand2 = new global::System.Data.SqlClient.SqlCommand();
            this.sqlDeleteCommand2 = new global::System.Data.SqlClient.SqlCommand();
            this.sqlDataAdapterFaxAttachements = new global::System.Data.SqlClient.SqlDataAdapter();
            this.sqlCommandGetJobByID = new global::System.Data.SqlClient.SqlCommand();
            this.sqlDataAdapterFaxAttachementsForForeign = new global::System.Data.SqlClient.SqlDataAdapter();
            this.sqlCommand1 = new global::System.Data.SqlClient.SqlCommand();
            this.sqlCommand2 = new global::System.Data.SqlClient.SqlCommand();
            this.sqlCommand3 = new global::System.Data.SqlClient.SqlCommand();
            this.sqlCommand4 = new global::System.Data.SqlClient.SqlCommand();
            this.sqlDataAdapterFaxJobStatus = new global::System.Data.SqlClient.SqlDataAdapter();
            this.sqlCommand5 = new global::System.Data.SqlClient.SqlCommand();
            this.sqlCommand7 = new global::System.Data.SqlClient.SqlCommand();
            this.sqlCommand8 = new global::System.Data.SqlClient.SqlCommand();
            this.sqlSelectCommand3 = new global::System.Data.SqlClient.SqlCommand();
            this.sqlDataAdapterFaxServerQueueView = new global::System.Data.SqlClient.SqlDataAdapter();
            this.sqlDeleteCommand = new global::System.Data.SqlClient.SqlCommand();
            this.sqlUpdateCommand = new global::System.Data.SqlClient.SqlCommand();
            this.sqlDataAdapterFaxAdminJobQueueView = new global::System.Data.SqlClient.SqlDataAdapter();
            this.sqlCommand6 = new global::System.Data.SqlClient.SqlCommand();
            this.sqlCommand9 = new global::System.Data.SqlClient.SqlCommand();
            this.sqlCommand10 = new global::System.Data.SqlClient.SqlCommand();
            this.sqlDataAdapterFaxClientInboxView = new global::System.Data.SqlClient.SqlDataAdapter();
            this.sqlCommand11 = new global::System.Data.SqlClient.SqlCommand();
            this.sqlCommand12 = new global::System.Data.SqlClient.SqlCommand();
            this.sqlCommand13 = new global::System.Data.SqlClient.SqlCommand();
            this.sqlDataAdapterFaxClientOutboxView = new global::System.Data.SqlClient.SqlDataAdapter();
            this.sqlCommand14 = new global::System.Data.SqlClient.SqlCommand();
            this.sqlCommand15 = new global::System.Data.SqlClient.SqlCommand();
            this.sqlCommand16 = new global::System.Data.SqlClient.SqlCommand();
            this.sqlDataAdapterFaxClientArchiveView = new global::System.Data.SqlClient.SqlDataAdapter();
            this.sqlCommand17 = new global::System.Data.SqlClient.SqlCommand();
            this.sqlCommand18 = new global::System.Data.SqlClient.SqlCommand();
            this.sqlCommand19 = new global::System.Data.SqlClient.SqlCommand();
            this.sqlDataAdapterFaxPrinterGatewayView = new global::System.Data.SqlClient.SqlDataAdapter();
            this.sqlCommand20 = new global::System.Data.SqlClient.SqlCommand();
            this.sqlCommand21 = new global::System.Data.SqlClient.SqlCommand();
            this.sqlCommand22 = new global::System.Data.SqlClient.SqlCommand();
            this.sqlSelectCommand4 = new global::System.Data.SqlClient.SqlCommand();
            this.sqlInsertCommand3 = new global::System.Data.SqlClient.SqlCommand();
            this.sqlUpdateCommand3 = new global::System.Data.SqlClient.SqlCommand();
            this.sqlDeleteCommand3 = new global::System.Data.SqlClient.SqlCommand();
            this.sqlDataAdapterFaxAttachmentsSP = new global::System.Data.SqlClient.SqlDataAdapter();
            this.sqlCommandUnlockAllFaxJobs = new global::System.Data.SqlClient.SqlCommand();
            this.sqlDataAdapterFaxServerQueueViewActiveOnly = new global::System.Data.SqlClient.SqlDataAdapter();
            this.sqlCommand24 = new global::System.Data.SqlClient.SqlCommand();
            this.sqlDataAdapterFaxAdminJobQueueViewActiveOnly = new global::System.Data.SqlClient.SqlDataAdapter();
            this.sqlCommand25 = new global::System.Data.SqlClient.SqlCommand();
            // 
            // sqlSelectCommand1
            // 
            this.sqlSelectCommand1.CommandText = resources.GetString("sqlSelectCommand1.CommandText");
            this.sqlSelectCommand1.Connection = this.sqlConnection1;
            // 
            // sqlConnection1
            // 
            this.sqlConnection1.ConnectionString = "Data Source=sqlserver.example\\SQLEXPRESS;Initial Catalog=IpPbx;Integrated Security=Tru" +
                "e";
            this.sqlConnection1.FireInfoMessageEventOnUserErrors = false;
            // 
            // sqlInsertCommand1
            // 
            this.sqlInsertCommand1.CommandText = resources.GetString("sqlInsertCommand1.CommandText");
            this.sqlInsertCommand1.Connection = this.sqlConnection1;
            this.sqlInsertCommand1.Parameters.AddRange(new global::System.Data.SqlClient.SqlParameter[] {
                        new global::System.Data.SqlClient.SqlParameter("@FailedNotificationPrinterGateway", global::System.Data.SqlDbType.NVarChar, 0, "FailedNotificationPrinterGateway"),
                        new global::System.Data.SqlClient.SqlParameter("@SucceedConfirmationPrinterGateway", global::System.Data.SqlDbType.NVarChar, 0, "SucceedConfirmationPrinterGateway"),
                        new global::System.Data.SqlClient.SqlParameter("@FailedNotificationToPrinterEnabled", global::System.Data.SqlDbType.Bit, 0, "FailedNotificationToPrinterEnabled"),
                        new global::System.Data.SqlClient.SqlParameter("@FailedNotificationToEmailEnabled", global::System.Data.SqlDbType.Bit, 0, "FailedNotificationToEmailEnabled"),
                        new global::System.Data.SqlClient.SqlParameter("@SucceedConfirmationToPrinterEnabled", global::System.Data.SqlDbType.Bit, 0, "SucceedConfirmationToPrinterEnabled"),
                        new global::System.Data.SqlClient.SqlParameter("@SucceedConfirmationToEmailEnabled", global::System.Data.SqlDbType.Bit, 0, "SucceedConfirmationToEmailEnabled"),
                        new global::System.Data.SqlClient.SqlParameter("@FailedNotificationToPrinterMode", global::System.Data.SqlDbType.Int, 0, "FailedNotificationToPrinterMode"),
                        new global::System.Data.SqlClient.SqlParameter("@FailedNotificationToEmailAttachmentFormat", global::System.Data.SqlDbType.Int, 0, "FailedNotificationToEmailAttachmentFormat"),
                        new global::System.Data.SqlClient.SqlParameter("@FailedNotificationToEmailMode", global::System.Data.SqlDbType.Int, 0, "FailedNotificationToEmailMode"),
                        new global::System.Data.SqlClient.SqlParameter("@FailedNotificationPrinterName", global::System.Data.SqlDbType.NVarChar, 0, "FailedNotificationPrinterName"),
                        new global::System.Data.SqlClient.SqlParameter("@SucceedConfirmationPrinterName", global::System.Data.SqlDbType.NVarChar, 0, "SucceedConfirmationPrinterName"),
                        new global::System.Data.SqlClient.SqlParameter("@SucceedConfirmationToPrinterMode", global::System.Data.SqlDbType.Int, 0, "SucceedConfirmationToPrinterMode"),
                        new global::System.Data.SqlClient.SqlParameter("@SucceedConfirmationToEmailAttachmentFormat", global::System.Data.SqlDbType.Int, 0, "SucceedConfirmationToEmailAttachmentFormat"),
                        new global::System.Data.SqlClient.SqlParameter("@SucceedConfirmationToEmailMode", global::System.Data.SqlDbType.Int, 0, "SucceedConfirmationToEmailMode"),
                        new global::System.Data.SqlClient.SqlParameter("@KeepFailed", global::System.Data.SqlDbType.Bit, 0, "KeepFailed"),
                        new global::System.Data.SqlClient.SqlParameter("@KeepSent", global::System.Data.SqlDbType.Bit, 0, "KeepSent"),
                        new global::System.Data.SqlClient.SqlParameter("@LetterHeadFollowing", global::System.Data.SqlDbType.NVarChar, 0, "LetterHeadFollowing"),
                        new global::System.Data.SqlClient.SqlParameter("@LetterHeadFirst", global::System.Data.SqlDbType.NVarChar, 0, "LetterHeadFirst"),
                        new global::System.Data.SqlClient.SqlParameter("@FaxResolution", global::System.Data.SqlDbType.Int, 0, "FaxResolution"),
                        new global::System.Data.SqlClient.SqlParameter("@HeaderTime", global::System.Data.SqlDbType.DateTime, 0, "HeaderTime"),
                        new global::System.Data.SqlClient.SqlParameter("@RecipientVoiceNumber", global::System.Data.SqlDbType.NVarChar, 0, "RecipientVoiceNumber"),
                        new global::System.Data.SqlClient.SqlParameter("@RecipientFaxNumber", global::System.Data.SqlDbType.NVarChar, 0, "RecipientFaxNumber"),
                        new global::System.Data.SqlClient.SqlParameter("@RecipientAddress", global::System.Data.SqlDbType.NVarChar, 0, "RecipientAddress"),
                        new global::System.Data.SqlClient.SqlParameter("@RecipientEmail", global::System.Data.SqlDbType.NVarChar, 0, "RecipientEmail"),
                        new global::System.Data.SqlClient.SqlParameter("@RecipientDepartment", global::System.Data.SqlDbType.NVarChar, 0, "RecipientDepartment"),
                        new global::System.Data.SqlClient.SqlParameter("@RecipientOrganization", global::System.Data.SqlDbType.NVarChar, 0, "RecipientOrganization"),
                        new global::System.Data.SqlClient.SqlParameter("@RecipientName", global::System.Data.SqlDbType.NVarChar, 0, "RecipientName"),
                        new global::System.Data.SqlClient.SqlParameter("@SenderVoiceNumber", global::System.Data.SqlDbType.NVarChar, 0, "SenderVoiceNumber"),
                        new global::System.Data.SqlClient.SqlParameter("@SenderFaxNumber", global::System.Data.SqlDbType.NVarChar, 0, "SenderFaxNumber"),
                        new global::System.Data.SqlClient.SqlParameter("@SenderAddress", global::System.Data.SqlDbType.NVarChar, 0, "SenderAddress"),
                        new global::System.Data.SqlClient.SqlParameter("@SenderEmail", global::System.Data.SqlDbType.NVarChar, 0, "SenderEmail"),
                        new global::System.Data.SqlClient.SqlParameter("@SenderDepartment", global::System.Data.SqlDbType.NVarChar, 0, "SenderDepartment"),
                        new global::System.Data.SqlClient.SqlParameter("@SenderOrganization", global::System.Data.SqlDbType.NVarChar, 0, "SenderOrganization"),
                        new global::System.Data.SqlClient.SqlParameter("@SenderName", global::System.Data.SqlDbType.NVarChar, 0, "SenderName"),
                        new global::System.Data.SqlClient.SqlParameter("@CalledNumber", global::System.Data.SqlDbType.NVarChar, 0, "CalledNumber"),
                        new global::System.Data.SqlClient.SqlParameter("@CallingNumber", global::System.Data.SqlDbType.NVarChar, 0, "CallingNumber"),
                        new global::System.Data.SqlClient.SqlParameter("@LastFaxRate", global::System.Data.SqlDbType.Int, 0, "LastFaxRate"),
                        new global::System.Data.SqlClient.SqlParameter("@PageDelivered", global::System.Data.SqlDbType.Int, 0, "PageDelivered"),
                        new global::System.Data.SqlClient.SqlParameter("@Pages", global::System.Data.SqlDbType.Int, 0, "Pages"),
                        new global::System.Data.SqlClient.SqlParameter("@LastTime", global::System.Data.SqlDbType.Int, 0, "LastTime"),
                        new global::System.Data.SqlClient.SqlParameter("@TotalTime", global::System.Data.SqlDbType.Int, 0, "TotalTime"),
                        new global::System.Data.SqlClient.SqlParameter("@TotalTries", global::System.Data.SqlDbType.Int, 0, "TotalTries"),
                        new global::System.Data.SqlClient.SqlParameter("@RecipientStationID", global::System.Data.SqlDbType.NVarChar, 0, "RecipientStationID"),
                        new global::System.Data.SqlClient.SqlParameter("@SenderStationID", global::System.Data.SqlDbType.NVarChar, 0, "SenderStationID"),
                        new global::System.Data.SqlClient.SqlParameter("@ChannelID", global::System.Data.SqlDbType.Int, 0, "ChannelID"),
                        new global::System.Data.SqlClient.SqlParameter("@ScheduledTime", global::System.Data.SqlDbType.DateTime, 0, "ScheduledTime"),
                        new global::System.Data.SqlClient.SqlParameter("@StatusString", global::System.Data.SqlDbType.NVarChar, 0, "StatusString"),
                        new global::System.Data.SqlClient.SqlParameter("@Status", global::System.Data.SqlDbType.Int, 0, "Status"),
                        new global::System.Data.SqlClient.SqlParameter("@SendReceiveTime", global::System.Data.SqlDbType.DateTime, 0, "SendReceiveTime"),
                        new global::System.Data.SqlClient.SqlParameter("@RetryMode", global::System.Data.SqlDbType.Int, 0, "RetryMode"),
                        new global::System.Data.SqlClient.SqlParameter("@RetryInterval", global::System.Data.SqlDbType.Int, 0, "RetryInterval"),
                        new global::System.Data.SqlClient.SqlParameter("@RetryLimit", global::System.Data.SqlDbType.Int, 0, "RetryLimit"),
                        new global::System.Data.SqlClient.SqlParameter("@IsLocked", global::System.Data.SqlDbType.Bit, 0, "IsLocked"),
                        new global::System.Data.SqlClient.SqlParameter("@Priority", global::System.Data.SqlDbType.Int, 0, "Priority"),
                        new global::System.Data.SqlClient.SqlParameter("@Description", global::System.Data.SqlDbType.NVarChar, 0, "Description"),
                        new global::System.Data.SqlClient.SqlParameter("@DestinationData", global::System.Data.SqlDbType.NVarChar, 0, "DestinationData"),
                        new global::System.Data.SqlClient.SqlParameter("@Destination", global::System.Data.SqlDbType.NVarChar, 0, "Destination"),
                        new global::System.Data.SqlClient.SqlParameter("@DestinationType", global::System.Data.SqlDbType.Int, 0, "DestinationType"),
                        new global::System.Data.SqlClient.SqlParameter("@OwnerID", global::System.Data.SqlDbType.Int, 0, "OwnerID"),
                        new global::System.Data.SqlClient.SqlParameter("@OwnerType", global::System.Data.SqlDbType.Int, 0, "OwnerType"),
                        new global::System.Data.SqlClient.SqlParameter("@CreationDate", global::System.Data.SqlDbType.DateTime, 0, "CreationDate"),
                        new global::System.Data.SqlClient.SqlParameter("@JobType", global::System.Data.SqlDbType.NVarChar, 0, "JobType")});
            // 
            // sqlUpdateCommand1
            // 
            this.sqlUpdateCommand1.CommandText = resources.GetString("sqlUpdateCommand1.CommandText");
            this.sqlUpdateCommand1.Connection = this.sqlConnection1;
            this.sqlUpdateCommand1.Parameters.AddRange(new global::System.Data.SqlClient.SqlParameter[] {
                        new global::System.Data.SqlClient.SqlParameter("@FailedNotificationPrinterGateway", global::System.Data.SqlDbType.NVarChar, 0, "FailedNotificationPrinterGateway"),
                        new global::System.Data.SqlClient.SqlParameter("@SucceedConfirmationPrinterGateway", global::System.Data.SqlDbType.NVarChar, 0, "SucceedConfirmationPrinterGateway"),
                        new global::System.Data.SqlClient.SqlParameter("@FailedNotificationToPrinterEnabled", global::System.Data.SqlDbType.Bit, 0, "FailedNotificationToPrinterEnabled"),
                        new global::System.Data.SqlClient.SqlParameter("@FailedNotificationToEmailEnabled", global::System.Data.SqlDbType.Bit, 0, "FailedNotificationToEmailEnabled"),
                        new global::System.Data.SqlClient.SqlParameter("@SucceedConfirmationToPrinterEnabled", global::System.Data.SqlDbType.Bit, 0, "SucceedConfirmationToPrinterEnabled"),
                        new global::System.Data.SqlClient.SqlParameter("@SucceedConfirmationToEmailEnabled", global::System.Data.SqlDbType.Bit, 0, "SucceedConfirmationToEmailEnabled"),
                        new global::System.Data.SqlClient.SqlParameter("@FailedNotificationToPrinterMode", global::System.Data.SqlDbType.Int, 0, "FailedNotificationToPrinterMode"),
                        new global::System.Data.SqlClient.SqlParameter("@FailedNotificationToEmailAttachmentFormat", global::System.Data.SqlDbType.Int, 0, "FailedNotificationToEmailAttachmentFormat"),
                        new global::System.Data.SqlClient.SqlParameter("@FailedNotificationToEmailMode", global::System.Data.SqlDbType.Int, 0, "FailedNotificationToEmailMode"),
                        new global::System.Data.SqlClient.SqlParameter("@FailedNotificationPrinterName", global::System.Data.SqlDbType.NVarChar, 0, "FailedNotificationPrinterName"),
                        new global::System.Data.SqlClient.SqlParameter("@SucceedConfirmationPrinterName", global::System.Data.SqlDbType.NVarChar, 0, "SucceedConfirmationPrinterName"),
                        new global::System.Data.SqlClient.SqlParameter("@SucceedConfirmationToPrinterMode", global::System.Data.SqlDbType.Int, 0, "SucceedConfirmationToPrinterMode"),
                        new global::System.Data.SqlClient.SqlParameter("@SucceedConfirmationToEmailAttachmentFormat", global::System.Data.SqlDbType.Int, 0, "SucceedConfirmationToEmailAttachmentFormat"),
                        new global::System.Data.SqlClient.SqlParameter("@SucceedConfirmationToEmailMode", global::System.Data.SqlDbType.Int, 0, "SucceedConfirmationToEmailMode"),
                        new global::System.Data.SqlClient.SqlParameter("@KeepFailed", global::System.Data.SqlDbType.Bit, 0, "KeepFailed"),
                        new global::System.Data.SqlClient.SqlParameter("@KeepSent", global::System.Data.SqlDbType.Bit, 0, "KeepSent"),
                        new global::System.Data.SqlClient.SqlParameter("@LetterHeadFollowing", global::System.Data.SqlDbType.NVarChar, 0, "LetterHeadFollowing"),
                        new global::System.Data.SqlClient.SqlParameter("@LetterHeadFirst", global::System.Data.SqlDbType.NVarChar, 0, "LetterHeadFirst"),
                        new global::System.Data.SqlClient.SqlParameter("@FaxResolution", global::System.Data.SqlDbType.Int, 0, "FaxResolution"),
                        new global::System.Data.SqlClient.SqlParameter("@HeaderTime", global::System.Data.SqlDbType.DateTime, 0, "HeaderTime"),
                        new global::System.Data.SqlClient.SqlParameter("@RecipientVoiceNumber", global::System.Data.SqlDbType.NVarChar, 0, "RecipientVoiceNumber"),
                        new global::System.Data.SqlClient.SqlParameter("@RecipientFaxNumber", global::System.Data.SqlDbType.NVarChar, 0, "RecipientFaxNumber"),
                        new global::System.Data.SqlClient.SqlParameter("@RecipientAddress", global::System.Data.SqlDbType.NVarChar, 0, "RecipientAddress"),
                        new global::System.Data.SqlClient.SqlParameter("@RecipientEmail", global::System.Data.SqlDbType.NVarChar, 0, "RecipientEmail"),
                        new global::System.Data.SqlClient.SqlParameter("@RecipientDepartment", global::System.Data.SqlDbType.NVarChar, 0, "RecipientDepartment"),
                        new global::System.Data.SqlClient.SqlParameter("@RecipientOrganization", global::System.Data.SqlDbType.NVarChar, 0, "RecipientOrganization"),
                        new global::System.Data.SqlClient.SqlParameter("@RecipientName", global::System.Data.SqlDbType.NVarChar, 0, "RecipientName"),
                        new global::System.Data.SqlClient.SqlParameter("@SenderVoiceNumber", global::System.Data.SqlDbType.NVarChar, 0, "SenderVoiceNumber"),
                        new global::System.Data.SqlClient.SqlParameter("@SenderFaxNumber", global::System.Data.SqlDbType.NVarChar, 0, "SenderFaxNumber"),
                        new global::System.Data.SqlClient.SqlParameter("@SenderAddress", global::System.Data.SqlDbType.NVarChar, 0, "SenderAddress"),
                        new global::System.Data.SqlClient.SqlParameter("@SenderEmail", global::System.Data.SqlDbType.NVarChar, 0, "SenderEmail"),
                        new global::System.Data.SqlClient.SqlParameter("@SenderDepartment", global::System.Data.SqlDbType.NVarChar, 0, "SenderDepartment"),
                        new global::System.Data.SqlClient.SqlParameter("@SenderOrganization", global::System.Data.SqlDbType.NVarChar, 0, "SenderOrganization"),
                        new global::System.Data.SqlClient.SqlParameter("@SenderName", global::System.Data.SqlDbType.NVarChar, 0, "SenderName"),
                        new global::System.Data.SqlClient.SqlParameter("@CalledNumber", global::System.Data.SqlDbType.NVarChar, 0, "CalledNumber"),
                        new global::System.Data.SqlClient.SqlParameter("@CallingNumber", global::System.Data.SqlDbType.NVarChar, 0, "CallingNumber"),
                        new global::System.Data.SqlClient.SqlParameter("@LastFaxRate", global::System.Data.SqlDbType.Int, 0, "LastFaxRate"),
                        new global::System.Data.SqlClient.SqlParameter("@PageDelivered", global::System.Data.SqlDbType.Int, 0, "PageDelivered"),
                        new global::System.Data.SqlClient.SqlParameter("@Pages", global::System.Data.SqlDbType.Int, 0, "Pages"),
                        new global::System.Data.SqlClient.SqlParameter("@LastTime", global::System.Data.SqlDbType.Int, 0, "LastTime"),
                        new global::System.Data.SqlClient.SqlParameter("@TotalTime", global::System.Data.SqlDbType.Int, 0, "TotalTime"),
                        new global::System.Data.SqlClient.SqlParameter("@TotalTries", global::System.Data.SqlDbType.Int, 0, "TotalTries"),
                        new global::System.Data.SqlClient.SqlParameter("@RecipientStationID", global::System.Data.SqlDbType.NVarChar, 0, "RecipientStationID"),
                        new global::System.Data.SqlClient.SqlParameter("@SenderStationID", global::System.Data.SqlDbType.NVarChar, 0, "SenderStationID"),
                        new global::System.Data.SqlClient.SqlParameter("@ChannelID", global::System.Data.SqlDbType.Int, 0, "ChannelID"),
                        new global::System.Data.SqlClient.SqlParameter("@ScheduledTime", global::System.Data.SqlDbType.DateTime, 0, "ScheduledTime"),
                        new global::System.Data.SqlClient.SqlParameter("@StatusString", global::System.Data.SqlDbType.NVarChar, 0, "StatusString"),
                        new global::System.Data.SqlClient.SqlParameter("@Status", global::System.Data.SqlDbType.Int, 0, "Status"),
                        new global::System.Data.SqlClient.SqlParameter("@SendReceiveTime", global::System.Data.SqlDbType.DateTime, 0, "SendReceiveTime"),
                        new global::System.Data.SqlClient.SqlParameter("@RetryMode", global::System.Data.SqlDbType.Int, 0, "RetryMode"),
                        new global::System.Data.SqlClient.SqlParameter("@RetryInterval", global::System.Data.SqlDbType.Int, 0, "RetryInterval"),
                        new global::System.Data.SqlClient.SqlParameter("@RetryLimit", global::System.Data.SqlDbType.Int, 0, "RetryLimit"),
                        new global::System.Data.SqlClient.SqlParameter("@IsLocked", global::System.Data.SqlDbType.Bit, 0, "IsLocked"),
                        new global::System.Data.SqlClient.SqlParameter("@Priority", global::System.Data.SqlDbType.Int, 0, "Priority"),
                        new global::System.Data.SqlClient.SqlParameter("@Description", global::System.Data.SqlDbType.NVarChar, 0, "Description"),
                        new global::System.Data.SqlClient.SqlParameter("@DestinationData", global::System.Data.SqlDbType.NVarChar, 0, "DestinationData"),
                        new global::System.Data.SqlClient.SqlParameter("@Destination", global::System.Data.SqlDbType.NVarChar, 0, "Destination"),
                        new global::System.Data.SqlClient.SqlParameter("@DestinationType", global::System.Data.SqlDbType.Int, 0, "DestinationType"),
                        new global::System.Data.SqlClient.SqlParameter("@OwnerID", global::System.Data.SqlDbType.Int, 0, "OwnerID"),
                        new global::System.Data.SqlClient.SqlParameter("@OwnerType", global::System.Data.SqlDbType.Int, 0, "OwnerType"),
                        new global::System.Data.SqlClient.SqlParameter("@CreationDate", global::System.Data.SqlDbType.DateTime, 0, "CreationDate"),
                        new global::System.Data.SqlClient.SqlParameter("@JobType", global::System.Data.SqlDbType.NVarChar, 0, "JobType"),
                        new global::System.Data.SqlClient.SqlParameter("@Original_JobID", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "JobID", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_FailedNotificationPrinterGateway", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "FailedNotificationPrinterGateway", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_FailedNotificationPrinterGateway", global::System.Data.SqlDbType.NVarChar, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "FailedNotificationPrinterGateway", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_SucceedConfirmationPrinterGateway", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "SucceedConfirmationPrinterGateway", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_SucceedConfirmationPrinterGateway", global::System.Data.SqlDbType.NVarChar, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "SucceedConfirmationPrinterGateway", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@Original_FailedNotificationToPrinterEnabled", global::System.Data.SqlDbType.Bit, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "FailedNotificationToPrinterEnabled", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@Original_FailedNotificationToEmailEnabled", global::System.Data.SqlDbType.Bit, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "FailedNotificationToEmailEnabled", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@Original_SucceedConfirmationToPrinterEnabled", global::System.Data.SqlDbType.Bit, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "SucceedConfirmationToPrinterEnabled", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@Original_SucceedConfirmationToEmailEnabled", global::System.Data.SqlDbType.Bit, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "SucceedConfirmationToEmailEnabled", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_FailedNotificationToPrinterMode", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "FailedNotificationToPrinterMode", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_FailedNotificationToPrinterMode", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "FailedNotificationToPrinterMode", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_FailedNotificationToEmailAttachmentFormat", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "FailedNotificationToEmailAttachmentFormat", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_FailedNotificationToEmailAttachmentFormat", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "FailedNotificationToEmailAttachmentFormat", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_FailedNotificationToEmailMode", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "FailedNotificationToEmailMode", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_FailedNotificationToEmailMode", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "FailedNotificationToEmailMode", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_FailedNotificationPrinterName", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "FailedNotificationPrinterName", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_FailedNotificationPrinterName", global::System.Data.SqlDbType.NVarChar, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "FailedNotificationPrinterName", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_SucceedConfirmationPrinterName", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "SucceedConfirmationPrinterName", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_SucceedConfirmationPrinterName", global::System.Data.SqlDbType.NVarChar, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "SucceedConfirmationPrinterName", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_SucceedConfirmationToPrinterMode", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "SucceedConfirmationToPrinterMode", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_SucceedConfirmationToPrinterMode", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "SucceedConfirmationToPrinterMode", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_SucceedConfirmationToEmailAttachmentFormat", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "SucceedConfirmationToEmailAttachmentFormat", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_SucceedConfirmationToEmailAttachmentFormat", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "SucceedConfirmationToEmailAttachmentFormat", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_SucceedConfirmationToEmailMode", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "SucceedConfirmationToEmailMode", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_SucceedConfirmationToEmailMode", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "SucceedConfirmationToEmailMode", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_KeepFailed", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "KeepFailed", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_KeepFailed", global::System.Data.SqlDbType.Bit, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "KeepFailed", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_KeepSent", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "KeepSent", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_KeepSent", global::System.Data.SqlDbType.Bit, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "KeepSent", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_LetterHeadFollowing", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "LetterHeadFollowing", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_LetterHeadFollowing", global::System.Data.SqlDbType.NVarChar, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "LetterHeadFollowing", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_LetterHeadFirst", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "LetterHeadFirst", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_LetterHeadFirst", global::System.Data.SqlDbType.NVarChar, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "LetterHeadFirst", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_FaxResolution", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "FaxResolution", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_FaxResolution", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "FaxResolution", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_HeaderTime", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "HeaderTime", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_HeaderTime", global::System.Data.SqlDbType.DateTime, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "HeaderTime", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_RecipientVoiceNumber", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "RecipientVoiceNumber", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_RecipientVoiceNumber", global::System.Data.SqlDbType.NVarChar, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "RecipientVoiceNumber", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_RecipientFaxNumber", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "RecipientFaxNumber", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_RecipientFaxNumber", global::System.Data.SqlDbType.NVarChar, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "RecipientFaxNumber", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_RecipientAddress", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "RecipientAddress", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_RecipientAddress", global::System.Data.SqlDbType.NVarChar, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "RecipientAddress", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_RecipientEmail", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "RecipientEmail", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_RecipientEmail", global::System.Data.SqlDbType.NVarChar, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "RecipientEmail", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_RecipientDepartment", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "RecipientDepartment", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_RecipientDepartment", global::System.Data.SqlDbType.NVarChar, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "RecipientDepartment", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_RecipientOrganization", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "RecipientOrganization", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_RecipientOrganization", global::System.Data.SqlDbType.NVarChar, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "RecipientOrganization", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_RecipientName", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "RecipientName", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_RecipientName", global::System.Data.SqlDbType.NVarChar, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "RecipientName", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_SenderVoiceNumber", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "SenderVoiceNumber", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_SenderVoiceNumber", global::System.Data.SqlDbType.NVarChar, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "SenderVoiceNumber", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_SenderFaxNumber", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "SenderFaxNumber", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_SenderFaxNumber", global::System.Data.SqlDbType.NVarChar, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "SenderFaxNumber", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_SenderAddress", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "SenderAddress", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_SenderAddress", global::System.Data.SqlDbType.NVarChar, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "SenderAddress", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_SenderEmail", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "SenderEmail", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_SenderEmail", global::System.Data.SqlDbType.NVarChar, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "SenderEmail", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_SenderDepartment", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "SenderDepartment", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_SenderDepartment", global::System.Data.SqlDbType.NVarChar, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "SenderDepartment", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_SenderOrganization", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "SenderOrganization", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_SenderOrganization", global::System.Data.SqlDbType.NVarChar, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "SenderOrganization", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_SenderName", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "SenderName", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_SenderName", global::System.Data.SqlDbType.NVarChar, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "SenderName", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_CalledNumber", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "CalledNumber", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_CalledNumber", global::System.Data.SqlDbType.NVarChar, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "CalledNumber", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_CallingNumber", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "CallingNumber", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_CallingNumber", global::System.Data.SqlDbType.NVarChar, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "CallingNumber", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_LastFaxRate", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "LastFaxRate", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_LastFaxRate", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "LastFaxRate", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_PageDelivered", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "PageDelivered", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_PageDelivered", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "PageDelivered", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_Pages", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "Pages", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_Pages", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "Pages", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_LastTime", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "LastTime", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_LastTime", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "LastTime", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_TotalTime", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "TotalTime", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_TotalTime", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "TotalTime", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_TotalTries", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "TotalTries", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_TotalTries", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "TotalTries", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_RecipientStationID", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "RecipientStationID", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_RecipientStationID", global::System.Data.SqlDbType.NVarChar, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "RecipientStationID", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_SenderStationID", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "SenderStationID", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_SenderStationID", global::System.Data.SqlDbType.NVarChar, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "SenderStationID", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_ChannelID", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "ChannelID", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_ChannelID", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "ChannelID", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_ScheduledTime", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "ScheduledTime", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_ScheduledTime", global::System.Data.SqlDbType.DateTime, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "ScheduledTime", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@Original_StatusString", global::System.Data.SqlDbType.NVarChar, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "StatusString", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@Original_Status", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "Status", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_SendReceiveTime", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "SendReceiveTime", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_SendReceiveTime", global::System.Data.SqlDbType.DateTime, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "SendReceiveTime", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@Original_RetryMode", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "RetryMode", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@Original_RetryInterval", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "RetryInterval", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@Original_RetryLimit", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "RetryLimit", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@Original_IsLocked", global::System.Data.SqlDbType.Bit, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "IsLocked", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@Original_Priority", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "Priority", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_Description", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "Description", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_Description", global::System.Data.SqlDbType.NVarChar, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "Description", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_DestinationData", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "DestinationData", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_DestinationData", global::System.Data.SqlDbType.NVarChar, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "DestinationData", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@Original_Destination", global::System.Data.SqlDbType.NVarChar, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "Destination", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@Original_DestinationType", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "DestinationType", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_OwnerID", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "OwnerID", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_OwnerID", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "OwnerID", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@Original_OwnerType", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "OwnerType", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@Original_CreationDate", global::System.Data.SqlDbType.DateTime, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "CreationDate", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@Original_JobType", global::System.Data.SqlDbType.NVarChar, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "JobType", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@JobID", global::System.Data.SqlDbType.Int, 4, "JobID")});
            // 
            // sqlDeleteCommand1
            // 
            this.sqlDeleteCommand1.CommandText = resources.GetString("sqlDeleteCommand1.CommandText");
            this.sqlDeleteCommand1.Connection = this.sqlConnection1;
            this.sqlDeleteCommand1.Parameters.AddRange(new global::System.Data.SqlClient.SqlParameter[] {
                        new global::System.Data.SqlClient.SqlParameter("@Original_JobID", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "JobID", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_FailedNotificationPrinterGateway", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "FailedNotificationPrinterGateway", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_FailedNotificationPrinterGateway", global::System.Data.SqlDbType.NVarChar, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "FailedNotificationPrinterGateway", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_SucceedConfirmationPrinterGateway", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "SucceedConfirmationPrinterGateway", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_SucceedConfirmationPrinterGateway", global::System.Data.SqlDbType.NVarChar, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "SucceedConfirmationPrinterGateway", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@Original_FailedNotificationToPrinterEnabled", global::System.Data.SqlDbType.Bit, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "FailedNotificationToPrinterEnabled", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@Original_FailedNotificationToEmailEnabled", global::System.Data.SqlDbType.Bit, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "FailedNotificationToEmailEnabled", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@Original_SucceedConfirmationToPrinterEnabled", global::System.Data.SqlDbType.Bit, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "SucceedConfirmationToPrinterEnabled", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@Original_SucceedConfirmationToEmailEnabled", global::System.Data.SqlDbType.Bit, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "SucceedConfirmationToEmailEnabled", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_FailedNotificationToPrinterMode", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "FailedNotificationToPrinterMode", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_FailedNotificationToPrinterMode", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "FailedNotificationToPrinterMode", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_FailedNotificationToEmailAttachmentFormat", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "FailedNotificationToEmailAttachmentFormat", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_FailedNotificationToEmailAttachmentFormat", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "FailedNotificationToEmailAttachmentFormat", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_FailedNotificationToEmailMode", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "FailedNotificationToEmailMode", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_FailedNotificationToEmailMode", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "FailedNotificationToEmailMode", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_FailedNotificationPrinterName", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "FailedNotificationPrinterName", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_FailedNotificationPrinterName", global::System.Data.SqlDbType.NVarChar, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "FailedNotificationPrinterName", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_SucceedConfirmationPrinterName", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "SucceedConfirmationPrinterName", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_SucceedConfirmationPrinterName", global::System.Data.SqlDbType.NVarChar, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "SucceedConfirmationPrinterName", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_SucceedConfirmationToPrinterMode", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "SucceedConfirmationToPrinterMode", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_SucceedConfirmationToPrinterMode", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "SucceedConfirmationToPrinterMode", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_SucceedConfirmationToEmailAttachmentFormat", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "SucceedConfirmationToEmailAttachmentFormat", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_SucceedConfirmationToEmailAttachmentFormat", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "SucceedConfirmationToEmailAttachmentFormat", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_SucceedConfirmationToEmailMode", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "SucceedConfirmationToEmailMode", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_SucceedConfirmationToEmailMode", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "SucceedConfirmationToEmailMode", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_KeepFailed", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "KeepFailed", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_KeepFailed", global::System.Data.SqlDbType.Bit, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "KeepFailed", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_KeepSent", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "KeepSent", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_KeepSent", global::System.Data.SqlDbType.Bit, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "KeepSent", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_LetterHeadFollowing", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "LetterHeadFollowing", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_LetterHeadFollowing", global::System.Data.SqlDbType.NVarChar, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "LetterHeadFollowing", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_LetterHeadFirst", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "LetterHeadFirst", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_LetterHeadFirst", global::System.Data.SqlDbType.NVarChar, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "LetterHeadFirst", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_FaxResolution", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "FaxResolution", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_FaxResolution", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "FaxResolution", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_HeaderTime", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "HeaderTime", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_HeaderTime", global::System.Data.SqlDbType.DateTime, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "HeaderTime", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_RecipientVoiceNumber", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "RecipientVoiceNumber", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_RecipientVoiceNumber", global::System.Data.SqlDbType.NVarChar, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "RecipientVoiceNumber", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_RecipientFaxNumber", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "RecipientFaxNumber", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_RecipientFaxNumber", global::System.Data.SqlDbType.NVarChar, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "RecipientFaxNumber", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_RecipientAddress", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "RecipientAddress", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_RecipientAddress", global::System.Data.SqlDbType.NVarChar, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "RecipientAddress", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_RecipientEmail", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "RecipientEmail", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_RecipientEmail", global::System.Data.SqlDbType.NVarChar, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "RecipientEmail", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_RecipientDepartment", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "RecipientDepartment", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_RecipientDepartment", global::System.Data.SqlDbType.NVarChar, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "RecipientDepartment", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_RecipientOrganization", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "RecipientOrganization", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_RecipientOrganization", global::System.Data.SqlDbType.NVarChar, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "RecipientOrganization", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_RecipientName", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "RecipientName", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_RecipientName", global::System.Data.SqlDbType.NVarChar, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "RecipientName", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_SenderVoiceNumber", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "SenderVoiceNumber", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_SenderVoiceNumber", global::System.Data.SqlDbType.NVarChar, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "SenderVoiceNumber", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_SenderFaxNumber", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "SenderFaxNumber", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_SenderFaxNumber", global::System.Data.SqlDbType.NVarChar, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "SenderFaxNumber", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_SenderAddress", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "SenderAddress", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_SenderAddress", global::System.Data.SqlDbType.NVarChar, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "SenderAddress", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_SenderEmail", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "SenderEmail", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_SenderEmail", global::System.Data.SqlDbType.NVarChar, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "SenderEmail", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_SenderDepartment", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "SenderDepartment", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_SenderDepartment", global::System.Data.SqlDbType.NVarChar, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "SenderDepartment", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_SenderOrganization", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "SenderOrganization", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_SenderOrganization", global::System.Data.SqlDbType.NVarChar, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "SenderOrganization", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_SenderName", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "SenderName", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_SenderName", global::System.Data.SqlDbType.NVarChar, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "SenderName", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_CalledNumber", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "CalledNumber", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_CalledNumber", global::System.Data.SqlDbType.NVarChar, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "CalledNumber", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_CallingNumber", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "CallingNumber", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_CallingNumber", global::System.Data.SqlDbType.NVarChar, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "CallingNumber", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_LastFaxRate", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "LastFaxRate", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_LastFaxRate", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "LastFaxRate", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_PageDelivered", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "PageDelivered", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_PageDelivered", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "PageDelivered", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_Pages", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "Pages", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_Pages", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "Pages", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_LastTime", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "LastTime", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_LastTime", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "LastTime", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_TotalTime", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "TotalTime", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_TotalTime", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "TotalTime", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_TotalTries", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "TotalTries", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_TotalTries", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "TotalTries", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_RecipientStationID", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "RecipientStationID", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_RecipientStationID", global::System.Data.SqlDbType.NVarChar, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "RecipientStationID", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_SenderStationID", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "SenderStationID", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_SenderStationID", global::System.Data.SqlDbType.NVarChar, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "SenderStationID", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_ChannelID", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "ChannelID", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_ChannelID", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "ChannelID", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_ScheduledTime", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "ScheduledTime", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_ScheduledTime", global::System.Data.SqlDbType.DateTime, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "ScheduledTime", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@Original_StatusString", global::System.Data.SqlDbType.NVarChar, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "StatusString", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@Original_Status", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "Status", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_SendReceiveTime", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "SendReceiveTime", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_SendReceiveTime", global::System.Data.SqlDbType.DateTime, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "SendReceiveTime", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@Original_RetryMode", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "RetryMode", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@Original_RetryInterval", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "RetryInterval", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@Original_RetryLimit", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "RetryLimit", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@Original_IsLocked", global::System.Data.SqlDbType.Bit, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "IsLocked", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@Original_Priority", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "Priority", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_Description", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "Description", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_Description", global::System.Data.SqlDbType.NVarChar, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "Description", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_DestinationData", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "DestinationData", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_DestinationData", global::System.Data.SqlDbType.NVarChar, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "DestinationData", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@Original_Destination", global::System.Data.SqlDbType.NVarChar, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "Destination", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@Original_DestinationType", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "DestinationType", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_OwnerID", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "OwnerID", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_OwnerID", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "OwnerID", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@Original_OwnerType", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "OwnerType", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@Original_CreationDate", global::System.Data.SqlDbType.DateTime, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "CreationDate", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@Original_JobType", global::System.Data.SqlDbType.NVarChar, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "JobType", global::System.Data.DataRowVersion.Original, null)});
            // 
            // sqlDataAdapterFaxJobs
            // 
            this.sqlDataAdapterFaxJobs.DeleteCommand = this.sqlDeleteCommand1;
            this.sqlDataAdapterFaxJobs.InsertCommand = this.sqlInsertCommand1;
            this.sqlDataAdapterFaxJobs.SelectCommand = this.sqlSelectCommand1;
            this.sqlDataAdapterFaxJobs.TableMappings.AddRange(new global::System.Data.Common.DataTableMapping[] {
                        new global::System.Data.Common.DataTableMapping("Table", "FaxJobs", new global::System.Data.Common.DataColumnMapping[] {
                                    new global::System.Data.Common.DataColumnMapping("JobID", "JobID"),
                                    new global::System.Data.Common.DataColumnMapping("FailedNotificationPrinterGateway", "FailedNotificationPrinterGateway"),
                                    new global::System.Data.Common.DataColumnMapping("SucceedConfirmationPrinterGateway", "SucceedConfirmationPrinterGateway"),
                                    new global::System.Data.Common.DataColumnMapping("FailedNotificationToPrinterEnabled", "FailedNotificationToPrinterEnabled"),
                                    new global::System.Data.Common.DataColumnMapping("FailedNotificationToEmailEnabled", "FailedNotificationToEmailEnabled"),
                                    new global::System.Data.Common.DataColumnMapping("SucceedConfirmationToPrinterEnabled", "SucceedConfirmationToPrinterEnabled"),
                                    new global::System.Data.Common.DataColumnMapping("SucceedConfirmationToEmailEnabled", "SucceedConfirmationToEmailEnabled"),
                                    new global::System.Data.Common.DataColumnMapping("FailedNotificationToPrinterMode", "FailedNotificationToPrinterMode"),
                                    new global::System.Data.Common.DataColumnMapping("FailedNotificationToEmailAttachmentFormat", "FailedNotificationToEmailAttachmentFormat"),
                                    new global::System.Data.Common.DataColumnMapping("FailedNotificationToEmailMode", "FailedNotificationToEmailMode"),
                                    new global::System.Data.Common.DataColumnMapping("FailedNotificationPrinterName", "FailedNotificationPrinterName"),
                                    new global::System.Data.Common.DataColumnMapping("SucceedConfirmationPrinterName", "SucceedConfirmationPrinterName"),
                                    new global::System.Data.Common.DataColumnMapping("SucceedConfirmationToPrinterMode", "SucceedConfirmationToPrinterMode"),
                                    new global::System.Data.Common.DataColumnMapping("SucceedConfirmationToEmailAttachmentFormat", "SucceedConfirmationToEmailAttachmentFormat"),
                                    new global::System.Data.Common.DataColumnMapping("SucceedConfirmationToEmailMode", "SucceedConfirmationToEmailMode"),
                                    new global::System.Data.Common.DataColumnMapping("KeepFailed", "KeepFailed"),
                                    new global::System.Data.Common.DataColumnMapping("KeepSent", "KeepSent"),
                                    new global::System.Data.Common.DataColumnMapping("LetterHeadFollowing", "LetterHeadFollowing"),
                                    new global::System.Data.Common.DataColumnMapping("LetterHeadFirst", "LetterHeadFirst"),
                                    new global::System.Data.Common.DataColumnMapping("FaxResolution", "FaxResolution"),
                                    new global::System.Data.Common.DataColumnMapping("HeaderTime", "HeaderTime"),
                                    new global::System.Data.Common.DataColumnMapping("RecipientVoiceNumber", "RecipientVoiceNumber"),
                                    new global::System.Data.Common.DataColumnMapping("RecipientFaxNumber", "RecipientFaxNumber"),
                                    new global::System.Data.Common.DataColumnMapping("RecipientAddress", "RecipientAddress"),
                                    new global::System.Data.Common.DataColumnMapping("RecipientEmail", "RecipientEmail"),
                                    new global::System.Data.Common.DataColumnMapping("RecipientDepartment", "RecipientDepartment"),
                                    new global::System.Data.Common.DataColumnMapping("RecipientOrganization", "RecipientOrganization"),
                                    new global::System.Data.Common.DataColumnMapping("RecipientName", "RecipientName"),
                                    new global::System.Data.Common.DataColumnMapping("SenderVoiceNumber", "SenderVoiceNumber"),
                                    new global::System.Data.Common.DataColumnMapping("SenderFaxNumber", "SenderFaxNumber"),
                                    new global::System.Data.Common.DataColumnMapping("SenderAddress", "SenderAddress"),
                                    new global::System.Data.Common.DataColumnMapping("SenderEmail", "SenderEmail"),
                                    new global::System.Data.Common.DataColumnMapping("SenderDepartment", "SenderDepartment"),
                                    new global::System.Data.Common.DataColumnMapping("SenderOrganization", "SenderOrganization"),
                                    new global::System.Data.Common.DataColumnMapping("SenderName", "SenderName"),
                                    new global::System.Data.Common.DataColumnMapping("CalledNumber", "CalledNumber"),
                                    new global::System.Data.Common.DataColumnMapping("CallingNumber", "CallingNumber"),
                                    new global::System.Data.Common.DataColumnMapping("LastFaxRate", "LastFaxRate"),
                                    new global::System.Data.Common.DataColumnMapping("PageDelivered", "PageDelivered"),
                                    new global::System.Data.Common.DataColumnMapping("Pages", "Pages"),
                                    new global::System.Data.Common.DataColumnMapping("LastTime", "LastTime"),
                                    new global::System.Data.Common.DataColumnMapping("TotalTime", "TotalTime"),
                                    new global::System.Data.Common.DataColumnMapping("TotalTries", "TotalTries"),
                                    new global::System.Data.Common.DataColumnMapping("RecipientStationID", "RecipientStationID"),
                                    new global::System.Data.Common.DataColumnMapping("SenderStationID", "SenderStationID"),
                                    new global::System.Data.Common.DataColumnMapping("ChannelID", "ChannelID"),
                                    new global::System.Data.Common.DataColumnMapping("ScheduledTime", "ScheduledTime"),
                                    new global::System.Data.Common.DataColumnMapping("StatusString", "StatusString"),
                                    new global::System.Data.Common.DataColumnMapping("Status", "Status"),
                                    new global::System.Data.Common.DataColumnMapping("SendReceiveTime", "SendReceiveTime"),
                                    new global::System.Data.Common.DataColumnMapping("RetryMode", "RetryMode"),
                                    new global::System.Data.Common.DataColumnMapping("RetryInterval", "RetryInterval"),
                                    new global::System.Data.Common.DataColumnMapping("RetryLimit", "RetryLimit"),
                                    new global::System.Data.Common.DataColumnMapping("IsLocked", "IsLocked"),
                                    new global::System.Data.Common.DataColumnMapping("Priority", "Priority"),
                                    new global::System.Data.Common.DataColumnMapping("Description", "Description"),
                                    new global::System.Data.Common.DataColumnMapping("DestinationData", "DestinationData"),
                                    new global::System.Data.Common.DataColumnMapping("Destination", "Destination"),
                                    new global::System.Data.Common.DataColumnMapping("DestinationType", "DestinationType"),
                                    new global::System.Data.Common.DataColumnMapping("OwnerID", "OwnerID"),
                                    new global::System.Data.Common.DataColumnMapping("OwnerType", "OwnerType"),
                                    new global::System.Data.Common.DataColumnMapping("CreationDate", "CreationDate"),
                                    new global::System.Data.Common.DataColumnMapping("JobType", "JobType")})});
            this.sqlDataAdapterFaxJobs.UpdateCommand = this.sqlUpdateCommand1;
            // 
            // sqlSelectCommand2
            // 
            this.sqlSelectCommand2.CommandText = "SELECT        AttachmentID, JobID, Position, Cover, Description, Pages, FileID, F" +
                "ilename\r\nFROM            FaxAttachments\r\nWHERE        (JobID = @JobID)";
            this.sqlSelectCommand2.Connection = this.sqlConnection1;
            this.sqlSelectCommand2.Parameters.AddRange(new global::System.Data.SqlClient.SqlParameter[] {
                        new global::System.Data.SqlClient.SqlParameter("@JobID", global::System.Data.SqlDbType.Int, 4, "JobID")});
            // 
            // sqlInsertCommand2
            // 
            this.sqlInsertCommand2.CommandText = resources.GetString("sqlInsertCommand2.CommandText");
            this.sqlInsertCommand2.Connection = this.sqlConnection1;
            this.sqlInsertCommand2.Parameters.AddRange(new global::System.Data.SqlClient.SqlParameter[] {
                        new global::System.Data.SqlClient.SqlParameter("@JobID", global::System.Data.SqlDbType.Int, 0, "JobID"),
                        new global::System.Data.SqlClient.SqlParameter("@Position", global::System.Data.SqlDbType.Int, 0, "Position"),
                        new global::System.Data.SqlClient.SqlParameter("@Cover", global::System.Data.SqlDbType.Bit, 0, "Cover"),
                        new global::System.Data.SqlClient.SqlParameter("@Description", global::System.Data.SqlDbType.NVarChar, 0, "Description"),
                        new global::System.Data.SqlClient.SqlParameter("@Pages", global::System.Data.SqlDbType.Int, 0, "Pages"),
                        new global::System.Data.SqlClient.SqlParameter("@FileID", global::System.Data.SqlDbType.UniqueIdentifier, 0, "FileID"),
                        new global::System.Data.SqlClient.SqlParameter("@Filename", global::System.Data.SqlDbType.NVarChar, 0, "Filename")});
            // 
            // sqlUpdateCommand2
            // 
            this.sqlUpdateCommand2.CommandText = resources.GetString("sqlUpdateCommand2.CommandText");
            this.sqlUpdateCommand2.Connection = this.sqlConnection1;
            this.sqlUpdateCommand2.Parameters.AddRange(new global::System.Data.SqlClient.SqlParameter[] {
                        new global::System.Data.SqlClient.SqlParameter("@JobID", global::System.Data.SqlDbType.Int, 0, "JobID"),
                        new global::System.Data.SqlClient.SqlParameter("@Position", global::System.Data.SqlDbType.Int, 0, "Position"),
                        new global::System.Data.SqlClient.SqlParameter("@Cover", global::System.Data.SqlDbType.Bit, 0, "Cover"),
                        new global::System.Data.SqlClient.SqlParameter("@Description", global::System.Data.SqlDbType.NVarChar, 0, "Description"),
                        new global::System.Data.SqlClient.SqlParameter("@Pages", global::System.Data.SqlDbType.Int, 0, "Pages"),
                        new global::System.Data.SqlClient.SqlParameter("@FileID", global::System.Data.SqlDbType.UniqueIdentifier, 0, "FileID"),
                        new global::System.Data.SqlClient.SqlParameter("@Filename", global::System.Data.SqlDbType.NVarChar, 0, "Filename"),
                        new global::System.Data.SqlClient.SqlParameter("@Original_AttachmentID", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "AttachmentID", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@Original_JobID", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "JobID", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@Original_Position", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "Position", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@Original_Cover", global::System.Data.SqlDbType.Bit, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "Cover", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_Description", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "Description", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_Description", global::System.Data.SqlDbType.NVarChar, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "Description", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@Original_Pages", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "Pages", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@Original_FileID", global::System.Data.SqlDbType.UniqueIdentifier, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "FileID", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@Original_Filename", global::System.Data.SqlDbType.NVarChar, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "Filename", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@AttachmentID", global::System.Data.SqlDbType.Int, 4, "AttachmentID")});
            // 
            // sqlDeleteCommand2
            // 
            this.sqlDeleteCommand2.CommandText = resources.GetString("sqlDeleteCommand2.CommandText");
            this.sqlDeleteCommand2.Connection = this.sqlConnection1;
            this.sqlDeleteCommand2.Parameters.AddRange(new global::System.Data.SqlClient.SqlParameter[] {
                        new global::System.Data.SqlClient.SqlParameter("@Original_AttachmentID", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "AttachmentID", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@Original_JobID", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "JobID", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@Original_Position", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "Position", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@Original_Cover", global::System.Data.SqlDbType.Bit, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "Cover", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_Description", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "Description", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_Description", global::System.Data.SqlDbType.NVarChar, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "Description", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@Original_Pages", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "Pages", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@Original_FileID", global::System.Data.SqlDbType.UniqueIdentifier, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "FileID", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@Original_Filename", global::System.Data.SqlDbType.NVarChar, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "Filename", global::System.Data.DataRowVersion.Original, null)});
            // 
            // sqlDataAdapterFaxAttachements
            // 
            this.sqlDataAdapterFaxAttachements.DeleteCommand = this.sqlDeleteCommand2;
            this.sqlDataAdapterFaxAttachements.InsertCommand = this.sqlInsertCommand2;
            this.sqlDataAdapterFaxAttachements.SelectCommand = this.sqlSelectCommand2;
            this.sqlDataAdapterFaxAttachements.TableMappings.AddRange(new global::System.Data.Common.DataTableMapping[] {
                        new global::System.Data.Common.DataTableMapping("Table", "FaxAttachments", new global::System.Data.Common.DataColumnMapping[] {
                                    new global::System.Data.Common.DataColumnMapping("AttachmentID", "AttachmentID"),
                                    new global::System.Data.Common.DataColumnMapping("JobID", "JobID"),
                                    new global::System.Data.Common.DataColumnMapping("Position", "Position"),
                                    new global::System.Data.Common.DataColumnMapping("Cover", "Cover"),
                                    new global::System.Data.Common.DataColumnMapping("Description", "Description"),
                                    new global::System.Data.Common.DataColumnMapping("Pages", "Pages"),
                                    new global::System.Data.Common.DataColumnMapping("FileID", "FileID"),
                                    new global::System.Data.Common.DataColumnMapping("Filename", "Filename")})});
            this.sqlDataAdapterFaxAttachements.UpdateCommand = this.sqlUpdateCommand2;
            // 
            // sqlCommandGetJobByID
            // 
            this.sqlCommandGetJobByID.CommandText = "SELECT     JobID\r\nFROM         FaxJobs\r\nWHERE     (JobID = @JobID)";
            this.sqlCommandGetJobByID.Connection = this.sqlConnection1;
            this.sqlCommandGetJobByID.Parameters.AddRange(new global::System.Data.SqlClient.SqlParameter[] {
                        new global::System.Data.SqlClient.SqlParameter("@JobID", global::System.Data.SqlDbType.Int, 4, "JobID")});
            // 
            // sqlDataAdapterFaxAttachementsForForeign
            // 
            this.sqlDataAdapterFaxAttachementsForForeign.DeleteCommand = this.sqlCommand1;
            this.sqlDataAdapterFaxAttachementsForForeign.InsertCommand = this.sqlCommand2;
            this.sqlDataAdapterFaxAttachementsForForeign.SelectCommand = this.sqlCommand3;
            this.sqlDataAdapterFaxAttachementsForForeign.TableMappings.AddRange(new global::System.Data.Common.DataTableMapping[] {
                        new global::System.Data.Common.DataTableMapping("Table", "FaxAttachments", new global::System.Data.Common.DataColumnMapping[] {
                                    new global::System.Data.Common.DataColumnMapping("AttachmentID", "AttachmentID"),
                                    new global::System.Data.Common.DataColumnMapping("JobID", "JobID"),
                                    new global::System.Data.Common.DataColumnMapping("Position", "Position"),
                                    new global::System.Data.Common.DataColumnMapping("Cover", "Cover"),
                                    new global::System.Data.Common.DataColumnMapping("Description", "Description"),
                                    new global::System.Data.Common.DataColumnMapping("Pages", "Pages"),
                                    new global::System.Data.Common.DataColumnMapping("FileID", "FileID"),
                                    new global::System.Data.Common.DataColumnMapping("Filename", "Filename")})});
            this.sqlDataAdapterFaxAttachementsForForeign.UpdateCommand = this.sqlCommand4;
            // 
            // sqlCommand1
            // 
            this.sqlCommand1.CommandText = resources.GetString("sqlCommand1.CommandText");
            this.sqlCommand1.Connection = this.sqlConnection1;
            this.sqlCommand1.Parameters.AddRange(new global::System.Data.SqlClient.SqlParameter[] {
                        new global::System.Data.SqlClient.SqlParameter("@Original_AttachmentID", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "AttachmentID", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@Original_JobID", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "JobID", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@Original_Position", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "Position", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@Original_Cover", global::System.Data.SqlDbType.Bit, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "Cover", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_Description", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "Description", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_Description", global::System.Data.SqlDbType.NVarChar, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "Description", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@Original_Pages", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "Pages", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@Original_FileID", global::System.Data.SqlDbType.UniqueIdentifier, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "FileID", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@Original_Filename", global::System.Data.SqlDbType.NVarChar, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "Filename", global::System.Data.DataRowVersion.Original, null)});
            // 
            // sqlCommand2
            // 
            this.sqlCommand2.CommandText = resources.GetString("sqlCommand2.CommandText");
            this.sqlCommand2.Connection = this.sqlConnection1;
            this.sqlCommand2.Parameters.AddRange(new global::System.Data.SqlClient.SqlParameter[] {
                        new global::System.Data.SqlClient.SqlParameter("@JobID", global::System.Data.SqlDbType.Int, 0, "JobID"),
                        new global::System.Data.SqlClient.SqlParameter("@Position", global::System.Data.SqlDbType.Int, 0, "Position"),
                        new global::System.Data.SqlClient.SqlParameter("@Cover", global::System.Data.SqlDbType.Bit, 0, "Cover"),
                        new global::System.Data.SqlClient.SqlParameter("@Description", global::System.Data.SqlDbType.NVarChar, 0, "Description"),
                        new global::System.Data.SqlClient.SqlParameter("@Pages", global::System.Data.SqlDbType.Int, 0, "Pages"),
                        new global::System.Data.SqlClient.SqlParameter("@FileID", global::System.Data.SqlDbType.UniqueIdentifier, 0, "FileID"),
                        new global::System.Data.SqlClient.SqlParameter("@Filename", global::System.Data.SqlDbType.NVarChar, 0, "Filename")});
            // 
            // sqlCommand3
            // 
            this.sqlCommand3.CommandText = "SELECT        AttachmentID, JobID, Position, Cover, Description, Pages, FileID, F" +
                "ilename\r\nFROM            FaxAttachments";
            this.sqlCommand3.Connection = this.sqlConnection1;
            // 
            // sqlCommand4
            // 
            this.sqlCommand4.CommandText = resources.GetString("sqlCommand4.CommandText");
            this.sqlCommand4.Connection = this.sqlConnection1;
            this.sqlCommand4.Parameters.AddRange(new global::System.Data.SqlClient.SqlParameter[] {
                        new global::System.Data.SqlClient.SqlParameter("@JobID", global::System.Data.SqlDbType.Int, 0, "JobID"),
                        new global::System.Data.SqlClient.SqlParameter("@Position", global::System.Data.SqlDbType.Int, 0, "Position"),
                        new global::System.Data.SqlClient.SqlParameter("@Cover", global::System.Data.SqlDbType.Bit, 0, "Cover"),
                        new global::System.Data.SqlClient.SqlParameter("@Description", global::System.Data.SqlDbType.NVarChar, 0, "Description"),
                        new global::System.Data.SqlClient.SqlParameter("@Pages", global::System.Data.SqlDbType.Int, 0, "Pages"),
                        new global::System.Data.SqlClient.SqlParameter("@FileID", global::System.Data.SqlDbType.UniqueIdentifier, 0, "FileID"),
                        new global::System.Data.SqlClient.SqlParameter("@Filename", global::System.Data.SqlDbType.NVarChar, 0, "Filename"),
                        new global::System.Data.SqlClient.SqlParameter("@Original_AttachmentID", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "AttachmentID", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@Original_JobID", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "JobID", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@Original_Position", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "Position", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@Original_Cover", global::System.Data.SqlDbType.Bit, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "Cover", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_Description", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "Description", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_Description", global::System.Data.SqlDbType.NVarChar, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "Description", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@Original_Pages", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "Pages", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@Original_FileID", global::System.Data.SqlDbType.UniqueIdentifier, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "FileID", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@Original_Filename", global::System.Data.SqlDbType.NVarChar, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "Filename", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@AttachmentID", global::System.Data.SqlDbType.Int, 4, "AttachmentID")});
            // 
            // sqlDataAdapterFaxJobStatus
            // 
            this.sqlDataAdapterFaxJobStatus.DeleteCommand = this.sqlCommand5;
            this.sqlDataAdapterFaxJobStatus.SelectCommand = this.sqlCommand7;
            this.sqlDataAdapterFaxJobStatus.TableMappings.AddRange(new global::System.Data.Common.DataTableMapping[] {
                        new global::System.Data.Common.DataTableMapping("Table", "FaxJobs", new global::System.Data.Common.DataColumnMapping[] {
                                    new global::System.Data.Common.DataColumnMapping("JobID", "JobID"),
                                    new global::System.Data.Common.DataColumnMapping("Status", "Status"),
                                    new global::System.Data.Common.DataColumnMapping("StatusString", "StatusString"),
                                    new global::System.Data.Common.DataColumnMapping("ChannelID", "ChannelID")})});
            this.sqlDataAdapterFaxJobStatus.UpdateCommand = this.sqlCommand8;
            // 
            // sqlCommand5
            // 
            this.sqlCommand5.CommandText = resources.GetString("sqlCommand5.CommandText");
            this.sqlCommand5.Connection = this.sqlConnection1;
            this.sqlCommand5.Parameters.AddRange(new global::System.Data.SqlClient.SqlParameter[] {
                        new global::System.Data.SqlClient.SqlParameter("@Original_JobID", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "JobID", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@Original_Status", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "Status", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@Original_StatusString", global::System.Data.SqlDbType.NVarChar, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "StatusString", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_ChannelID", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "ChannelID", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_ChannelID", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "ChannelID", global::System.Data.DataRowVersion.Original, null)});
            // 
            // sqlCommand7
            // 
            this.sqlCommand7.CommandText = "SELECT        JobID, Status, StatusString, ChannelID\r\nFROM            FaxJobs";
            this.sqlCommand7.Connection = this.sqlConnection1;
            // 
            // sqlCommand8
            // 
            this.sqlCommand8.CommandText = resources.GetString("sqlCommand8.CommandText");
            this.sqlCommand8.Connection = this.sqlConnection1;
            this.sqlCommand8.Parameters.AddRange(new global::System.Data.SqlClient.SqlParameter[] {
                        new global::System.Data.SqlClient.SqlParameter("@Status", global::System.Data.SqlDbType.Int, 0, "Status"),
                        new global::System.Data.SqlClient.SqlParameter("@StatusString", global::System.Data.SqlDbType.NVarChar, 0, "StatusString"),
                        new global::System.Data.SqlClient.SqlParameter("@ChannelID", global::System.Data.SqlDbType.Int, 0, "ChannelID"),
                        new global::System.Data.SqlClient.SqlParameter("@Original_JobID", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "JobID", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@Original_Status", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "Status", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@Original_StatusString", global::System.Data.SqlDbType.NVarChar, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "StatusString", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_ChannelID", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "ChannelID", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_ChannelID", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "ChannelID", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@JobID", global::System.Data.SqlDbType.Int, 4, "JobID")});
            // 
            // sqlSelectCommand3
            // 
            this.sqlSelectCommand3.CommandText = resources.GetString("sqlSelectCommand3.CommandText");
            this.sqlSelectCommand3.Connection = this.sqlConnection1;
            this.sqlSelectCommand3.Parameters.AddRange(new global::System.Data.SqlClient.SqlParameter[] {
                        new global::System.Data.SqlClient.SqlParameter("@PriorityMask", global::System.Data.SqlDbType.VarChar, 1024),
                        new global::System.Data.SqlClient.SqlParameter("@StatusMask", global::System.Data.SqlDbType.Int, 4, "Status")});
            // 
            // sqlDataAdapterFaxServerQueueView
            // 
            this.sqlDataAdapterFaxServerQueueView.DeleteCommand = this.sqlDeleteCommand;
            this.sqlDataAdapterFaxServerQueueView.SelectCommand = this.sqlSelectCommand3;
            this.sqlDataAdapterFaxServerQueueView.TableMappings.AddRange(new global::System.Data.Common.DataTableMapping[] {
                        new global::System.Data.Common.DataTableMapping("Table", "FaxJobs", new global::System.Data.Common.DataColumnMapping[] {
                                    new global::System.Data.Common.DataColumnMapping("JobID", "JobID"),
                                    new global::System.Data.Common.DataColumnMapping("Status", "Status"),
                                    new global::System.Data.Common.DataColumnMapping("ScheduledTime", "ScheduledTime"),
                                    new global::System.Data.Common.DataColumnMapping("CallingNumber", "CallingNumber"),
                                    new global::System.Data.Common.DataColumnMapping("CalledNumber", "CalledNumber"),
                                    new global::System.Data.Common.DataColumnMapping("IsLocked", "IsLocked")})});
            this.sqlDataAdapterFaxServerQueueView.UpdateCommand = this.sqlUpdateCommand;
            // 
            // sqlDeleteCommand
            // 
            this.sqlDeleteCommand.CommandText = resources.GetString("sqlDeleteCommand.CommandText");
            this.sqlDeleteCommand.Connection = this.sqlConnection1;
            this.sqlDeleteCommand.Parameters.AddRange(new global::System.Data.SqlClient.SqlParameter[] {
                        new global::System.Data.SqlClient.SqlParameter("@Original_JobID", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "JobID", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@Original_Status", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "Status", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_ScheduledTime", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "ScheduledTime", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_ScheduledTime", global::System.Data.SqlDbType.DateTime, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "ScheduledTime", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_CallingNumber", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "CallingNumber", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_CallingNumber", global::System.Data.SqlDbType.NVarChar, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "CallingNumber", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_CalledNumber", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "CalledNumber", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_CalledNumber", global::System.Data.SqlDbType.NVarChar, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "CalledNumber", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@Original_IsLocked", global::System.Data.SqlDbType.Bit, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "IsLocked", global::System.Data.DataRowVersion.Original, null)});
            // 
            // sqlUpdateCommand
            // 
            this.sqlUpdateCommand.CommandText = resources.GetString("sqlUpdateCommand.CommandText");
            this.sqlUpdateCommand.Connection = this.sqlConnection1;
            this.sqlUpdateCommand.Parameters.AddRange(new global::System.Data.SqlClient.SqlParameter[] {
                        new global::System.Data.SqlClient.SqlParameter("@Status", global::System.Data.SqlDbType.Int, 0, "Status"),
                        new global::System.Data.SqlClient.SqlParameter("@ScheduledTime", global::System.Data.SqlDbType.DateTime, 0, "ScheduledTime"),
                        new global::System.Data.SqlClient.SqlParameter("@CallingNumber", global::System.Data.SqlDbType.NVarChar, 0, "CallingNumber"),
                        new global::System.Data.SqlClient.SqlParameter("@CalledNumber", global::System.Data.SqlDbType.NVarChar, 0, "CalledNumber"),
                        new global::System.Data.SqlClient.SqlParameter("@IsLocked", global::System.Data.SqlDbType.Bit, 0, "IsLocked"),
                        new global::System.Data.SqlClient.SqlParameter("@Original_JobID", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "JobID", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@Original_Status", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "Status", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_ScheduledTime", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "ScheduledTime", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_ScheduledTime", global::System.Data.SqlDbType.DateTime, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "ScheduledTime", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_CallingNumber", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "CallingNumber", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_CallingNumber", global::System.Data.SqlDbType.NVarChar, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "CallingNumber", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_CalledNumber", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "CalledNumber", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_CalledNumber", global::System.Data.SqlDbType.NVarChar, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "CalledNumber", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@Original_IsLocked", global::System.Data.SqlDbType.Bit, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "IsLocked", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@JobID", global::System.Data.SqlDbType.Int, 4, "JobID")});
            // 
            // sqlDataAdapterFaxAdminJobQueueView
            // 
            this.sqlDataAdapterFaxAdminJobQueueView.DeleteCommand = this.sqlCommand6;
            this.sqlDataAdapterFaxAdminJobQueueView.SelectCommand = this.sqlCommand9;
            this.sqlDataAdapterFaxAdminJobQueueView.TableMappings.AddRange(new global::System.Data.Common.DataTableMapping[] {
                        new global::System.Data.Common.DataTableMapping("Table", "FaxAdminJobQueueView", new global::System.Data.Common.DataColumnMapping[] {
                                    new global::System.Data.Common.DataColumnMapping("JobID", "JobID"),
                                    new global::System.Data.Common.DataColumnMapping("Status", "Status"),
                                    new global::System.Data.Common.DataColumnMapping("StatusString", "StatusString"),
                                    new global::System.Data.Common.DataColumnMapping("SendReceiveTime", "SendReceiveTime"),
                                    new global::System.Data.Common.DataColumnMapping("ScheduledTime", "ScheduledTime"),
                                    new global::System.Data.Common.DataColumnMapping("DestinationType", "DestinationType"),
                                    new global::System.Data.Common.DataColumnMapping("Destination", "Destination"),
                                    new global::System.Data.Common.DataColumnMapping("CalledNumber", "CalledNumber"),
                                    new global::System.Data.Common.DataColumnMapping("RecipientName", "RecipientName"),
                                    new global::System.Data.Common.DataColumnMapping("RecipientEmail", "RecipientEmail"),
                                    new global::System.Data.Common.DataColumnMapping("RecipientFaxNumber", "RecipientFaxNumber"),
                                    new global::System.Data.Common.DataColumnMapping("Description", "Description")})});
            this.sqlDataAdapterFaxAdminJobQueueView.UpdateCommand = this.sqlCommand10;
            // 
            // sqlCommand6
            // 
            this.sqlCommand6.CommandText = resources.GetString("sqlCommand6.CommandText");
            this.sqlCommand6.Connection = this.sqlConnection1;
            this.sqlCommand6.Parameters.AddRange(new global::System.Data.SqlClient.SqlParameter[] {
                        new global::System.Data.SqlClient.SqlParameter("@Original_JobID", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "JobID", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@Original_Status", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "Status", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@Original_StatusString", global::System.Data.SqlDbType.NVarChar, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "StatusString", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_SendReceiveTime", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "SendReceiveTime", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_SendReceiveTime", global::System.Data.SqlDbType.DateTime, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "SendReceiveTime", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_ScheduledTime", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "ScheduledTime", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_ScheduledTime", global::System.Data.SqlDbType.DateTime, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "ScheduledTime", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@Original_DestinationType", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "DestinationType", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@Original_Destination", global::System.Data.SqlDbType.NVarChar, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "Destination", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_CalledNumber", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "CalledNumber", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_CalledNumber", global::System.Data.SqlDbType.NVarChar, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "CalledNumber", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_RecipientName", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "RecipientName", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_RecipientName", global::System.Data.SqlDbType.NVarChar, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "RecipientName", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_RecipientEmail", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "RecipientEmail", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_RecipientEmail", global::System.Data.SqlDbType.NVarChar, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "RecipientEmail", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_RecipientFaxNumber", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "RecipientFaxNumber", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_RecipientFaxNumber", global::System.Data.SqlDbType.NVarChar, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "RecipientFaxNumber", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_Description", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "Description", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_Description", global::System.Data.SqlDbType.NVarChar, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "Description", global::System.Data.DataRowVersion.Original, null)});
            // 
            // sqlCommand9
            // 
            this.sqlCommand9.CommandText = resources.GetString("sqlCommand9.CommandText");
            this.sqlCommand9.Connection = this.sqlConnection1;
            this.sqlCommand9.Parameters.AddRange(new global::System.Data.SqlClient.SqlParameter[] {
                        new global::System.Data.SqlClient.SqlParameter("@StatusMask", global::System.Data.SqlDbType.Int, 4, "Status")});
            // 
            // sqlCommand10
            // 
            this.sqlCommand10.CommandText = resources.GetString("sqlCommand10.CommandText");
            this.sqlCommand10.Connection = this.sqlConnection1;
            this.sqlCommand10.Parameters.AddRange(new global::System.Data.SqlClient.SqlParameter[] {
                        new global::System.Data.SqlClient.SqlParameter("@Status", global::System.Data.SqlDbType.Int, 0, "Status"),
                        new global::System.Data.SqlClient.SqlParameter("@StatusString", global::System.Data.SqlDbType.NVarChar, 0, "StatusString"),
                        new global::System.Data.SqlClient.SqlParameter("@SendReceiveTime", global::System.Data.SqlDbType.DateTime, 0, "SendReceiveTime"),
                        new global::System.Data.SqlClient.SqlParameter("@ScheduledTime", global::System.Data.SqlDbType.DateTime, 0, "ScheduledTime"),
                        new global::System.Data.SqlClient.SqlParameter("@DestinationType", global::System.Data.SqlDbType.Int, 0, "DestinationType"),
                        new global::System.Data.SqlClient.SqlParameter("@Destination", global::System.Data.SqlDbType.NVarChar, 0, "Destination"),
                        new global::System.Data.SqlClient.SqlParameter("@CalledNumber", global::System.Data.SqlDbType.NVarChar, 0, "CalledNumber"),
                        new global::System.Data.SqlClient.SqlParameter("@RecipientName", global::System.Data.SqlDbType.NVarChar, 0, "RecipientName"),
                        new global::System.Data.SqlClient.SqlParameter("@RecipientEmail", global::System.Data.SqlDbType.NVarChar, 0, "RecipientEmail"),
                        new global::System.Data.SqlClient.SqlParameter("@RecipientFaxNumber", global::System.Data.SqlDbType.NVarChar, 0, "RecipientFaxNumber"),
                        new global::System.Data.SqlClient.SqlParameter("@Description", global::System.Data.SqlDbType.NVarChar, 0, "Description"),
                        new global::System.Data.SqlClient.SqlParameter("@Original_JobID", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "JobID", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@Original_Status", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "Status", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@Original_StatusString", global::System.Data.SqlDbType.NVarChar, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "StatusString", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_SendReceiveTime", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "SendReceiveTime", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_SendReceiveTime", global::System.Data.SqlDbType.DateTime, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "SendReceiveTime", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_ScheduledTime", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "ScheduledTime", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_ScheduledTime", global::System.Data.SqlDbType.DateTime, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "ScheduledTime", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@Original_DestinationType", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "DestinationType", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@Original_Destination", global::System.Data.SqlDbType.NVarChar, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "Destination", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_CalledNumber", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "CalledNumber", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_CalledNumber", global::System.Data.SqlDbType.NVarChar, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "CalledNumber", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_RecipientName", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "RecipientName", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_RecipientName", global::System.Data.SqlDbType.NVarChar, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "RecipientName", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_RecipientEmail", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "RecipientEmail", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_RecipientEmail", global::System.Data.SqlDbType.NVarChar, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "RecipientEmail", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_RecipientFaxNumber", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "RecipientFaxNumber", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_RecipientFaxNumber", global::System.Data.SqlDbType.NVarChar, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "RecipientFaxNumber", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_Description", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "Description", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_Description", global::System.Data.SqlDbType.NVarChar, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "Description", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@JobID", global::System.Data.SqlDbType.Int, 4, "JobID")});
            // 
            // sqlDataAdapterFaxClientInboxView
            // 
            this.sqlDataAdapterFaxClientInboxView.DeleteCommand = this.sqlCommand11;
            this.sqlDataAdapterFaxClientInboxView.SelectCommand = this.sqlCommand12;
            this.sqlDataAdapterFaxClientInboxView.TableMappings.AddRange(new global::System.Data.Common.DataTableMapping[] {
                        new global::System.Data.Common.DataTableMapping("Table", "FaxJobs", new global::System.Data.Common.DataColumnMapping[] {
                                    new global::System.Data.Common.DataColumnMapping("JobID", "JobID"),
                                    new global::System.Data.Common.DataColumnMapping("Description", "Description"),
                                    new global::System.Data.Common.DataColumnMapping("SendReceiveTime", "SendReceiveTime"),
                                    new global::System.Data.Common.DataColumnMapping("Status", "Status"),
                                    new global::System.Data.Common.DataColumnMapping("StatusString", "StatusString"),
                                    new global::System.Data.Common.DataColumnMapping("LastFaxRate", "LastFaxRate"),
                                    new global::System.Data.Common.DataColumnMapping("FaxResolution", "FaxResolution"),
                                    new global::System.Data.Common.DataColumnMapping("TotalTime", "TotalTime"),
                                    new global::System.Data.Common.DataColumnMapping("Pages", "Pages"),
                                    new global::System.Data.Common.DataColumnMapping("TotalTries", "TotalTries"),
                                    new global::System.Data.Common.DataColumnMapping("Priority", "Priority"),
                                    new global::System.Data.Common.DataColumnMapping("SenderStationID", "SenderStationID"),
                                    new global::System.Data.Common.DataColumnMapping("SenderName", "SenderName"),
                                    new global::System.Data.Common.DataColumnMapping("CallingNumber", "CallingNumber")})});
            this.sqlDataAdapterFaxClientInboxView.UpdateCommand = this.sqlCommand13;
            // 
            // sqlCommand11
            // 
            this.sqlCommand11.CommandText = resources.GetString("sqlCommand11.CommandText");
            this.sqlCommand11.Connection = this.sqlConnection1;
            this.sqlCommand11.Parameters.AddRange(new global::System.Data.SqlClient.SqlParameter[] {
                        new global::System.Data.SqlClient.SqlParameter("@Original_JobID", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "JobID", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_Description", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "Description", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_Description", global::System.Data.SqlDbType.NVarChar, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "Description", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_SendReceiveTime", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "SendReceiveTime", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_SendReceiveTime", global::System.Data.SqlDbType.DateTime, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "SendReceiveTime", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@Original_Status", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "Status", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@Original_StatusString", global::System.Data.SqlDbType.NVarChar, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "StatusString", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_LastFaxRate", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "LastFaxRate", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_LastFaxRate", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "LastFaxRate", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_FaxResolution", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "FaxResolution", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_FaxResolution", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "FaxResolution", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_TotalTime", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "TotalTime", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_TotalTime", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "TotalTime", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_Pages", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "Pages", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_Pages", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "Pages", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_TotalTries", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "TotalTries", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_TotalTries", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "TotalTries", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@Original_Priority", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "Priority", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_SenderStationID", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "SenderStationID", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_SenderStationID", global::System.Data.SqlDbType.NVarChar, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "SenderStationID", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_SenderName", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "SenderName", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_SenderName", global::System.Data.SqlDbType.NVarChar, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "SenderName", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_CallingNumber", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "CallingNumber", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_CallingNumber", global::System.Data.SqlDbType.NVarChar, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "CallingNumber", global::System.Data.DataRowVersion.Original, null)});
            // 
            // sqlCommand12
            // 
            this.sqlCommand12.CommandText = resources.GetString("sqlCommand12.CommandText");
            this.sqlCommand12.Connection = this.sqlConnection1;
            this.sqlCommand12.Parameters.AddRange(new global::System.Data.SqlClient.SqlParameter[] {
                        new global::System.Data.SqlClient.SqlParameter("@StatusMask", global::System.Data.SqlDbType.Int, 4, "Status"),
                        new global::System.Data.SqlClient.SqlParameter("@UserID", global::System.Data.SqlDbType.Int, 4, "OwnerID")});
            // 
            // sqlCommand13
            // 
            this.sqlCommand13.CommandText = resources.GetString("sqlCommand13.CommandText");
            this.sqlCommand13.Connection = this.sqlConnection1;
            this.sqlCommand13.Parameters.AddRange(new global::System.Data.SqlClient.SqlParameter[] {
                        new global::System.Data.SqlClient.SqlParameter("@Description", global::System.Data.SqlDbType.NVarChar, 0, "Description"),
                        new global::System.Data.SqlClient.SqlParameter("@SendReceiveTime", global::System.Data.SqlDbType.DateTime, 0, "SendReceiveTime"),
                        new global::System.Data.SqlClient.SqlParameter("@Status", global::System.Data.SqlDbType.Int, 0, "Status"),
                        new global::System.Data.SqlClient.SqlParameter("@StatusString", global::System.Data.SqlDbType.NVarChar, 0, "StatusString"),
                        new global::System.Data.SqlClient.SqlParameter("@LastFaxRate", global::System.Data.SqlDbType.Int, 0, "LastFaxRate"),
                        new global::System.Data.SqlClient.SqlParameter("@FaxResolution", global::System.Data.SqlDbType.Int, 0, "FaxResolution"),
                        new global::System.Data.SqlClient.SqlParameter("@TotalTime", global::System.Data.SqlDbType.Int, 0, "TotalTime"),
                        new global::System.Data.SqlClient.SqlParameter("@Pages", global::System.Data.SqlDbType.Int, 0, "Pages"),
                        new global::System.Data.SqlClient.SqlParameter("@TotalTries", global::System.Data.SqlDbType.Int, 0, "TotalTries"),
                        new global::System.Data.SqlClient.SqlParameter("@Priority", global::System.Data.SqlDbType.Int, 0, "Priority"),
                        new global::System.Data.SqlClient.SqlParameter("@SenderStationID", global::System.Data.SqlDbType.NVarChar, 0, "SenderStationID"),
                        new global::System.Data.SqlClient.SqlParameter("@SenderName", global::System.Data.SqlDbType.NVarChar, 0, "SenderName"),
                        new global::System.Data.SqlClient.SqlParameter("@CallingNumber", global::System.Data.SqlDbType.NVarChar, 0, "CallingNumber"),
                        new global::System.Data.SqlClient.SqlParameter("@Original_JobID", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "JobID", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_Description", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "Description", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_Description", global::System.Data.SqlDbType.NVarChar, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "Description", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_SendReceiveTime", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "SendReceiveTime", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_SendReceiveTime", global::System.Data.SqlDbType.DateTime, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "SendReceiveTime", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@Original_Status", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "Status", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@Original_StatusString", global::System.Data.SqlDbType.NVarChar, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "StatusString", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_LastFaxRate", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "LastFaxRate", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_LastFaxRate", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "LastFaxRate", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_FaxResolution", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "FaxResolution", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_FaxResolution", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "FaxResolution", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_TotalTime", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "TotalTime", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_TotalTime", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "TotalTime", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_Pages", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "Pages", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_Pages", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "Pages", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_TotalTries", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "TotalTries", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_TotalTries", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "TotalTries", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@Original_Priority", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "Priority", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_SenderStationID", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "SenderStationID", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_SenderStationID", global::System.Data.SqlDbType.NVarChar, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "SenderStationID", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_SenderName", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "SenderName", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_SenderName", global::System.Data.SqlDbType.NVarChar, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "SenderName", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_CallingNumber", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "CallingNumber", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_CallingNumber", global::System.Data.SqlDbType.NVarChar, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "CallingNumber", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@JobID", global::System.Data.SqlDbType.Int, 4, "JobID")});
            // 
            // sqlDataAdapterFaxClientOutboxView
            // 
            this.sqlDataAdapterFaxClientOutboxView.DeleteCommand = this.sqlCommand14;
            this.sqlDataAdapterFaxClientOutboxView.SelectCommand = this.sqlCommand15;
            this.sqlDataAdapterFaxClientOutboxView.TableMappings.AddRange(new global::System.Data.Common.DataTableMapping[] {
                        new global::System.Data.Common.DataTableMapping("Table", "FaxJobs", new global::System.Data.Common.DataColumnMapping[] {
                                    new global::System.Data.Common.DataColumnMapping("JobID", "JobID"),
                                    new global::System.Data.Common.DataColumnMapping("Description", "Description"),
                                    new global::System.Data.Common.DataColumnMapping("ScheduledTime", "ScheduledTime"),
                                    new global::System.Data.Common.DataColumnMapping("SendReceiveTime", "SendReceiveTime"),
                                    new global::System.Data.Common.DataColumnMapping("Status", "Status"),
                                    new global::System.Data.Common.DataColumnMapping("StatusString", "StatusString"),
                                    new global::System.Data.Common.DataColumnMapping("LastFaxRate", "LastFaxRate"),
                                    new global::System.Data.Common.DataColumnMapping("FaxResolution", "FaxResolution"),
                                    new global::System.Data.Common.DataColumnMapping("TotalTime", "TotalTime"),
                                    new global::System.Data.Common.DataColumnMapping("Pages", "Pages"),
                                    new global::System.Data.Common.DataColumnMapping("TotalTries", "TotalTries"),
                                    new global::System.Data.Common.DataColumnMapping("Priority", "Priority"),
                                    new global::System.Data.Common.DataColumnMapping("RecipientStationID", "RecipientStationID"),
                                    new global::System.Data.Common.DataColumnMapping("CalledNumber", "CalledNumber")})});
            this.sqlDataAdapterFaxClientOutboxView.UpdateCommand = this.sqlCommand16;
            // 
            // sqlCommand14
            // 
            this.sqlCommand14.CommandText = resources.GetString("sqlCommand14.CommandText");
            this.sqlCommand14.Connection = this.sqlConnection1;
            this.sqlCommand14.Parameters.AddRange(new global::System.Data.SqlClient.SqlParameter[] {
                        new global::System.Data.SqlClient.SqlParameter("@Original_JobID", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "JobID", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_Description", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "Description", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_Description", global::System.Data.SqlDbType.NVarChar, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "Description", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_ScheduledTime", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "ScheduledTime", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_ScheduledTime", global::System.Data.SqlDbType.DateTime, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "ScheduledTime", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_SendReceiveTime", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "SendReceiveTime", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_SendReceiveTime", global::System.Data.SqlDbType.DateTime, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "SendReceiveTime", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@Original_Status", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "Status", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@Original_StatusString", global::System.Data.SqlDbType.NVarChar, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "StatusString", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_LastFaxRate", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "LastFaxRate", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_LastFaxRate", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "LastFaxRate", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_FaxResolution", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "FaxResolution", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_FaxResolution", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "FaxResolution", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_TotalTime", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "TotalTime", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_TotalTime", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "TotalTime", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_Pages", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "Pages", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_Pages", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "Pages", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_TotalTries", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "TotalTries", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_TotalTries", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "TotalTries", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@Original_Priority", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "Priority", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_RecipientStationID", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "RecipientStationID", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_RecipientStationID", global::System.Data.SqlDbType.NVarChar, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "RecipientStationID", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_CalledNumber", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "CalledNumber", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_CalledNumber", global::System.Data.SqlDbType.NVarChar, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "CalledNumber", global::System.Data.DataRowVersion.Original, null)});
            // 
            // sqlCommand15
            // 
            this.sqlCommand15.CommandText = resources.GetString("sqlCommand15.CommandText");
            this.sqlCommand15.Connection = this.sqlConnection1;
            this.sqlCommand15.Parameters.AddRange(new global::System.Data.SqlClient.SqlParameter[] {
                        new global::System.Data.SqlClient.SqlParameter("@StatusMask", global::System.Data.SqlDbType.Int, 4, "Status"),
                        new global::System.Data.SqlClient.SqlParameter("@UserID", global::System.Data.SqlDbType.Int, 4, "OwnerID")});
            // 
            // sqlCommand16
            // 
            this.sqlCommand16.CommandText = resources.GetString("sqlCommand16.CommandText");
            this.sqlCommand16.Connection = this.sqlConnection1;
            this.sqlCommand16.Parameters.AddRange(new global::System.Data.SqlClient.SqlParameter[] {
                        new global::System.Data.SqlClient.SqlParameter("@Description", global::System.Data.SqlDbType.NVarChar, 0, "Description"),
                        new global::System.Data.SqlClient.SqlParameter("@ScheduledTime", global::System.Data.SqlDbType.DateTime, 0, "ScheduledTime"),
                        new global::System.Data.SqlClient.SqlParameter("@SendReceiveTime", global::System.Data.SqlDbType.DateTime, 0, "SendReceiveTime"),
                        new global::System.Data.SqlClient.SqlParameter("@Status", global::System.Data.SqlDbType.Int, 0, "Status"),
                        new global::System.Data.SqlClient.SqlParameter("@StatusString", global::System.Data.SqlDbType.NVarChar, 0, "StatusString"),
                        new global::System.Data.SqlClient.SqlParameter("@LastFaxRate", global::System.Data.SqlDbType.Int, 0, "LastFaxRate"),
                        new global::System.Data.SqlClient.SqlParameter("@FaxResolution", global::System.Data.SqlDbType.Int, 0, "FaxResolution"),
                        new global::System.Data.SqlClient.SqlParameter("@TotalTime", global::System.Data.SqlDbType.Int, 0, "TotalTime"),
                        new global::System.Data.SqlClient.SqlParameter("@Pages", global::System.Data.SqlDbType.Int, 0, "Pages"),
                        new global::System.Data.SqlClient.SqlParameter("@TotalTries", global::System.Data.SqlDbType.Int, 0, "TotalTries"),
                        new global::System.Data.SqlClient.SqlParameter("@Priority", global::System.Data.SqlDbType.Int, 0, "Priority"),
                        new global::System.Data.SqlClient.SqlParameter("@RecipientStationID", global::System.Data.SqlDbType.NVarChar, 0, "RecipientStationID"),
                        new global::System.Data.SqlClient.SqlParameter("@CalledNumber", global::System.Data.SqlDbType.NVarChar, 0, "CalledNumber"),
                        new global::System.Data.SqlClient.SqlParameter("@Original_JobID", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "JobID", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_Description", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "Description", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_Description", global::System.Data.SqlDbType.NVarChar, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "Description", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_ScheduledTime", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "ScheduledTime", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_ScheduledTime", global::System.Data.SqlDbType.DateTime, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "ScheduledTime", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_SendReceiveTime", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "SendReceiveTime", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_SendReceiveTime", global::System.Data.SqlDbType.DateTime, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "SendReceiveTime", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@Original_Status", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "Status", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@Original_StatusString", global::System.Data.SqlDbType.NVarChar, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "StatusString", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_LastFaxRate", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "LastFaxRate", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_LastFaxRate", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "LastFaxRate", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_FaxResolution", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "FaxResolution", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_FaxResolution", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "FaxResolution", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_TotalTime", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "TotalTime", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_TotalTime", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "TotalTime", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_Pages", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "Pages", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_Pages", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "Pages", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_TotalTries", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "TotalTries", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_TotalTries", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "TotalTries", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@Original_Priority", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "Priority", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_RecipientStationID", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "RecipientStationID", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_RecipientStationID", global::System.Data.SqlDbType.NVarChar, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "RecipientStationID", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_CalledNumber", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "CalledNumber", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_CalledNumber", global::System.Data.SqlDbType.NVarChar, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "CalledNumber", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@JobID", global::System.Data.SqlDbType.Int, 4, "JobID")});
            // 
            // sqlDataAdapterFaxClientArchiveView
            // 
            this.sqlDataAdapterFaxClientArchiveView.DeleteCommand = this.sqlCommand17;
            this.sqlDataAdapterFaxClientArchiveView.SelectCommand = this.sqlCommand18;
            this.sqlDataAdapterFaxClientArchiveView.TableMappings.AddRange(new global::System.Data.Common.DataTableMapping[] {
                        new global::System.Data.Common.DataTableMapping("Table", "FaxJobs", new global::System.Data.Common.DataColumnMapping[] {
                                    new global::System.Data.Common.DataColumnMapping("JobID", "JobID"),
                                    new global::System.Data.Common.DataColumnMapping("Status", "Status"),
                                    new global::System.Data.Common.DataColumnMapping("SendReceiveTime", "SendReceiveTime")})});
            this.sqlDataAdapterFaxClientArchiveView.UpdateCommand = this.sqlCommand19;
            // 
            // sqlCommand17
            // 
            this.sqlCommand17.CommandText = resources.GetString("sqlCommand17.CommandText");
            this.sqlCommand17.Connection = this.sqlConnection1;
            this.sqlCommand17.Parameters.AddRange(new global::System.Data.SqlClient.SqlParameter[] {
                        new global::System.Data.SqlClient.SqlParameter("@Original_JobID", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "JobID", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@Original_Status", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "Status", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_SendReceiveTime", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "SendReceiveTime", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_SendReceiveTime", global::System.Data.SqlDbType.DateTime, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "SendReceiveTime", global::System.Data.DataRowVersion.Original, null)});
            // 
            // sqlCommand18
            // 
            this.sqlCommand18.CommandText = resources.GetString("sqlCommand18.CommandText");
            this.sqlCommand18.Connection = this.sqlConnection1;
            this.sqlCommand18.Parameters.AddRange(new global::System.Data.SqlClient.SqlParameter[] {
                        new global::System.Data.SqlClient.SqlParameter("@StatusMask", global::System.Data.SqlDbType.Int, 4, "Status"),
                        new global::System.Data.SqlClient.SqlParameter("@UserID", global::System.Data.SqlDbType.Int, 4, "OwnerID")});
            // 
            // sqlCommand19
            // 
            this.sqlCommand19.CommandText = resources.GetString("sqlCommand19.CommandText");
            this.sqlCommand19.Connection = this.sqlConnection1;
            this.sqlCommand19.Parameters.AddRange(new global::System.Data.SqlClient.SqlParameter[] {
                        new global::System.Data.SqlClient.SqlParameter("@Status", global::System.Data.SqlDbType.Int, 0, "Status"),
                        new global::System.Data.SqlClient.SqlParameter("@SendReceiveTime", global::System.Data.SqlDbType.DateTime, 0, "SendReceiveTime"),
                        new global::System.Data.SqlClient.SqlParameter("@Original_JobID", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "JobID", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@Original_Status", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "Status", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_SendReceiveTime", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "SendReceiveTime", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_SendReceiveTime", global::System.Data.SqlDbType.DateTime, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "SendReceiveTime", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@JobID", global::System.Data.SqlDbType.Int, 4, "JobID")});
            // 
            // sqlDataAdapterFaxPrinterGatewayView
            // 
            this.sqlDataAdapterFaxPrinterGatewayView.DeleteCommand = this.sqlCommand20;
            this.sqlDataAdapterFaxPrinterGatewayView.SelectCommand = this.sqlCommand21;
            this.sqlDataAdapterFaxPrinterGatewayView.TableMappings.AddRange(new global::System.Data.Common.DataTableMapping[] {
                        new global::System.Data.Common.DataTableMapping("Table", "FaxJobs", new global::System.Data.Common.DataColumnMapping[] {
                                    new global::System.Data.Common.DataColumnMapping("JobID", "JobID"),
                                    new global::System.Data.Common.DataColumnMapping("SendReceiveTime", "SendReceiveTime"),
                                    new global::System.Data.Common.DataColumnMapping("DestinationType", "DestinationType"),
                                    new global::System.Data.Common.DataColumnMapping("Destination", "Destination"),
                                    new global::System.Data.Common.DataColumnMapping("OwnerPrinter", "OwnerPrinter"),
                                    new global::System.Data.Common.DataColumnMapping("TotalTries", "TotalTries"),
                                    new global::System.Data.Common.DataColumnMapping("RetryLimit", "RetryLimit")})});
            this.sqlDataAdapterFaxPrinterGatewayView.UpdateCommand = this.sqlCommand22;
            // 
            // sqlCommand20
            // 
            this.sqlCommand20.CommandText = resources.GetString("sqlCommand20.CommandText");
            this.sqlCommand20.Connection = this.sqlConnection1;
            this.sqlCommand20.Parameters.AddRange(new global::System.Data.SqlClient.SqlParameter[] {
                        new global::System.Data.SqlClient.SqlParameter("@Original_JobID", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "JobID", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_SendReceiveTime", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "SendReceiveTime", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_SendReceiveTime", global::System.Data.SqlDbType.DateTime, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "SendReceiveTime", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@Original_DestinationType", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "DestinationType", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@Original_Destination", global::System.Data.SqlDbType.NVarChar, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "Destination", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_OwnerPrinter", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "OwnerPrinter", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_OwnerPrinter", global::System.Data.SqlDbType.NVarChar, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "OwnerPrinter", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_TotalTries", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "TotalTries", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_TotalTries", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "TotalTries", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@Original_RetryLimit", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "RetryLimit", global::System.Data.DataRowVersion.Original, null)});
            // 
            // sqlCommand21
            // 
            this.sqlCommand21.CommandText = resources.GetString("sqlCommand21.CommandText");
            this.sqlCommand21.Connection = this.sqlConnection1;
            this.sqlCommand21.Parameters.AddRange(new global::System.Data.SqlClient.SqlParameter[] {
                        new global::System.Data.SqlClient.SqlParameter("@StatusMask", global::System.Data.SqlDbType.Int, 4, "Status"),
                        new global::System.Data.SqlClient.SqlParameter("@FaxPrinterGateway", global::System.Data.SqlDbType.NVarChar, 128, "OwnerPrinter")});
            // 
            // sqlCommand22
            // 
            this.sqlCommand22.CommandText = resources.GetString("sqlCommand22.CommandText");
            this.sqlCommand22.Connection = this.sqlConnection1;
            this.sqlCommand22.Parameters.AddRange(new global::System.Data.SqlClient.SqlParameter[] {
                        new global::System.Data.SqlClient.SqlParameter("@SendReceiveTime", global::System.Data.SqlDbType.DateTime, 0, "SendReceiveTime"),
                        new global::System.Data.SqlClient.SqlParameter("@DestinationType", global::System.Data.SqlDbType.Int, 0, "DestinationType"),
                        new global::System.Data.SqlClient.SqlParameter("@Destination", global::System.Data.SqlDbType.NVarChar, 0, "Destination"),
                        new global::System.Data.SqlClient.SqlParameter("@OwnerPrinter", global::System.Data.SqlDbType.NVarChar, 0, "OwnerPrinter"),
                        new global::System.Data.SqlClient.SqlParameter("@TotalTries", global::System.Data.SqlDbType.Int, 0, "TotalTries"),
                        new global::System.Data.SqlClient.SqlParameter("@RetryLimit", global::System.Data.SqlDbType.Int, 0, "RetryLimit"),
                        new global::System.Data.SqlClient.SqlParameter("@Original_JobID", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "JobID", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_SendReceiveTime", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "SendReceiveTime", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_SendReceiveTime", global::System.Data.SqlDbType.DateTime, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "SendReceiveTime", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@Original_DestinationType", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "DestinationType", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@Original_Destination", global::System.Data.SqlDbType.NVarChar, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "Destination", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_OwnerPrinter", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "OwnerPrinter", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_OwnerPrinter", global::System.Data.SqlDbType.NVarChar, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "OwnerPrinter", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_TotalTries", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, 0, 0, "TotalTries", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_TotalTries", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "TotalTries", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@Original_RetryLimit", global::System.Data.SqlDbType.Int, 0, global::System.Data.ParameterDirection.Input, false, 0, 0, "RetryLimit", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@JobID", global::System.Data.SqlDbType.Int, 4, "JobID")});
            // 
            // sqlSelectCommand4
            // 
            this.sqlSelectCommand4.CommandText = "dbo.ixtenex_GetFaxAttachment";
            this.sqlSelectCommand4.CommandType = global::System.Data.CommandType.StoredProcedure;
            this.sqlSelectCommand4.Connection = this.sqlConnection1;
            this.sqlSelectCommand4.Parameters.AddRange(new global::System.Data.SqlClient.SqlParameter[] {
                        new global::System.Data.SqlClient.SqlParameter("@RETURN_VALUE", global::System.Data.SqlDbType.Int, 4, global::System.Data.ParameterDirection.ReturnValue, false, 0, 0, "", global::System.Data.DataRowVersion.Current, null)});
            // 
            // sqlInsertCommand3
            // 
            this.sqlInsertCommand3.CommandText = "dbo.ixtenex_AddFaxAttachment";
            this.sqlInsertCommand3.CommandType = global::System.Data.CommandType.StoredProcedure;
            this.sqlInsertCommand3.Connection = this.sqlConnection1;
            this.sqlInsertCommand3.Parameters.AddRange(new global::System.Data.SqlClient.SqlParameter[] {
                        new global::System.Data.SqlClient.SqlParameter("@RETURN_VALUE", global::System.Data.SqlDbType.Int, 4, global::System.Data.ParameterDirection.ReturnValue, false, 0, 0, "", global::System.Data.DataRowVersion.Current, null),
                        new global::System.Data.SqlClient.SqlParameter("@JobID", global::System.Data.SqlDbType.Int, 4, "JobID"),
                        new global::System.Data.SqlClient.SqlParameter("@Position", global::System.Data.SqlDbType.Int, 4, "Position"),
                        new global::System.Data.SqlClient.SqlParameter("@Cover", global::System.Data.SqlDbType.Bit, 1, "Cover"),
                        new global::System.Data.SqlClient.SqlParameter("@Description", global::System.Data.SqlDbType.NVarChar, 128, "Description"),
                        new global::System.Data.SqlClient.SqlParameter("@Pages", global::System.Data.SqlDbType.Int, 4, "Pages"),
                        new global::System.Data.SqlClient.SqlParameter("@FileID", global::System.Data.SqlDbType.UniqueIdentifier, 16, "FileID"),
                        new global::System.Data.SqlClient.SqlParameter("@Filename", global::System.Data.SqlDbType.NVarChar, 512, "Filename")});
            // 
            // sqlUpdateCommand3
            // 
            this.sqlUpdateCommand3.CommandText = "dbo.ixtenex_SetFaxAttachment";
            this.sqlUpdateCommand3.CommandType = global::System.Data.CommandType.StoredProcedure;
            this.sqlUpdateCommand3.Connection = this.sqlConnection1;
            this.sqlUpdateCommand3.Parameters.AddRange(new global::System.Data.SqlClient.SqlParameter[] {
                        new global::System.Data.SqlClient.SqlParameter("@RETURN_VALUE", global::System.Data.SqlDbType.Int, 4, global::System.Data.ParameterDirection.ReturnValue, false, 0, 0, "", global::System.Data.DataRowVersion.Current, null),
                        new global::System.Data.SqlClient.SqlParameter("@JobID", global::System.Data.SqlDbType.Int, 4, "JobID"),
                        new global::System.Data.SqlClient.SqlParameter("@Position", global::System.Data.SqlDbType.Int, 4, "Position"),
                        new global::System.Data.SqlClient.SqlParameter("@Cover", global::System.Data.SqlDbType.Bit, 1, "Cover"),
                        new global::System.Data.SqlClient.SqlParameter("@Description", global::System.Data.SqlDbType.NVarChar, 128, "Description"),
                        new global::System.Data.SqlClient.SqlParameter("@Pages", global::System.Data.SqlDbType.Int, 4, "Pages"),
                        new global::System.Data.SqlClient.SqlParameter("@FileID", global::System.Data.SqlDbType.UniqueIdentifier, 16, "FileID"),
                        new global::System.Data.SqlClient.SqlParameter("@Filename", global::System.Data.SqlDbType.NVarChar, 512, "Filename"),
                        new global::System.Data.SqlClient.SqlParameter("@Original_AttachmentID", global::System.Data.SqlDbType.Int, 4, global::System.Data.ParameterDirection.Input, false, 0, 0, "AttachmentID", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@Original_JobID", global::System.Data.SqlDbType.Int, 4, global::System.Data.ParameterDirection.Input, false, 0, 0, "JobID", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@Original_Position", global::System.Data.SqlDbType.Int, 4, global::System.Data.ParameterDirection.Input, false, 0, 0, "Position", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@Original_Cover", global::System.Data.SqlDbType.Bit, 1, global::System.Data.ParameterDirection.Input, false, 0, 0, "Cover", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_Description", global::System.Data.SqlDbType.Int, 4, global::System.Data.ParameterDirection.Input, 0, 0, "Description", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_Description", global::System.Data.SqlDbType.NVarChar, 128, global::System.Data.ParameterDirection.Input, false, 0, 0, "Description", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@Original_Pages", global::System.Data.SqlDbType.Int, 4, global::System.Data.ParameterDirection.Input, false, 0, 0, "Pages", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@Original_FileID", global::System.Data.SqlDbType.UniqueIdentifier, 16, global::System.Data.ParameterDirection.Input, false, 0, 0, "FileID", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@Original_Filename", global::System.Data.SqlDbType.NVarChar, 512, global::System.Data.ParameterDirection.Input, false, 0, 0, "Filename", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@AttachmentID", global::System.Data.SqlDbType.Int, 4, "AttachmentID")});
            // 
            // sqlDeleteCommand3
            // 
            this.sqlDeleteCommand3.CommandText = "dbo.ixtenex_DeleteFaxAttachment";
            this.sqlDeleteCommand3.CommandType = global::System.Data.CommandType.StoredProcedure;
            this.sqlDeleteCommand3.Connection = this.sqlConnection1;
            this.sqlDeleteCommand3.Parameters.AddRange(new global::System.Data.SqlClient.SqlParameter[] {
                        new global::System.Data.SqlClient.SqlParameter("@RETURN_VALUE", global::System.Data.SqlDbType.Int, 4, global::System.Data.ParameterDirection.ReturnValue, false, 0, 0, "", global::System.Data.DataRowVersion.Current, null),
                        new global::System.Data.SqlClient.SqlParameter("@Original_AttachmentID", global::System.Data.SqlDbType.Int, 4, global::System.Data.ParameterDirection.Input, false, 0, 0, "AttachmentID", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@Original_JobID", global::System.Data.SqlDbType.Int, 4, global::System.Data.ParameterDirection.Input, false, 0, 0, "JobID", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@Original_Position", global::System.Data.SqlDbType.Int, 4, global::System.Data.ParameterDirection.Input, false, 0, 0, "Position", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@Original_Cover", global::System.Data.SqlDbType.Bit, 1, global::System.Data.ParameterDirection.Input, false, 0, 0, "Cover", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@IsNull_Description", global::System.Data.SqlDbType.Int, 4, global::System.Data.ParameterDirection.Input, 0, 0, "Description", global::System.Data.DataRowVersion.Original, true, null, "", "", ""),
                        new global::System.Data.SqlClient.SqlParameter("@Original_Description", global::System.Data.SqlDbType.NVarChar, 128, global::System.Data.ParameterDirection.Input, false, 0, 0, "Description", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@Original_Pages", global::System.Data.SqlDbType.Int, 4, global::System.Data.ParameterDirection.Input, false, 0, 0, "Pages", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@Original_FileID", global::System.Data.SqlDbType.UniqueIdentifier, 16, global::System.Data.ParameterDirection.Input, false, 0, 0, "FileID", global::System.Data.DataRowVersion.Original, null),
                        new global::System.Data.SqlClient.SqlParameter("@Original_Filename", global::System.Data.SqlDbType.NVarChar, 512, global::System.Data.ParameterDirection.Input, false, 0, 0, "Filename", global::System.Data.DataRowVersion.Original, null)});
            // 
            // sqlDataAdapterFaxAttachmentsSP
            // 
            this.sqlDataAdapterFaxAttachmentsSP.DeleteCommand = this.sqlDeleteCommand3;
            this.sqlDataAdapterFaxAttachmentsSP.InsertCommand = this.sqlInsertCommand3;
            this.sqlDataAdapterFaxAttachmentsSP.SelectCommand = this.sqlSelectCommand4;
            this.sqlDataAdapterFaxAttachmentsSP.TableMappings.AddRange(new global::System.Data.Common.DataTableMapping[] {
                        new global::System.Data.Common.DataTableMapping("Table", "ixtenex_GetFaxAttachment", new global::System.Data.Common.DataColumnMapping[] {
                                    new global::System.Data.Common.DataColumnMapping("AttachmentID", "AttachmentID"),
                                    new global::System.Data.Common.DataColumnMapping("JobID", "JobID"),
                                    new global::System.Data.Common.DataColumnMapping("Position", "Position"),
                                    new global::System.Data.Common.DataColumnMapping("Cover", "Cover"),
                                    new global::System.Data.Common.DataColumnMapping("Description", "Description"),
                                    new global::System.Data.Common.DataColumnMapping("Pages", "Pages"),
                                    new global::System.Data.Common.DataColumnMapping("FileID", "FileID"),
                                    new global::System.Data.Common.DataColumnMapping("Filename", "Filename")})});
            this.sqlDataAdapterFaxAttachmentsSP.UpdateCommand = this.sqlUpdateCommand3;
            // 
            // sqlCommandUnlockAllFaxJobs
            // 
            this.sqlCommandUnlockAllFaxJobs.CommandText = "UPDATE       FaxJobs\r\nSET                IsLocked = 0\r\nWHERE        (IsLocked = 1" +
                ")";
            this.sqlCommandUnlockAllFaxJobs.Connection = this.sqlConnection1;
            // 
            // sqlDataAdapterFaxServerQueueViewActiveOnly
            // 
            this.sqlDataAdapterFaxServerQueueViewActiveOnly.SelectCommand = this.sqlCommand24;
            this.sqlDataAdapterFaxServerQueueViewActiveOnly.TableMappings.AddRange(new global::System.Data.Common.DataTableMapping[] {
                        new global::System.Data.Common.DataTableMapping("Table", "FaxJobs", new global::System.Data.Common.DataColumnMapping[] {
                                    new global::System.Data.Common.DataColumnMapping("JobID", "JobID"),
                                    new global::System.Data.Common.DataColumnMapping("Status", "Status"),
                                    new global::System.Data.Common.DataColumnMapping("ScheduledTime", "ScheduledTime"),
                                    new global::System.Data.Common.DataColumnMapping("CallingNumber", "CallingNumber"),
                                    new global::System.Data.Common.DataColumnMapping("CalledNumber", "CalledNumber"),
                                    new global::System.Data.Common.DataColumnMapping("IsLocked", "IsLocked")})});
            // 
            // sqlCommand24
            // 
            this.sqlCommand24.CommandText = resources.GetString("sqlCommand24.CommandText");
            this.sqlCommand24.Connection = this.sqlConnection1;
            this.sqlCommand24.Parameters.AddRange(new global::System.Data.SqlClient.SqlParameter[] {
                        new global::System.Data.SqlClient.SqlParameter("@PriorityMask", global::System.Data.SqlDbType.VarChar, 1024),
                        new global::System.Data.SqlClient.SqlParameter("@StatusMask", global::System.Data.SqlDbType.Int, 4, "Status")});
            // 
            // sqlDataAdapterFaxAdminJobQueueViewActiveOnly
            // 
            this.sqlDataAdapterFaxAdminJobQueueViewActiveOnly.SelectCommand = this.sqlCommand25;
            this.sqlDataAdapterFaxAdminJobQueueViewActiveOnly.TableMappings.AddRange(new global::System.Data.Common.DataTableMapping[] {
                        new global::System.Data.Common.DataTableMapping("Table", "FaxJobs", new global::System.Data.Common.DataColumnMapping[] {
                                    new global::System.Data.Common.DataColumnMapping("JobID", "JobID"),
                                    new global::System.Data.Common.DataColumnMapping("Status", "Status"),
                                    new global::System.Data.Common.DataColumnMapping("StatusString", "StatusString"),
                                    new global::System.Data.Common.DataColumnMapping("SendReceiveTime", "SendReceiveTime"),
                                    new global::System.Data.Common.DataColumnMapping("ScheduledTime", "ScheduledTime"),
                                    new global::System.Data.Common.DataColumnMapping("DestinationType", "DestinationType"),
                                    new global::System.Data.Common.DataColumnMapping("Destination", "Destination")})});
            // 
            // sqlCommand25
            // 
            this.sqlCommand25.CommandText = resources.GetString("sqlCommand25.CommandText");
            this.sqlCommand25.Connection = this.sqlConnection1;
            this.sqlCommand25.Parameters.AddRange(new global::System.Data.SqlClient.SqlParameter[] {
                        new global::System.Data.SqlClient.SqlParameter("@StatusMask", global::System.Data.SqlDbType.Int, 4, "Status")});
        }
    }
}
