/*
 * Page data for reporting an exception: its type name, message and stack trace as plain strings,
 * on top of the shared page fields.
 */
namespace IpPbx.Client.PlugIns.ContactStore.HttpServer.PageTemplateData
{
    using System;

    [Serializable]
    public class ExceptionReportPageContent: GeneralPageContentData
    {
        public ExceptionReportPageContent()
        { }

        public string ExceptionType { get; set; }

        public string Message { get; set; }

        public string StackTrace { get; set; }
    }
}
