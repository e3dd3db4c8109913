using System.Windows.Data;

namespace NorvoLor
{
    public class LocalizationExtension : Binding
    {
        /// <summary>
        /// Localizes the string for the given key.
        /// </summary>
        /// <param name="name">The key to localize by.</param>
        public LocalizationExtension(string name) : base("[" + name + "]")
        {
            // The path "[key]" binds to the TranslationSource indexer. A PropertyChanged event
            // with an empty name re-evaluates it.
            Mode = BindingMode.OneWay;
            Source = TranslationSource.Instance;
        }
    }
}
