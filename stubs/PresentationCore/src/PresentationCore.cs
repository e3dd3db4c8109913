// Stands in for WPF's PresentationCore (not in Mono): the members the desktop client's view models (IpPbx.Client.ViewModel)
// use at run time, so they can be run and tested under Mono.
using System.Reflection;

[assembly: AssemblyVersion("4.0.0.0")]
[assembly: AssemblyFileVersion("4.0.0.0")]

namespace System.Windows
{
    public enum Visibility : byte
    {
        Visible = 0,
        Hidden,
        Collapsed
    }

    /// <summary>One clipboard per process: what SetText put there, GetText reads back.</summary>
    public static class Clipboard
    {
        private static string text = string.Empty;

        public static void SetText(string value) => text = value ?? throw new ArgumentNullException(nameof(value));

        public static string GetText() => text;
    }
}

namespace System.Windows.Input
{
    /// <summary>Commands re-query CanExecute when InvalidateRequerySuggested is called.</summary>
    public static class CommandManager
    {
        public static event EventHandler RequerySuggested;

        public static void InvalidateRequerySuggested() => RequerySuggested?.Invoke(null, EventArgs.Empty);
    }
}

namespace System.Windows.Media
{
    /// <summary>An element with a place on the screen (device pixels).</summary>
    public class Visual : DependencyObject
    {
        public Point ScreenPosition { get; set; }

        public Point PointToScreen(Point point) => new Point(ScreenPosition.X + point.X, ScreenPosition.Y + point.Y);
    }
}
