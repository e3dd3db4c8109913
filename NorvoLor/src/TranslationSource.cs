using System.ComponentModel;

namespace NorvoLor
{
    /// <summary>
    /// A source object for the translation from the key to localized string in XAML views.
    /// </summary>
    /// <seealso cref="System.ComponentModel.INotifyPropertyChanged" />
    public class TranslationSource : INotifyPropertyChanged
    {
        /// <summary>
        /// The instance of <see cref="TranslationSource"/> (singleton).
        /// </summary>
        public static TranslationSource Instance { get; } = new TranslationSource();

        /// <summary>
        /// Gets the <see cref="System.String"/> to get the string for, using the resource.
        /// </summary>
        /// <value>
        /// The <see cref="System.String"/>.
        /// </value>
        /// <param name="key">The string identifier of the value to return</param>
        public string this[string key]
        {
            // Uses CollaborationTool's static Culture and resource manager. The result is empty
            // when the lookup throws.
            get { return CollaborationTool.GetStringRes(key); }
        }

        /// <summary>
        /// Gets a value indicating whether the PropertyChanged event is bound.
        /// </summary>
        public bool PropertyChangedBound
        {
            get
            {
                // InitResourceMgr checks this to skip refreshing when no view is bound.
                return this.PropertyChanged != null;
            }
        }

        /// <summary>
        /// Fires an event to inform that the <see cref="TranslationSource"/> has changed.
        /// </summary>
        public void FirePropertyChangedEvent()
        {
            // An empty property name tells WPF that all properties changed, including the indexer.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(string.Empty));
        }

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
