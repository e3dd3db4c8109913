using System.Windows;

// Tells WPF to take the default styles of AudioControl and InputField from Themes/Generic.xaml.
[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]
