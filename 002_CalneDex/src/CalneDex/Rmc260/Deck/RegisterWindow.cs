/*
 * A licence request dialog. The constructor fills every label in the current language and starts
 * in personal mode, and two buttons switch the kind, which shows or hides the company fields.
 * Submitting requires the terms box to be ticked, copies all fields into a LicenseRequest and
 * sends it. On success the dialog closes with a true result.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows;
using Resources;

namespace CalneDex.Rmc260.Deck;

public partial class RegisterWindow : Window
{
    /// <summary>
    /// Holds one of two string-table values and starts with the one the personal button sets;
    /// UpdateKind and the request both read it.
    /// </summary>
    string kind = StringTable.IM();

    public RegisterWindow() {
        InitializeComponent();
        SourceInitialized += ApplyTheme;
        // The default country text depends on the UI language.
        CountryBox.Text = UiText.English ? StringTable.iW() : StringTable.iv();
        ApplyTexts();
        UpdateKind();
    }

    void ApplyTexts() {
        Title = UiText.T(StringTable.iw(), StringTable.iX());
        TitleText.Text = UiText.T(StringTable.ix(), StringTable.iY());
        SubtitleText.Text = UiText.T(StringTable.iy(), StringTable.iZ());
        PersonalButton.Content = UiText.T(StringTable.iz(), StringTable.JA());
        CompanyButton.Content = UiText.T(StringTable.Ja(), StringTable.JB());
        FormNoteText.Text = UiText.T(StringTable.Jb(), StringTable.JC());
        FirstNameLabel.Text = UiText.T(StringTable.Jc(), StringTable.JD());
        LastNameLabel.Text = UiText.T(StringTable.Jd(), StringTable.JE());
        EmailLabel.Text = UiText.T(StringTable.Je(), StringTable.JF());
        PhoneLabel.Text = UiText.T(StringTable.Jf(), StringTable.JG());
        StreetLabel.Text = UiText.T(StringTable.Jg(), StringTable.JH());
        ZipLabel.Text = UiText.T(StringTable.Jh(), StringTable.JI());
        CityLabel.Text = UiText.T(StringTable.Ji(), StringTable.JJ());
        CountryLabel.Text = UiText.T(StringTable.Jj(), StringTable.JK());
        FirmNameLabel.Text = UiText.T(StringTable.Jk(), StringTable.JL());
        IcoLabel.Text = UiText.T(StringTable.Jl(), StringTable.JM());
        DicLabel.Text = UiText.T(StringTable.Jm(), StringTable.JN());
        FirmEmailLabel.Text = UiText.T(StringTable.Jn(), StringTable.JO());
        FirmPhoneLabel.Text = UiText.T(StringTable.Jo(), StringTable.JP());
        VatPayerCheckBox.Content = UiText.T(StringTable.Jp(), StringTable.JQ());
        VatPayerLabel.Text = UiText.T(StringTable.Jq(), StringTable.JR());
        IcDphLabel.Text = UiText.T(StringTable.GetString636(), StringTable.Jr());
        TermsCheckBox.Content = UiText.T(StringTable.JS(), StringTable.Js());
        CancelButton.Content = UiText.T(StringTable.JT(), StringTable.Jt());
        SubmitButton.Content = UiText.T(StringTable.JU(), StringTable.Ju());
    }

    void OnPersonalClick(object sender, RoutedEventArgs args) {
        kind = StringTable.IM();
        UpdateKind();
    }

    void OnCompanyClick(object sender, RoutedEventArgs args) {
        kind = StringTable.Im();
        UpdateKind();
    }

    /// <summary>
    /// Company fields show only for the company kind, and the active kind's button is drawn
    /// semi-bold.
    /// </summary>
    void UpdateKind() {
        FirmPanel.Visibility = kind == StringTable.Im() ? Visibility.Visible : Visibility.Collapsed;
        PersonalButton.FontWeight = kind == StringTable.IM() ? FontWeights.SemiBold : FontWeights.Normal;
        CompanyButton.FontWeight = kind == StringTable.Im() ? FontWeights.SemiBold : FontWeights.Normal;
    }

    /// <summary>
    /// Company fields are copied whatever the kind, and seats that do not parse become 0. The
    /// button stays disabled while the request runs. Network errors and timeouts show a fixed
    /// message, while an InvalidOperationException shows its own message; both re-enable the
    /// button.
    /// </summary>
    async void OnSubmitClick(object sender, RoutedEventArgs args) {
        if (TermsCheckBox.IsChecked != true) {
            StatusText.Text = UiText.T(StringTable.CachedString1330(), StringTable.CachedString1331());
            return;
        }
        var request = new LicenseRequest { Kind = kind };
        request.Lang = UiText.English ? StringTable.Str4() : StringTable.Str5();
        request.Seats = int.TryParse(SeatsBox.Text, out int seats) ? seats : 0;
        request.FirstName = FirstNameBox.Text;
        request.LastName = LastNameBox.Text;
        request.Email = EmailBox.Text;
        request.Phone = PhoneBox.Text;
        request.Street = StreetBox.Text;
        request.Zip = ZipBox.Text;
        request.City = CityBox.Text;
        request.Country = CountryBox.Text;
        request.FirmName = FirmNameBox.Text;
        request.Ico = IcoBox.Text;
        request.Dic = DicBox.Text;
        request.IcDph = IcDphBox.Text;
        request.VatPayer = VatPayerCheckBox.IsChecked == true;
        request.FirmEmail = FirmEmailBox.Text;
        request.FirmPhone = FirmPhoneBox.Text;
        request.PersonRole = PersonRoleBox.Text;
        SubmitButton.IsEnabled = false;
        StatusText.Text = UiText.T(StringTable.CachedString1332(), StringTable.CachedString1333());
        try {
            await OfficeLicense.SubmitAsync(request);
            // Setting DialogResult closes the dialog.
            DialogResult = true;
        }
        catch (Exception e)
            when (e is HttpRequestException
                or TaskCanceledException
                or InvalidOperationException) {
            StatusText.Text = e is HttpRequestException or TaskCanceledException
                ? UiText.T(StringTable.CachedString1334(), StringTable.CachedString1335())
                : e.Message;
            SubmitButton.IsEnabled = true;
        }
    }

    /// <summary>
    /// Hooked to SourceInitialized, which fires once the window handle exists.
    /// </summary>
    void ApplyTheme(object? sender, EventArgs args) {
        WindowTheme.Apply(this);
    }
}
