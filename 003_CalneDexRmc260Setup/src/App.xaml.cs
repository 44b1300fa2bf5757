/*
 * Drives a setup window with three pages, language, terms and work, showing one at a time by
 * switching their Visibility. During install, the language choice is stored in _english, and Paint
 * uses it for every visible text. It is then passed as "en" or "sk" to InstallFiles, which runs
 * off the UI thread. InstallFiles unpacks the embedded zip into the per-user app folder, saves the
 * language to settings.json and creates shortcuts. When started with /uninstall, the window opens
 * on the work page, rewires the Run button to Uninstall_Click, and RemoveFiles deletes the
 * shortcuts and the app folder's contents. Both paths stop while a process of the installed
 * program is running.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace CalneDex.Rmc260.Setup;

public partial class App : System.Windows.Application
{
}

public partial class SetupWindow : System.Windows.Window
{
    /// <summary>
    /// Set once from the command line in the constructor. When true, the window skips the language
    /// and terms pages and offers removal instead of installation.
    /// </summary>
    private readonly bool _uninstall;
    /// <summary>
    /// False until the English button is pressed, so Slovak is the default for all texts and for
    /// the language saved at install.
    /// </summary>
    private bool _english;
    /// <summary>
    /// Empty until InstallFiles succeeds. File.Exists is false for an empty path, so Run_Click then
    /// only closes the window.
    /// </summary>
    private string _installedExe = "";

    public SetupWindow()
    {
        InitializeComponent();
        // Matches case-insensitively anywhere in the argument list. The uninstall shortcut made by
        // InstallFiles passes exactly this argument.
        _uninstall = Environment.GetCommandLineArgs().Any(arg => arg.Equals("/uninstall", StringComparison.OrdinalIgnoreCase));
        // Must run after InitializeComponent because it writes to the named controls, and before
        // ShowWork, which then replaces the work-page texts for uninstall mode.
        Paint();
        if (_uninstall)
            ShowWork(false);
    }

    /// <summary>
    /// Re-applies every user-visible string from _english, so each language switch calls it. The
    /// selected language button gets a white border and the other a transparent one.
    /// </summary>
    private void Paint()
    {
        Title = "RMC-260 DECK";
        Caption.Text = _uninstall ? (_english ? "Uninstall RMC-260 DECK" : "Odinštalovať RMC-260 DECK") : "RMC-260 DECK";
        LanguageHeading.Text = _english ? "Language" : "Jazyk";
        LanguageLead.Text = _english ? "Choose the language of the program. After installation it cannot be changed." : "Vyber jazyk programu. Po inštalácii sa už nedá zmeniť.";
        SlovakButton.Content = "Slovenčina";
        EnglishButton.Content = "English";
        SlovakButton.BorderBrush = _english ? Brushes.Transparent : Brushes.White;
        EnglishButton.BorderBrush = _english ? Brushes.White : Brushes.Transparent;
        LanguageNext.Content = _english ? "Continue" : "Pokračovať";
        TermsHeading.Text = _english ? "CalneDex terms" : "Podmienky CalneDex";
        TermsBody.Text = TermsText.Body(_english);
        AgreeBox.Content = _english ? "I agree to the CalneDex terms" : "Súhlasím s podmienkami CalneDex";
        BackButton.Content = _english ? "Back" : "Späť";
        InstallButton.Content = _english ? "Install" : "Inštalovať";
        CloseDone.Content = _english ? "Close" : "Zavrieť";
        RunButton.Content = _english ? "Run" : "Spustiť";
    }

    private void Slovak_Click(object sender, RoutedEventArgs e) { _english = false; Paint(); }

    private void English_Click(object sender, RoutedEventArgs e) { _english = true; Paint(); }

    private void LanguageNext_Click(object sender, RoutedEventArgs e)
    {
        // In uninstall mode this goes straight to the removal prompt instead of the terms page.
        if (_uninstall)
        {
            ShowWork(false);
            return;
        }
        LanguagePage.Visibility = Visibility.Collapsed;
        TermsPage.Visibility = Visibility.Visible;
    }

    private void Back_Click(object sender, RoutedEventArgs e)
    {
        TermsPage.Visibility = Visibility.Collapsed;
        LanguagePage.Visibility = Visibility.Visible;
    }

    private void Agree_Changed(object sender, RoutedEventArgs e)
    {
        // IsChecked is a nullable bool, so comparing with true treats an indeterminate state as
        // not agreed.
        InstallButton.IsEnabled = AgreeBox.IsChecked == true;
    }

    private async void Install_Click(object sender, RoutedEventArgs e)
    {
        // Rechecks consent even though the button is disabled without it, so installation starts
        // only with the box ticked.
        if (AgreeBox.IsChecked != true)
            return;
        // Checked before any file is touched, because the running program's files in the app
        // folder would be in use during extraction.
        if (ProgramIsOpen())
        {
            WorkTextMessage(_english ? "Close RMC-260 DECK first. Then run the installation again." : "Najprv zatvor RMC-260 DECK. Potom inštaláciu spusti znova.");
            ShowWork(false);
            RunButton.Visibility = Visibility.Collapsed;
            return;
        }
        InstallButton.IsEnabled = false;
        ShowWork(true);
        WorkHeading.Text = _english ? "Installing" : "Inštalujem";
        WorkText.Text = _english ? "Copying the program." : "Kopírujem program.";
        RunButton.Visibility = Visibility.Collapsed;
        try
        {
            // Task.Run keeps the window responsive during extraction. After the await, execution
            // returns to the UI thread, so the following lines can set control texts directly.
            _installedExe = await Task.Run(() => InstallFiles(_english ? "en" : "sk"));
            WorkHeading.Text = _english ? "Installed" : "Nainštalované";
            WorkText.Text = _english ? "The program is ready. The language stays as you chose it here." : "Program je pripravený. Jazyk ostane tak, ako si ho vybral tu.";
            RunButton.Visibility = Visibility.Visible;
        }
        catch (Exception ex) when (ex is IOException or UnauthorizedAccessException or InvalidDataException or InvalidOperationException or COMException)
        {
            // I/O, access, invalid-data and shortcut (shell) errors land here, and the exception
            // message is shown as it is. The Run button stays hidden, so nothing can be launched
            // after a failure.
            WorkHeading.Text = _english ? "Installation failed" : "Inštalácia zlyhala";
            WorkText.Text = ex.Message;
        }
    }

    private void ShowWork(bool installing)
    {
        LanguagePage.Visibility = Visibility.Collapsed;
        TermsPage.Visibility = Visibility.Collapsed;
        WorkPage.Visibility = Visibility.Visible;
        // Swaps the Run button's handler so the same button triggers removal. Run_Click is
        // detached first so the handler attached in XAML cannot also launch the program.
        if (_uninstall && !installing)
        {
            WorkHeading.Text = _english ? "Uninstall RMC-260 DECK" : "Odinštalovať RMC-260 DECK";
            WorkText.Text = _english ? "The program will be removed. Profiles and the license stay on the computer." : "Program sa odstráni. Profily a licencia ostanú v počítači.";
            RunButton.Content = _english ? "Uninstall" : "Odinštalovať";
            RunButton.Visibility = Visibility.Visible;
            RunButton.Click -= Run_Click;
            RunButton.Click += Uninstall_Click;
        }
    }

    private void WorkTextMessage(string text)
    {
        WorkText.Text = text;
    }

    private async void Uninstall_Click(object sender, RoutedEventArgs e)
    {
        if (ProgramIsOpen())
        {
            WorkText.Text = _english ? "Close RMC-260 DECK first." : "Najprv zatvor RMC-260 DECK.";
            return;
        }
        // Disabled before the background removal so a second click cannot start another
        // RemoveFiles.
        RunButton.IsEnabled = false;
        try
        {
            await Task.Run(RemoveFiles);
        }
        catch (Exception ex) when (ex is IOException or UnauthorizedAccessException)
        {
            // A file in use or denied stops the removal; the message is shown and the button
            // allows another try.
            WorkHeading.Text = _english ? "Removal failed" : "Odstránenie zlyhalo";
            WorkText.Text = ex.Message;
            RunButton.IsEnabled = true;
            return;
        }
        WorkHeading.Text = _english ? "Removed" : "Odstránené";
        WorkText.Text = _english ? "The program has been removed." : "Program je odstránený.";
        RunButton.Visibility = Visibility.Collapsed;
    }

    private void Run_Click(object sender, RoutedEventArgs e)
    {
        if (File.Exists(_installedExe))
            Process.Start(new ProcessStartInfo(_installedExe) { UseShellExecute = true });
        // Closes whether or not the executable was found.
        Close();
    }

    private void Close_Click(object sender, RoutedEventArgs e) => Close();

    private void Title_Drag(object sender, MouseButtonEventArgs e)
    {
        // The window has no system frame, so this title bar provides dragging. DragMove is only
        // valid while the left button is down.
        if (e.LeftButton == MouseButtonState.Pressed)
            DragMove();
    }

    private static bool ProgramIsOpen()
    {
        // Matches by process name without extension, which is the file name of the executable that
        // InstallFiles unpacks. A running instance from any folder counts.
        return Process.GetProcessesByName("CALNEDEX.RMC260DECK").Length > 0;
    }

    private static string InstallFiles(string language)
    {
        string folder = AppFolder();
        Directory.CreateDirectory(folder);
        Assembly assembly = Assembly.GetExecutingAssembly();
        // Takes the first embedded resource whose name ends with payload.zip, ignoring case, so
        // any prefix on the resource name does not matter.
        string resource = assembly.GetManifestResourceNames().First(name => name.EndsWith("payload.zip", StringComparison.OrdinalIgnoreCase));
        // The stream is written to a fixed temp file because extraction here takes a file path.
        // File.Create replaces any leftover file of that name.
        string zip = Path.Combine(Path.GetTempPath(), "rmc260deck-payload.zip");
        using (Stream input = assembly.GetManifestResourceStream(resource) ?? throw new InvalidDataException("Missing program payload."))
        using (FileStream output = File.Create(zip))
            input.CopyTo(output);
        // Overwrite lets a reinstall replace existing files. Files that are not in the archive
        // stay in place.
        try
        {
            ZipFile.ExtractToDirectory(zip, folder, true);
        }
        finally
        {
            File.Delete(zip);
        }
        string exe = Path.Combine(folder, "CALNEDEX.RMC260DECK.exe");
        // Fails before the language, setup copy or shortcuts are written if the archive lacked the
        // main executable.
        if (!File.Exists(exe))
            throw new FileNotFoundException("CALNEDEX.RMC260DECK.exe");
        RememberLanguage(language);
        string setup = Path.Combine(folder, "CALNEDEX.RMC260DECK.Setup.exe");
        // Copies the running setup into the app folder so the uninstall shortcut has a target
        // there. This is skipped when setup already runs from that file, since it cannot be copied
        // onto itself, or when the process path is unknown.
        if (!string.Equals(Environment.ProcessPath, setup, StringComparison.OrdinalIgnoreCase) && !string.IsNullOrEmpty(Environment.ProcessPath))
            File.Copy(Environment.ProcessPath, setup, true);
        Shortcut(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory), "RMC-260 DECK.lnk"), exe, "");
        string programs = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Programs), "CalneDex");
        Shortcut(Path.Combine(programs, "RMC-260 DECK.lnk"), exe, "");
        // The uninstall shortcut is created only when the setup copy exists, so it never points at
        // a missing file.
        if (File.Exists(setup))
            Shortcut(Path.Combine(programs, "RMC-260 DECK uninstall.lnk"), setup, "/uninstall");
        return exe;
    }

    private static void RememberLanguage(string language)
    {
        // This folder is the parent of AppFolder, so RemoveFiles, which clears only the app
        // subfolder, leaves the settings file in place.
        string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "CalneDex", "RMC260DECK");
        Directory.CreateDirectory(folder);
        string file = Path.Combine(folder, "settings.json");
        JsonObject settings;
        // Existing keys are kept and only Language is overwritten. A file whose JSON root is not
        // an object, such as an array, or that is not valid JSON, is replaced by a new object.
        try
        {
            if (File.Exists(file))
                settings = JsonNode.Parse(File.ReadAllText(file)) as JsonObject ?? new JsonObject();
            else
                settings = new JsonObject();
        }
        catch (JsonException)
        {
            settings = new JsonObject();
        }
        settings["Language"] = language;
        File.WriteAllText(file, settings.ToJsonString(new JsonSerializerOptions { WriteIndented = true }));
    }

    private static void RemoveFiles()
    {
        RemoveShortcut(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory), "RMC-260 DECK.lnk"));
        string programs = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Programs), "CalneDex");
        RemoveShortcut(Path.Combine(programs, "RMC-260 DECK.lnk"));
        RemoveShortcut(Path.Combine(programs, "RMC-260 DECK uninstall.lnk"));
        string folder = AppFolder();
        if (!Directory.Exists(folder))
            return;
        // The running process's own file is skipped because it is in use. When uninstall runs from
        // the copy in the app folder, that file and its folder remain.
        string running = Environment.ProcessPath ?? "";
        foreach (string path in Directory.GetFiles(folder, "*", SearchOption.AllDirectories))
        {
            if (!string.Equals(path, running, StringComparison.OrdinalIgnoreCase))
            {
                // Clearing attributes first lets File.Delete remove read-only files.
                File.SetAttributes(path, FileAttributes.Normal);
                File.Delete(path);
            }
        }
        // Longest paths first, so app\a\b is removed before app\a is tested, and the parent can
        // become empty in the same pass. The app folder itself is not in this list.
        foreach (string path in Directory.GetDirectories(folder, "*", SearchOption.AllDirectories).OrderByDescending(path => path.Length))
        {
            if (!Directory.EnumerateFileSystemEntries(path).Any())
                Directory.Delete(path);
        }
    }

    private static string AppFolder()
    {
        return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "CalneDex", "RMC260DECK", "app");
    }

    private static void Shortcut(string linkPath, string target, string arguments)
    {
        // The null-forgiving operator relies on every caller building linkPath with Path.Combine
        // under a folder.
        Directory.CreateDirectory(Path.GetDirectoryName(linkPath)!);
        // Creates the WScript.Shell COM object through late binding with dynamic. A missing ProgID
        // or a null instance becomes an InvalidOperationException.
        dynamic shell = Activator.CreateInstance(Type.GetTypeFromProgID("WScript.Shell") ?? throw new InvalidOperationException("Shortcut")) ?? throw new InvalidOperationException("Shortcut");
        try
        {
            dynamic link = shell.CreateShortcut(linkPath);
            link.TargetPath = target;
            link.Arguments = arguments;
            // The working directory is the target's folder, so the program starts where its files
            // were unpacked.
            link.WorkingDirectory = Path.GetDirectoryName(target);
            link.Save();
        }
        finally
        {
            // Released in finally so the COM object is freed even when CreateShortcut or Save
            // throws.
            Marshal.FinalReleaseComObject(shell);
        }
    }

    private static void RemoveShortcut(string linkPath)
    {
        // Missing shortcuts are skipped, so removal also works after a partial install or a second
        // run.
        if (File.Exists(linkPath))
            File.Delete(linkPath);
    }
}
