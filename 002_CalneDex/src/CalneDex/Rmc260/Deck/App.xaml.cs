/*
 * Applies WindowTheme to every window as it loads, through one class-wide Loaded handler.
 */
using System.Windows;

namespace CalneDex.Rmc260.Deck;

public partial class App : Application
{
    public App() => EventManager.RegisterClassHandler(typeof(Window), FrameworkElement.LoadedEvent, new RoutedEventHandler((sender, _) =>
    {
        if (sender is Window w) WindowTheme.Apply(w);
    }));
}
