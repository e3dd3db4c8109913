/*
 * Holds the shared view-model base. It provides change notification through
 * INotifyPropertyChanged, window position and visibility properties, the call manager passed in by
 * subclasses, and a pixel-to-WPF-unit factor computed once from the screen's horizontal DPI.
 * Subclasses raise notifications either directly through OnPropertyChanged or through SetProperty,
 * which skips values that are unchanged.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Forms;

namespace IpPbx.Client.ViewModel
{
    public abstract class BaseViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Computed once when the type is first used. Multiplying a pixel count by it gives WPF
        /// units: at 120 DPI the factor is 96/120 = 0.8, so 100 px become 80 units.
        /// </summary>
        public static readonly float PixelToWpfUnitsFactor = GetPixelToWpfUnitsFactor();
        private double left;
        private double top;
        private Visibility visibility;

        protected BaseViewModel(Interfaces.ICallMgr callMgr)
        {
            CallMgr = callMgr;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public double Left
        {
            get
            {
                return left;
            }
            set
            {
                // Raises PropertyChanged on every set, even when the value is unchanged. Top and
                // Visibility behave the same way.
                left = value;
                OnPropertyChanged(nameof(Left));
            }
        }

        public double Top
        {
            get
            {
                return top;
            }
            set
            {
                top = value;
                OnPropertyChanged(nameof(Top));
            }
        }

        public Visibility Visibility
        {
            get
            {
                return visibility;
            }
            set
            {
                visibility = value;
                OnPropertyChanged(nameof(Visibility));
            }
        }

        protected Interfaces.ICallMgr CallMgr { get; private set; }

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // Copied to a local so that a handler removed between the null check and the call
            // cannot leave a null delegate to invoke.
            PropertyChangedEventHandler propertyChanged = PropertyChanged;
            if (propertyChanged == null)
            {
                return;
            }

            propertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        protected virtual bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = null)
        {
            // Uses object.Equals, so two nulls count as equal and value types are compared by
            // value. An equal value returns false and sends no notification.
            if (Equals(storage, value))
            {
                return false;
            }

            storage = value;
            if (propertyName != null)
            {
                OnPropertyChanged(propertyName);
            }

            return true;
        }

        private static float GetPixelToWpfUnitsFactor()
        {
            Control ctrl = new Control();
            System.Drawing.Graphics g = ctrl.CreateGraphics();
            // Only the horizontal DPI is read. At the standard 96 DPI the factor is 1.
            return 96f / g.DpiX;
        }
    }
}
