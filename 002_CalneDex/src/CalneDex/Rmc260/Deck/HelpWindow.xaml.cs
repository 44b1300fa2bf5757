/*
 * Builds the help text in code as a stack of wrapped text blocks. ApplyLanguage clears the panel
 * and re-adds a title, an intro note and headed sections in a fixed order, each text chosen by
 * UiText.T from a pair of table strings. Heading-and-body pairs go through the semibold heading
 * overload and then the body overload, while lone notes use the body overload with a top gap and
 * one of two foreground brushes.
 */
using System.Windows;
using System.Windows.Controls;
using Resources;

namespace CalneDex.Rmc260.Deck
{
    public partial class HelpWindow : Window
    {
        public HelpWindow()
        {
            InitializeComponent();
            // Theming waits for SourceInitialized, which WPF raises once the window's native
            // handle exists, rather than running in the constructor.
            SourceInitialized += (_, __) => WindowTheme.Apply(this);
            // Must follow InitializeComponent, because it fills ContentPanel, which only exists
            // once the markup has loaded.
            ApplyLanguage();
        }

        public void ApplyLanguage()
        {
            Title = UiText.T(StringTable.GetString563(), StringTable.GetString564());
            // Clearing first makes a repeated call replace the text instead of appending a second
            // copy below it.
            ContentPanel.Children.Clear();

            // The title is 26-point semibold with no margin, so it sits flush at the top; the
            // integer 26 selects the size-and-margin overload.
            Add(UiText.T(StringTable.GetString565(), StringTable.GetString566()), 26, new Thickness(0));
            // Passing true draws the intro with the soft brush.
            Add(UiText.T(StringTable.GetString567(), StringTable.GetString568()), true);

            Add(UiText.T(StringTable.GetString569(), StringTable.GetString570()), UiText.T(StringTable.GetString571(), StringTable.GetString572()));
            Add(UiText.T(StringTable.GetString573(), StringTable.GetString574()));
            Add(UiText.T(StringTable.GetString575(), StringTable.GetString576()));
            Add(UiText.T(StringTable.GetString577(), StringTable.GetString578()));
            Add(UiText.T(StringTable.GetString579(), StringTable.GetString580()), UiText.T(StringTable.GetString581(), StringTable.GetString582()));
            Add(UiText.T(StringTable.GetString583(), StringTable.GetString584()));
            Add(UiText.T(StringTable.GetString585(), StringTable.GetString586()), UiText.T(StringTable.GetString587(), StringTable.GetString588()));
            Add(UiText.T(StringTable.GetString589(), StringTable.GetString590()));
            Add(UiText.T(StringTable.GetString591(), StringTable.GetString592()));

            Add(UiText.T(StringTable.Str191(), StringTable.GetString593()), UiText.T(StringTable.GetString594(), StringTable.GetString595()));
            Add(UiText.T(StringTable.GetString596(), StringTable.GetString597()), UiText.T(StringTable.GetString598(), StringTable.GetString599()));
            Add(UiText.T(StringTable.GetString600(), StringTable.GetString601()));
            Add(UiText.T(StringTable.GetString602(), StringTable.GetString603()));
            Add(UiText.T(StringTable.GetString604(), StringTable.GetString605()), UiText.T(StringTable.GetString606(), StringTable.GetString607()));

            Add(UiText.T(StringTable.GetString608(), StringTable.GetString609()), UiText.T(StringTable.GetString610(), StringTable.GetString611()));
            Add(UiText.T(StringTable.GetString612(), StringTable.GetString613()));
            Add(UiText.T(StringTable.GetString614(), StringTable.GetString615()), UiText.T(StringTable.GetString616(), StringTable.GetString617()));
        }

        private void Add(string heading, string body)
        {
            // Headings are 18-point with 18 above and 6 below, so the body follows with no margin
            // of its own.
            Add(heading, 18, new Thickness(0, 18, 0, 6));
            Add(body, new Thickness(0));
        }

        private void Add(string text, bool soft = false)
        {
            // Lone notes get 8 above to set them apart from the block before.
            Add(text, new Thickness(0, 8, 0, 0), soft);
        }

        private void Add(string text, double size, Thickness margin)
        {
            ContentPanel.Children.Add(new TextBlock
            {
                Text = text,
                FontSize = size,
                FontWeight = FontWeights.SemiBold,
                Margin = margin,
                TextWrapping = TextWrapping.Wrap
            });
        }

        private void Add(string text, Thickness margin, bool soft = false)
        {
            ContentPanel.Children.Add(new TextBlock
            {
                Text = text,
                Margin = margin,
                TextWrapping = TextWrapping.Wrap,
                LineHeight = 22,
                Foreground = FindResource(soft ? StringTable.GetString619() : StringTable.GetString618()) as System.Windows.Media.Brush
            });
        }
    }
}
