namespace LanvaNex.Datamanager
{
    // Designer part of DMUser: the components its code uses, with the parameters it sets.
    // The command texts are lost (see DesignerComponents).
    public partial class DMUser
    {
        private void InitializeComponent()
        {
            DesignerComponents.Create(this);
            DesignerComponents.Parameters(this.sqlDataAdapterUserSituations.SelectCommand, "@UserID");
            DesignerComponents.Parameters(this.sqlDataAdapterPhoneBookSP.SelectCommand, "@UserID");
            DesignerComponents.Parameters(this.sqlDataAdapterUserNTAccount.SelectCommand, "@UserID");
            DesignerComponents.Parameters(this.sqlDataAdapterUserFileNames.SelectCommand, "@UserID");
            DesignerComponents.Parameters(this.sqlDataAdapterSignalRelations.SelectCommand, "@UserID");
            DesignerComponents.Parameters(this.sqlDataAdapterInternalNumbers.SelectCommand, "@UserID");
            DesignerComponents.Parameters(this.sqlDataAdapterGroupMembership.SelectCommand, "@UserID");
            DesignerComponents.Parameters(this.sqlDataAdapterCurrentUserDevices.SelectCommand, "@UserID", "@Server");
            DesignerComponents.Parameters(this.sqlDataAdapterParallelCalls.SelectCommand, "@UserID");
            DesignerComponents.Parameters(this.sqlDataAdapterUserIntrusionNumbers.SelectCommand, "@UserID");
            DesignerComponents.Parameters(this.sqlDataAdapterSubstitutedNumbers.SelectCommand, "@UserID");
            DesignerComponents.Parameters(this.sqlDataAdapterFaxForwarding.SelectCommand, "@UserID");
            DesignerComponents.Parameters(this.sqlDataAdapterUserEmailAddresses.SelectCommand, "@UserID");
            DesignerComponents.Parameters(this.sqlDataAdapterRedialItem.SelectCommand, "@UserID");
            DesignerComponents.Parameters(this.sqlDataAdapterRedialItemById.SelectCommand, "@Id");
            DesignerComponents.Parameters(this.sqlCommandADOwnerGetIpPbxBySID, "@OwnerSID");
            DesignerComponents.Parameters(this.sqlCommandADOwnerGetOwnerSIDByUserID, "@UserID");
            DesignerComponents.Parameters(this.sqlCommandSetADOwner, "@OwnerSID", "@UserID");
            DesignerComponents.Parameters(this.sqlCommandDeleteADOwner, "@UserID");
            DesignerComponents.Parameters(this.sqlCommandAddOwnerRelation, "@OwnerSID", "@UserID");
            DesignerComponents.Parameters(this.sqlDataAdapterPSK.SelectCommand, "@Type", "@UserID");
            DesignerComponents.Parameters(this.sqlDataAdapterFileFolderEntry.SelectCommand, "@FileID");
            DesignerComponents.Parameters(this.sqlDataAdapterUserFileFolder.SelectCommand, "@FileID");
            DesignerComponents.Parameters(this.sqlCommandGetUserIDByAccountName, "@NTAccount");
            DesignerComponents.Parameters(this.sqlCommandGetUserIDByGroupID, "@GroupID");
            DesignerComponents.Parameters(this.sqlDataAdapterUserData.SelectCommand, "@UserID");
            DesignerComponents.Parameters(this.sqlCommandSelectObleRoPin, "@ObleRoPin");
        }
    }
}
