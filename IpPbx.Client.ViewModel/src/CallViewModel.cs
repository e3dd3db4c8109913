/*
 * Wraps one Call for display and pairs it with the EmployeeViewModel of the other party. The shown
 * category is derived once in the constructor from the call's direction and state, and the
 * displayed number is chosen by direction. The viewed flag is read from and written to the call's
 * ViewedBy field. SetCallAsViewed reports the view to the server through the REST proxy and only
 * then sets the local flag.
 */
using System;

using IpPbx.Client.ViewModel.Interfaces;
using IpPbx.Web.Client;
using IpPbx.Web.Model;

using NLog;

namespace IpPbx.Client.ViewModel
{
    public class CallViewModel : BaseViewModel
    {
        private static readonly Logger Trace = LogManager.GetCurrentClassLogger();
        private readonly EmployeeViewModel employeeViewModel;
        private Call call;
        private CallCategory callCategory;

        public CallViewModel(ICallMgr callMgr, IRestProxy restProxy, EmployeeViewModel employeeViewModel, Call call) : base(callMgr)
        {
            Trace.Info(string.Empty);

            RestProxy = restProxy;
            this.employeeViewModel = employeeViewModel;

            Call = call;
            // Computed once here. Later changes to the Call's view fields do not recompute it.
            CallCategory = ConvertCallStateAndDirectionToCallCategory();
        }

        public Call Call
        {
            get
            {
                return call;
            }

            protected set
            {
                call = value;
                OnPropertyChanged(nameof(Call));
            }
        }

        public CallCategory CallCategory
        {
            get
            {
                return callCategory;
            }

            protected set
            {
                callCategory = value;
                OnPropertyChanged(nameof(CallCategory));
            }
        }

        public EmployeeViewModel EmployeeViewModel => employeeViewModel;

        public bool IsViewed
        {
            get
            {
                // A call counts as viewed whenever ViewedBy is non-empty. Setting true writes the
                // fixed text "unknown", and setting false clears it.
                return !string.IsNullOrEmpty(Call.ViewedBy);
            }

            set
            {
                Call.ViewedBy = value ? "unknown" : string.Empty;
                OnPropertyChanged(nameof(IsViewed));
            }
        }

        public string Number
        {
            get
            {
                // Incoming calls show the caller and outgoing calls the called party. Any other
                // direction shows the calling number, or the called number when the calling number
                // is empty.
                switch (Call.Direction)
                {
                    case CallDirection.Incoming:
                        return call.CallingNumber;

                    case CallDirection.Outgoing:
                        return call.CalledNumber;

                    default:
                        return string.IsNullOrEmpty(call.CallingNumber) ? call.CalledNumber : call.CallingNumber;
                }
            }
        }

        public DateTime Time => Call.StartTime.ToLocalTime();

        protected IRestProxy RestProxy { get; private set; }

        internal void SetCallAsViewed()
        {
            // Calls already viewed send nothing. If the server call throws, the error is logged
            // and the call stays unviewed, so a later call here tries again.
            if (IsViewed)
            {
                return;
            }

            try
            {
                RestProxy.Resource.SetCallAsViewed(Call.CallId);
                IsViewed = true;
            }
            catch (Exception e)
            {
                Trace.Error(e.Message);
            }
        }

        protected CallCategory ConvertCallStateAndDirectionToCallCategory()
        {
            // Only incoming calls are split by state: for example, Incoming with NotAnswered
            // becomes Missed, and an incoming call in any other state is Incoming. A direction
            // other than incoming or outgoing falls into AllCalls.
            switch (Call.Direction)
            {
                case CallDirection.Incoming:
                    switch (Call.State)
                    {
                        case CallState.NotAnswered:
                            return CallCategory.Missed;

                        case CallState.Forwarded:
                            return CallCategory.Forwarded;

                        case CallState.ForwardedToVoicemail:
                            return CallCategory.ForwardedToVoicemail;

                        default:
                            return CallCategory.Incoming;
                    }

                case CallDirection.Outgoing:
                    return CallCategory.Outgoing;

                default:
                    return CallCategory.AllCalls;
            }
        }
    }
}
