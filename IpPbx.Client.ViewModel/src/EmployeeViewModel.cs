/*
 * Presents one Employee for display, splitting its numbers into e-mail entries and other numbers,
 * and tracks the selected call and call category. The copy and mail commands act directly, through
 * the clipboard and the shell's mailto handler, while Dial and Open are empty virtual methods that
 * subclasses can override. CreateEmployee builds an Employee from a Call, taking the remote
 * party's name and number and adding that number as its only entry.
 */
namespace IpPbx.Client.ViewModel
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Diagnostics;
    using System.Linq;
    using Interfaces;
    using NLog;
    using Properties;
    using Web.Model;
    using Clipboard = System.Windows.Clipboard;

    /// <summary>
    ///     EmployeeViewModel - View model for employee
    /// </summary>
    public class EmployeeViewModel : BaseViewModel
    {
        private static readonly Logger Trace = LogManager.GetCurrentClassLogger();
        private Employee employee;
        private System.Drawing.Bitmap photo;
        private CallViewModel selectedCall;
        private CallCategory selectedCallCategory;

        /// <summary>Ctor</summary>
        public EmployeeViewModel(ICallMgr callMgr, Employee employee) : base(callMgr)
        {
            this.employee = employee;
            // Every new view model starts on the all-calls category.
            selectedCallCategory = CallCategory.AllCalls;
            Trace.Info(string.Empty);
        }

        public IEnumerable<EmployeeNumber> EMails
        {
            get
            {
                return employee.AllEmployeeNumbers.Where(x => x.NumberType.Equals(EmployeeNumberType.Email));
            }
        }

        public Employee Employee
        {
            get { return employee; }
            protected set
            {
                // Null is ignored, so Employee keeps its previous value and no change is raised.
                if (value == null)
                {
                    return;
                }

                employee = value;
                OnPropertyChanged("Employee");
            }
        }

        public IEnumerable<EmployeeNumber> Numbers
        {
            get
            {
                // Each read re-sorts AllEmployeeNumbers in place, descending by Number as text,
                // then filters out e-mail entries. Because the comparison is by characters, "200"
                // sorts before "1000".
                employee.AllEmployeeNumbers =
                    employee.AllEmployeeNumbers.OrderByDescending(x => x.Number).ToList();

                return employee.AllEmployeeNumbers.Where(x => !x.NumberType.Equals(EmployeeNumberType.Email));
            }
        }

        public RelayCommand<object> OnDialCommand
        {
            // Each read returns a new command bound to the virtual handler, so an override in a
            // subclass takes effect.
            get { return new RelayCommand<object>(Dial); }
        }

        public RelayCommand<object> OnOpenCommand
        {
            get { return new RelayCommand<object>(Open); }
        }

        public RelayCommand<object> OnCopyCommand
        {
            get { return new RelayCommand<object>(Copy); }
        }

        public RelayCommand<string> OnMailCommand
        {
            get { return new RelayCommand<string>(Mail); }
        }

        public System.Drawing.Bitmap Photo
        {
            get { return photo; }
            protected set
            {
                photo = value;
                OnPropertyChanged("Photo");
            }
        }

        public CallViewModel SelectedCall
        {
            get { return selectedCall; }
            set
            {
                // The previous call is marked viewed when the selection moves away from it,
                // including when the selection is cleared to null.
                if (selectedCall != null)
                {
                    selectedCall.SetCallAsViewed();
                }

                selectedCall = value;
                OnPropertyChanged("SelectedCall");
            }
        }

        public CallCategory SelectedCallCategory
        {
            get
            {
                return selectedCallCategory;
            }
            set
            {
                selectedCallCategory = value;
                OnPropertyChanged("SelectedCallCategory");
            }
        }

        public static Employee CreateEmployee(Call call)
        {
            // Starts with the unknown-caller name and an empty number list; the direction switch
            // below then overwrites the name, even with an empty value from the call.
            var employee = new Employee
                               {
                                   AllEmployeeNumbers = new Collection<EmployeeNumber>(),
                                   Name = Resources.UnknownCaller
                               };

            // Incoming calls take the calling side and outgoing calls the called side; any other
            // direction prefers the called side and falls back to the calling side when the called
            // value is null or empty.
            switch (call.Direction)
            {
                case CallDirection.Incoming:
                    employee.Number = call.CallingNumber;
                    employee.Name = call.CallingName;
                    break;
                case CallDirection.Outgoing:
                    employee.Number = call.CalledNumber;
                    employee.Name = call.CalledName;
                    break;
                default:
                    employee.Number = string.IsNullOrEmpty(call.CalledNumber)
                                          ? call.CallingNumber
                                          : call.CalledNumber;
                    employee.Name = string.IsNullOrEmpty(call.CalledName) ? call.CallingName : call.CalledName;
                    break;
            }

            if (employee.AllEmployeeNumbers.Any(x => x.Number.Equals(employee.Number)))
            {
                return employee;
            }

            // A number containing "+" is typed InternalFull and any other number Private; this
            // entry becomes the only one in the list.
            var number = new EmployeeNumber
                         {
                             NumberType =
                                 employee.Number.Contains("+")
                                     ? EmployeeNumberType.InternalFull
                                     : EmployeeNumberType.Private,
                             Number = employee.Number
                         };

            employee.AllEmployeeNumbers.Add(number);

            return employee;
        }

        protected virtual void Dial(object number)
        {
        }

        protected virtual void Mail(string mail)
        {
            // Hands the mailto URI to the shell, which opens the system's default mail handler.
            Process.Start("mailto:" + mail);
        }

        protected virtual void Open(object number)
        {
        }

        protected virtual void Copy(object number)
        {
            // The parameter must be a string; anything else becomes null, which Clipboard.SetText
            // rejects.
            var selectedNumber = number as string;
            Trace.Info("SelectedNumber: {0}", selectedNumber);
            Clipboard.SetText(selectedNumber);
        }
    }
}
