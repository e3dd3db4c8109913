namespace LanvaNex.Datamanager
{
    // Designer part of DMFaxServer: the components its code uses, with the parameters it sets.
    // The command texts are lost (see DesignerComponents).
    public partial class DMFaxServer
    {
        private void InitializeComponent()
        {
            DesignerComponents.Create(this);
            DesignerComponents.Parameters(this.sqlDataAdapterFaxClientSettings.SelectCommand, "@UserID");
            DesignerComponents.Parameters(this.sqlCommandDeleteFaxJournalUpToDate, "@LimitDate");
        }
    }
}
