/*
 * The settings dialog that MainWindow opens. It moves the profile folder through
 * DeckProfile.UseFolder, shows the licence line with a button that opens RegisterWindow, and checks
 * for an update whose installer it downloads through UpdateCheck.DownloadAsync. OK closes it with a
 * true result, so MainWindow reopens the profile and relabels.
 */
using System.IO;
using System.Net.Http;
using System.Windows;

namespace CalneDex.Rmc260.Deck;

public partial class SettingsWindow : Window
{
    string _downloadUrl = "";

    public SettingsWindow() {
        InitializeComponent();
        SourceInitialized += (_, _) => WindowTheme.Apply(this);
        Title = UiText.T("Nastavenia", "Settings");
        FolderLabel.Text = UiText.T("Priečinok profilov", "Profile folder");
        FolderBox.Text = AppSettings.Current.ProfileRoot;
        RegisterButton.Content = UiText.T("Požiadať o licenciu", "Request a licence");
        UpdateButton.Content = UiText.T("Skontrolovať aktualizácie", "Check for updates");
        DownloadButton.Content = UiText.T("Stiahnuť", "Download");
        CancelButton.Content = UiText.T("Zrušiť", "Cancel");
        OkButton.Content = "OK";
        LicenseText.Text = OfficeLicense.Describe();
    }

    void OnRegisterClick(object sender, RoutedEventArgs args) {
        new RegisterWindow { Owner = this }.ShowDialog();
        LicenseText.Text = OfficeLicense.Describe();
    }

    async void OnUpdateClick(object sender, RoutedEventArgs args) {
        UpdateButton.IsEnabled = false;
        var update = await UpdateCheck.LookAsync(AppSettings.Current.UpdateUrl);
        StatusText.Text = update.Message;
        _downloadUrl = update.DownloadUrl;
        DownloadButton.IsEnabled = update.Available;
        UpdateButton.IsEnabled = true;
    }

    async void OnDownloadClick(object sender, RoutedEventArgs args) {
        DownloadButton.IsEnabled = false;
        try {
            StatusText.Text = UiText.T("Uložené: ", "Saved: ") + await UpdateCheck.DownloadAsync(_downloadUrl);
        }
        catch (Exception e) when (e is HttpRequestException or TaskCanceledException or InvalidOperationException or IOException) {
            StatusText.Text = e.Message;
            DownloadButton.IsEnabled = true;
        }
    }

    void OnOkClick(object sender, RoutedEventArgs args) {
        try {
            if (FolderBox.Text.Trim().Length > 0) DeckProfile.UseFolder(FolderBox.Text);
            DialogResult = true;
        }
        catch (Exception e) when (e is IOException or UnauthorizedAccessException or ArgumentException) {
            StatusText.Text = e.Message;
        }
    }
}
