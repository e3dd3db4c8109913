/*
 * Kinds of search result; Undefined, value 0, is the default.
 */
namespace IpPbx.Client.PlugIns.ContactStore.HttpServer
{
    public enum SearchResultType
    {
        Undefined,

        Manual,

        Call,

        ManualDuringCall,

        MissedCalls
    }
}
