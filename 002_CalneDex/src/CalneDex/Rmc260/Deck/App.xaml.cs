/*
 * Applies WindowTheme to every window as it loads, through one class-wide Loaded handler.
 */
using System.Windows;
using System.Windows.Media;

namespace CalneDex.Rmc260.Deck;

public partial class App : Application
{
    public App()
    {
        EventManager.RegisterClassHandler(typeof(Window), FrameworkElement.LoadedEvent, new RoutedEventHandler((sender, _) =>
        {
            if (sender is Window w) WindowTheme.Apply(w);
        }));
        // HelpWindow's body text and soft note brushes.
        Resources[global::Resources.StringTable.GetString618()] = new SolidColorBrush(Color.FromRgb(230, 230, 230));
        Resources[global::Resources.StringTable.GetString619()] = new SolidColorBrush(Color.FromRgb(160, 160, 160));
    }
}
