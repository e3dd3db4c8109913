/*
 * Carries the message and parameter integers of one line manager notification, unchanged, to event
 * handlers.
 */
namespace OutlookAccessLib
{
    public class LineManagerEventArgs : System.EventArgs
    {
        public int Msg { get; private set; }
        public int Param { get; private set; }

        public LineManagerEventArgs(int msg, int param)
        {
            Msg = msg;
            Param = param;
        }
    }
}
