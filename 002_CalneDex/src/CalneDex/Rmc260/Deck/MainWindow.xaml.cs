/*
 * Drives the operator window: it draws the panel, turns serial frames from the hardware into
 * assigned functions and sends them to whichever of three targets the loaded profile names. Link
 * events arrive through Dispatcher.BeginInvoke, so every handler here runs on the UI thread. The
 * mutable DeckProfile in _profile is the shared state: handlers edit and Save it, and LoadProfile
 * swaps it, restarts the links and rebuilds lists and the drawn panel. Target feedback becomes
 * lamp bits for the hardware and lit, blinking and label state on screen, while encoder turns are
 * throttled and shielded from stale echoes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO.Ports;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using DeckControls;
using Resources;
using CalneDex.Rmc260.Core;

namespace CalneDex.Rmc260.Deck;

/// <summary>The operator's screen: a drawn copy of the hardware panel beside the target, connection, assignment and macro controls.</summary>
public partial class MainWindow : Window
{
    /// <summary>
    /// Loaded by the field initialiser, before the constructor body runs, so LoadProfile in the
    /// constructor can work from it at once.
    /// </summary>
    private DeckProfile _profile = DeckProfile.Load();
    /// <summary>
    /// Raised while the code itself fills selectors and text boxes, so their SelectionChanged,
    /// Checked and LostFocus handlers return early instead of saving or reloading half-filled
    /// state.
    /// </summary>
    private bool _loading;

    private readonly PanelLink _link = new();
    private readonly VmixLink _vmix = new();
    /// <summary>
    /// Assigned in the constructor only after the first LoadProfile call, which is why LoadProfile
    /// tests it for null before starting the links.
    /// </summary>
    private readonly VmixWatch _watch;
    /// <summary>
    /// Latest mixer snapshot; VmixCommandFor also edits its overlay flags locally so lamps and the
    /// next press see a toggle before the next poll arrives.
    /// </summary>
    private VmixSnapshot _vmixSnapshot;
    /// <summary>
    /// Drawn panel elements keyed by control id; filled once by BuildPanel and walked by
    /// ShowSelected on every redraw.
    /// </summary>
    private readonly Dictionary<string, ControlElement> _controls = new();
    /// <summary>
    /// Time of the last press per gesture key, used by HandleFrame to drop repeats that arrive
    /// within 180 ms.
    /// </summary>
    private readonly Dictionary<string, DateTime> _pressedAt = new();

    /// <summary>
    /// The last fader element built by BuildPanel; the T-bar position read in HandleFrame is
    /// mirrored onto it.
    /// </summary>
    private SliderControl? _fader;
    /// <summary>
    /// True while the next press, on the hardware or on the drawn panel, should bind the selected
    /// function instead of running it.
    /// </summary>
    private bool _learning;
    /// <summary>
    /// Control id last clicked or assigned; used by the remove button and drawn as armed.
    /// </summary>
    private string? _selectedControl;

    /// <summary>
    /// Set once SendFade has posted its two opening commands, so they go out only with the first
    /// level sent.
    /// </summary>
    private bool _fadeInitSent;
    private DispatcherTimer? _fadeTimer;
    private bool _fadeTimerHooked;
    private DeckFunction? _fadeTarget;
    /// <summary>
    /// Level waiting to be sent, 0 to 255; -1 means no fade has started and SendFade stops its
    /// timer.
    /// </summary>
    private int _fadeValue = -1;
    /// <summary>
    /// Level last posted, so SendFade skips ticks where the T-bar has not moved.
    /// </summary>
    private int _fadeSent = -1;

    private bool _panelOpen;
    /// <summary>
    /// Null until the first LoadLicense call, so that first call always counts as a change and may
    /// report.
    /// </summary>
    private bool? _lastAllowance;
    /// <summary>
    /// Port the operator opened; kept after a lost link so the reconnect timer knows where to
    /// retry, cleared when the operator closes the panel.
    /// </summary>
    private string? _openPort;
    private DispatcherTimer? _reconnectTimer;
    /// <summary>
    /// Guards against adding the Tick handler more than once, since CheckPanelConnection can run
    /// many times for one timer.
    /// </summary>
    private bool _reconnectHooked;

    /// <summary>
    /// Inputs parsed from the latest snapshot, edited locally by mute, volume and encoder changes
    /// until the mixer reports back.
    /// </summary>
    private readonly List<VmixTile> _vmixTiles = new();
    /// <summary>
    /// Numbers and titles of the tiles last used to build the function list; the list is rebuilt
    /// only when this changes.
    /// </summary>
    private string _vmixTilesSignature = StringTable.Str3();
    /// <summary>
    /// Local mirrors of mixer audio levels that encoder turns step from; MergeAudioState overwrites
    /// them unless an echo is still pending.
    /// </summary>
    private int _masterVolume = 100;
    private bool _masterMuted;
    private int _headphones = 100;
    /// <summary>
    /// One level per bus, indexed by the offset of the bus letter from 'a', so index 0 is bus a and
    /// index 6 is bus g.
    /// </summary>
    private readonly int[] _busVolumes = { 100, 100, 100, 100, 100, 100, 100 };

    private DateTime _echoHoldUntil;
    /// <summary>
    /// Canonical encoder target last turned or sent; echo checks apply only to values for this
    /// target.
    /// </summary>
    private string? _encoderTarget;
    private int _encoderTile;
    private int _encoderValue;
    /// <summary>
    /// Starts at int.MinValue so the first value FlushEncoder sees always differs and is sent.
    /// </summary>
    private int _encoderSentValue = int.MinValue;
    /// <summary>
    /// True when the mixer has reported the last sent value, or when nothing has been sent yet.
    /// </summary>
    private bool _encoderEchoed = true;
    private DateTime _encoderSentAt;
    private DateTime _encoderTurnedAt;
    /// <summary>
    /// True while a turned value has not yet been posted; FlushEncoder clears it.
    /// </summary>
    private bool _encoderPending;
    /// <summary>
    /// Earliest time FlushEncoder may post again; each post pushes it 50 ms ahead, throttling
    /// bursts of detents.
    /// </summary>
    private DateTime _encoderNextSend;
    private DispatcherTimer? _encoderTimer;
    private bool _encoderTimerHooked;

    /// <summary>
    /// Function ids collected by the add-step button, in order, until the macro is saved.
    /// </summary>
    private readonly List<string> _macroDraft = new();

    private readonly AtemLink _atem = new();
    private readonly ResolumeLink _resolume = new();
    /// <summary>
    /// Set by the first ready event from the ATEM link; null until then, and the ATEM catalog falls
    /// back to an empty device.
    /// </summary>
    private AtemDevice? _atemDevice;
    private string _atemText = StringTable.Str3();
    /// <summary>
    /// Start at -1 so no bus key matches as live before the first mix report.
    /// </summary>
    private long _atemProgram = -1;
    private long _atemPreview = -1;
    private bool _atemFadeToBlack;
    private ResolumeShow? _resolumeShow;
    /// <summary>
    /// Columns and clips of the last show, compared in ApplyResolume so the function list is only
    /// rebuilt when the show's layout changes.
    /// </summary>
    private string _resolumeSignature = StringTable.Str3();

    /// <summary>
    /// Which tile field an encoder target changes, so MergeAudioState knows which incoming value to
    /// hold back during an echo.
    /// </summary>
    private enum TileAudioProperty
    {
        Volume = 0,
        Gain = 1,
        Balance = 2,
    }

    /// <summary>
    /// Order matters here: profile, lists and drawn panel are built before link events are hooked,
    /// and StartLinks is called explicitly once _watch exists, because the LoadProfile call above
    /// skipped it.
    /// </summary>
    public MainWindow()
    {
        InitializeComponent();
        SourceInitialized += (_, _) => WindowTheme.Apply(this);
        // The three entries are matched by text in TargetSelector_OnSelectionChanged; anything
        // other than the second or third maps to the default target.
        targetSelector.ItemsSource = new[] { StringTable.GetString621(), StringTable.GetString622(), StringTable.GetString623() };
        // Link events are raised outside the UI thread's control flow, so each one is queued onto
        // the dispatcher before it touches controls.
        _atem.Failed += message => Dispatcher.BeginInvoke(() => statusText.Text = message);
        _atem.Ready += device => Dispatcher.BeginInvoke(() => ApplyAtem(device));
        _atem.MixChanged += mix => Dispatcher.BeginInvoke(() => ApplyAtem(mix));
        _resolume.Failed += message => Dispatcher.BeginInvoke(() =>
        {
            // Failures from a link are shown only while that link's target is active, so a
            // background link cannot overwrite the current target's messages.
            if (IsResolume) statusText.Text = message;
        });
        _resolume.Updated += show => Dispatcher.BeginInvoke(() => ApplyResolume(show));
        BuildAssignTargets();
        LoadProfile(_profile);
        EnsureTbarAssignment();
        BuildPanel();
        ShowSelected();
        RefreshProfileList();
        RefreshComPorts();
        _link.Frame += frame => Dispatcher.BeginInvoke(() => HandleFrame(frame));
        _link.Status += message => Dispatcher.BeginInvoke(() => panelStatusText.Text = message);
        // A lost serial link starts the reconnect loop rather than closing the panel state.
        _link.Lost += () => Dispatcher.BeginInvoke(new Action(CheckPanelConnection));
        // Closing is cancelled while the panel is open; see OnWindowClosing.
        Closing += OnWindowClosing;
        _vmix.Failed += message => Dispatcher.BeginInvoke(() =>
        {
            if (!IsAtem && !IsResolume) statusText.Text = message;
        });
        _watch = new VmixWatch(ReadVmixEndpoint);
        _watch.Updated += snapshot => Dispatcher.BeginInvoke(() => ApplyVmixSnapshot(snapshot));
        _watch.Failed += message => Dispatcher.BeginInvoke(() =>
        {
            if (!IsAtem && !IsResolume) vmixStatusText.Text = message;
        });
        StartLinks();
        Closed += (_, _) =>
        {
            // Saving the endpoint is wrapped so a failed save cannot stop the links being
            // disposed.
            try { SaveVmixEndpoint(); }
            catch { }
            _watch.Dispose();
            _link.Dispose();
            _vmix.Dispose();
            _atem.Dispose();
            _resolume.Dispose();
        };
        // The language must be chosen before ApplyLanguage writes every label.
        UiText.Use(AppSettings.Current.Language);
        ApplyLanguage();

        // Every 60 seconds an expired licence is dropped, a claim is attempted and the allowance
        // is pushed to the panel link; LoadLicense reports only when the allowance changes.
        var licenseTimer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(60) };
        licenseTimer.Tick += async (_, _) =>
        {
            OfficeLicense.DropIfExpired();
            await OfficeLicense.ClaimAsync();
            LoadLicense();
        };
        licenseTimer.Start();
        OfficeLicense.Changed += () => Dispatcher.BeginInvoke(new Action(LoadLicense));

        // Each UiText.T call here and below takes two texts, one per language, and returns the one
        // for the current language.
        statusText.Text = UiText.T(StringTable.GetString624() + _profile.Name + StringTable.GetString625(),
            StringTable.GetString626() + _profile.Name + StringTable.GetString627());
        // Not awaited; started from the constructor on the UI thread, so its continuations return
        // there and may set statusText.
        _ = RunStartupAsync();
    }

    /// <summary>Labels that do not depend on the selected target or loaded profile.</summary>
    private void ApplyLanguage()
    {
        helpButton.Content = UiText.T(StringTable.GetString563(), StringTable.GetString564());
        settingsButton.ToolTip = UiText.T(StringTable.GetString628(), StringTable.GetString629());
        // The button text follows the open state, so a language change does not show the wrong
        // action.
        panelOpenButton.Content = _panelOpen ? UiText.T(StringTable.GetString632(), StringTable.GetString633()) : UiText.T(StringTable.GetString630(), StringTable.GetString631());
        // The panel status is reset only while closed, keeping any live connection message.
        if (!_panelOpen) panelStatusText.Text = UiText.T(StringTable.GetString634(), StringTable.GetString635());
        groupLabel.Text = UiText.T(StringTable.GetString636(), StringTable.GetString637());
        encoderStepLabel.Text = UiText.T(StringTable.GetString638(), StringTable.GetString639());
        encoderStepBox.ToolTip = UiText.T(StringTable.GetString640(), StringTable.GetString641());
        encoderHintText.Text = UiText.T(StringTable.GetString642(), StringTable.GetString643());
        saveMacroButton.Content = UiText.T(StringTable.GetString644(), StringTable.GetString645());
        addStepButton.Content = UiText.T(StringTable.GetString646(), StringTable.GetString647());
        addStepButton.ToolTip = UiText.T(StringTable.GetString648(), StringTable.GetString649());
        macroNameBox.ToolTip = UiText.T(StringTable.GetString650(), StringTable.GetString651());
        invertTbarCheck.Content = UiText.T(StringTable.GetString652(), StringTable.GetString653());
        removeAssignmentButton.Content = UiText.T(StringTable.GetString654(), StringTable.GetString655());
        functionHintLabel.Text = UiText.T(StringTable.GetString656(), StringTable.GetString657());
        newProfileButton.Content = UiText.T(StringTable.GetString658(), StringTable.GetString659());
        newProfileButton.ToolTip = UiText.T(StringTable.GetString660(), StringTable.GetString661());
        newProfileNameBox.ToolTip = UiText.T(StringTable.GetString662(), StringTable.GetString663());
        atemHostBox.ToolTip = UiText.T(StringTable.GetString664(), StringTable.GetString665());
        resolumeHostBox.ToolTip = UiText.T(StringTable.GetString666(), StringTable.GetString667());
        resolumePortBox.ToolTip = UiText.T(StringTable.GetString668(), StringTable.GetString669());
        vmixPortBox.ToolTip = UiText.T(StringTable.GetString670(), StringTable.GetString671());
        vmixWebPortBox.ToolTip = UiText.T(StringTable.GetString672(), StringTable.GetString673());
        // Lists and target rows hold translated text too, so they are rebuilt after the labels.
        UpdateTargetRows();
        BuildAssignTargets();
        BuildAssignGroups();
        ShowSelected();
        // Open help windows are relabelled as well so they match the new language.
        foreach (HelpWindow help in Application.Current.Windows.OfType<HelpWindow>()) help.ApplyLanguage();
    }

    /// <summary>
    /// Fills the group filter for the active target and selects the first entry, which
    /// BuildAssignGroups treats as no filter. The change handler is suppressed by _loading, so
    /// callers follow this with BuildAssignGroups.
    /// </summary>
    private void BuildAssignTargets()
    {
        _loading = true;
        var options = new List<string> { StringTable.GetString674() };
        if (IsAtem) options.AddRange([StringTable.Str191(), StringTable.Str178(), StringTable.Str203()]);
        else if (IsResolume) options.AddRange([StringTable.GetString675(), StringTable.GetString676(), StringTable.GetString677()]);
        else
        {
            // For the default target the groups come from the static function list, plus the group
            // that AllFunctions and ResolveFunction give macros, added when no static function
            // uses it.
            options.AddRange(DeckFunction.All.Select(f => f.Group).Distinct());
            if (!options.Contains(StringTable.GetString642())) options.Add(StringTable.GetString642());
        }
        groupSelector.ItemsSource = options;
        groupSelector.SelectedIndex = 0;
        _loading = false;
    }

    private void GroupSelector_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        if (_loading || groupSelector.SelectedItem is not string) return;
        BuildAssignGroups();
    }

    /// <summary>
    /// Rebuilds the function list for the selected group, marking rows whose id is already used by
    /// any assignment in the active map. The selection is kept by function id across the rebuild;
    /// if that function is no longer listed the list ends with nothing selected.
    /// </summary>
    private void BuildAssignGroups()
    {
        if (groupSelector.SelectedItem is not string group) return;
        var selectedId = (functionList.SelectedItem as FunctionRow)?.Function.Id;
        var assigned = ActiveAssignments.Values.ToHashSet(StringComparer.Ordinal);
        var source = IsAtem ? AtemFunctions() : IsResolume ? ResolumeFunctions() : AllFunctions();
        var rows = source
            .Where(f => group == StringTable.GetString674() || f.Group == group)
            .Select(f => new FunctionRow(f, assigned.Contains(f.Id)))
            .ToList();
        functionList.ItemsSource = rows;
        if (selectedId != null)
            functionList.SelectedItem = rows.FirstOrDefault(row => row.Function.Id == selectedId);
    }

    /// <summary>
    /// For the default target only, makes sure the Str76 key holds a fader function: if it is
    /// unassigned, or assigned to an id DeckFunction.Find cannot resolve or that is not a fader, it
    /// is set to Str199 and saved.
    /// </summary>
    private void EnsureTbarAssignment()
    {
        if (!string.Equals(_profile.Target, StringTable.Str47(), StringComparison.OrdinalIgnoreCase)) return;
        // Reads Assignments directly, which is the active map for this target.
        if (_profile.Assignments.TryGetValue(StringTable.Str76(), out var functionId) && (DeckFunction.Find(functionId)?.Fader ?? false)) return;
        _profile.Assignments[StringTable.Str76()] = StringTable.Str199();
        _profile.Save();
        BuildAssignGroups();
    }

    /// <summary>
    /// Swaps the shared profile and refreshes every view of it. Boxes are filled under _loading so
    /// their handlers do not save partial values back into the new profile.
    /// </summary>
    private void LoadProfile(DeckProfile profile)
    {
        _profile = profile;
        _loading = true;
        vmixHostBox.Text = _profile.VmixHost;
        vmixPortBox.Text = _profile.VmixPort.ToString();
        vmixWebPortBox.Text = _profile.VmixWebPort.ToString();
        invertTbarCheck.IsChecked = _profile.InvertTbar;
        // The step is clamped for display only; the stored value is clamped wherever it is used,
        // e.g. 25 shows as 10.
        encoderStepBox.Text = Math.Clamp(_profile.EncoderStep, 1, 10).ToString();
        atemHostBox.Text = _profile.AtemHost;
        resolumeHostBox.Text = _profile.ResolumeHost;
        resolumePortBox.Text = _profile.ResolumePort.ToString();
        // Setting the target selector from the profile keeps it in step when a profile of another
        // target is loaded; _loading stops this from reloading.
        targetSelector.SelectedItem = IsAtem ? StringTable.GetString622() : IsResolume ? StringTable.GetString623() : StringTable.GetString621();
        UpdateTargetRows();
        _loading = false;
        // _watch is still null when the constructor makes its first call here.
        if (_watch != null) StartLinks();
        BuildAssignTargets();
        UpdateLamps();
        ShowSelected();
        BuildAssignGroups();
    }

    /// <summary>
    /// Lists the saved profiles of the current target and reselects the loaded one by
    /// case-insensitive name; with no match the selector ends empty.
    /// </summary>
    private void RefreshProfileList()
    {
        _loading = true;
        var names = DeckProfile.Names(_profile.Target);
        profileSelector.ItemsSource = names;
        profileSelector.SelectedItem = names.FirstOrDefault(name => string.Equals(name, _profile.Name, StringComparison.OrdinalIgnoreCase));
        _loading = false;
    }

    private void ProfileSelector_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        if (_loading || profileSelector.SelectedItem is not string name) return;
        // Reselecting the loaded profile, in any letter case, does nothing.
        if (string.Equals(name, _profile.Name, StringComparison.OrdinalIgnoreCase)) return;
        var profile = DeckProfile.Find(_profile.Target, name);
        // Find returns null when the profile is gone from the list's source, and the selection is
        // then ignored.
        if (profile == null) return;
        LoadProfile(profile);
        EnsureTbarAssignment();
        statusText.Text = UiText.T(StringTable.GetString624() + profile.Name + StringTable.GetString678(),
            StringTable.GetString626() + profile.Name + StringTable.GetString679());
    }

    /// <summary>
    /// Saves the current profile under a new name and switches to the copy; empty names and names
    /// already used for this target are rejected with a message.
    /// </summary>
    private void NewProfileButton_OnClick(object sender, RoutedEventArgs e)
    {
        var name = newProfileNameBox.Text.Trim();
        if (name.Length == 0)
        {
            statusText.Text = UiText.T(StringTable.GetString680(), StringTable.GetString681());
            return;
        }
        if (DeckProfile.Find(_profile.Target, name) != null)
        {
            statusText.Text = UiText.T(StringTable.GetString624() + name + StringTable.GetString682(),
                StringTable.GetString626() + name + StringTable.GetString683());
            return;
        }
        // The endpoint boxes are saved first so the copy carries any edits not yet committed by a
        // LostFocus.
        SaveVmixEndpoint();
        // Captured before LoadProfile replaces _profile, for the status message.
        var sourceName = _profile.Name;
        var profile = _profile.Copy(name);
        profile.Save();
        LoadProfile(profile);
        RefreshProfileList();
        newProfileNameBox.Text = StringTable.Str3();
        statusText.Text = UiText.T(StringTable.GetString624() + name + StringTable.GetString684() + sourceName + StringTable.GetString685(),
            StringTable.GetString626() + name + StringTable.GetString686() + sourceName + StringTable.GetString687());
    }

    /// <summary>
    /// Endpoint callback for the watcher; Dispatcher.Invoke reads the boxes on the UI thread
    /// whatever thread calls it. A blank host gives Str50 and an unparsable web port gives 8088.
    /// </summary>
    private (string Host, int Port) ReadVmixEndpoint()
    {
        var host = StringTable.Str50();
        var port = 8088;
        Dispatcher.Invoke(() =>
        {
            host = string.IsNullOrWhiteSpace(vmixHostBox.Text) ? StringTable.Str50() : vmixHostBox.Text.Trim();
            port = int.TryParse(vmixWebPortBox.Text, out var parsed) ? parsed : 8088;
        });
        return (host, port);
    }

    /// <summary>
    /// Target names compare case-insensitively; a profile naming neither of these two is treated as
    /// the default target.
    /// </summary>
    private bool IsAtem => string.Equals(_profile.Target, StringTable.Str45(), StringComparison.OrdinalIgnoreCase);
    private bool IsResolume => string.Equals(_profile.Target, StringTable.Str46(), StringComparison.OrdinalIgnoreCase);
    /// <summary>
    /// Returns the live dictionary stored in the profile, so adding or removing here edits the
    /// profile that Save writes.
    /// </summary>
    private Dictionary<string, string> ActiveAssignments =>
        IsAtem ? _profile.AtemAssignments : IsResolume ? _profile.ResolumeAssignments : _profile.Assignments;

    /// <summary>
    /// Ignored when the target has changed since the link reported; otherwise stores the device and
    /// rebuilds the lists, since ATEM functions are generated from its inputs.
    /// </summary>
    private void ApplyAtem(AtemDevice device)
    {
        if (!IsAtem) return;
        _atemDevice = device;
        var audio = device.Fairlight ? StringTable.GetString691() : device.ClassicAudio ? StringTable.GetString690() : UiText.T(StringTable.GetString688(), StringTable.GetString689());
        // Kept in _atemText so each mix update can append program and preview names to the same
        // device summary.
        _atemText = device.Product + StringTable.Str119() + device.Inputs.Count.ToString() + UiText.T(StringTable.GetString692(), StringTable.GetString693()) +
                    StringTable.GetString694() + device.MixEffects.ToString() + StringTable.GetString695() + device.UpstreamKeys.ToString() +
                    StringTable.GetString696() + device.DownstreamKeys.ToString() + StringTable.Str119() + audio;
        atemStatusText.Text = _atemText;
        BuildAssignTargets();
        BuildAssignGroups();
        ShowSelected();
    }

    /// <summary>
    /// Records program, preview and fade-to-black for IsLive and drives the hardware lamps straight
    /// from the mix report, with all seven toggle lamps off.
    /// </summary>
    private void ApplyAtem(AtemMix mix)
    {
        if (!IsAtem) return;
        _atemProgram = mix.Program;
        _atemPreview = mix.Preview;
        _atemFadeToBlack = mix.FullyBlack;
        _link.SetLamps(AtemLamps.BusNibble(mix.Program), AtemLamps.BusNibble(mix.Preview), false, false, false, false, false, false, false, TransitionLampBits());
        // Falls back to the raw input number when no device has been reported yet.
        var program = _atemDevice?.InputName(mix.Program) ?? mix.Program.ToString();
        var preview = _atemDevice?.InputName(mix.Preview) ?? mix.Preview.ToString();
        atemStatusText.Text = _atemText + StringTable.GetString697() + program + UiText.T(StringTable.GetString698(), StringTable.GetString699()) + preview;
        ShowSelected();
    }

    /// <summary>
    /// Stores the show for lamps, labels and clip names and shows a summary with at most the first
    /// three connected clips.
    /// </summary>
    private void ApplyResolume(ResolumeShow show)
    {
        if (!IsResolume) return;
        _resolumeShow = show;
        var live = show.Clips
            .Where(clip => clip.Connected)
            .Select(clip => UiText.T(StringTable.GetString807(), StringTable.GetString1048()) + clip.Layer.ToString() + StringTable.GetString794() + clip.Name)
            .ToList();
        resolumeStatusText.Text = (show.Name.Length == 0 ? StringTable.GetString623() : show.Name) + StringTable.Str119() +
                                  show.Columns.Count.ToString() + UiText.T(StringTable.GetString700(), StringTable.GetString701()) + StringTable.Str119() +
                                  show.Clips.Count.ToString() + UiText.T(StringTable.GetString702(), StringTable.GetString703()) +
                                  (live.Count == 0 ? StringTable.Str3() : StringTable.Str119() + string.Join(StringTable.GetString704(), live.Take(3)));
        // The signature joins column indexes and names with clip positions and names; playback
        // changes alone leave it unchanged, so the function list is not rebuilt on every update.
        var signature = string.Join(StringTable.GetString705(), show.Columns.Select(column => column.Index.ToString() + column.Name)) +
                        StringTable.GetString706() +
                        string.Join(StringTable.GetString705(), show.Clips.Select(clip => clip.Layer.ToString() + StringTable.Str113() + clip.Column.ToString() + StringTable.Str113() + clip.Name));
        if (signature != _resolumeSignature)
        {
            _resolumeSignature = signature;
            BuildAssignTargets();
            BuildAssignGroups();
        }
        UpdateLamps();
        ShowSelected();
    }

    /// <summary>
    /// Catalog rows become functions with no command text; before the first show arrives an empty
    /// show is used.
    /// </summary>
    private IEnumerable<DeckFunction> ResolumeFunctions()
    {
        foreach (var (id, group, name, fader) in ResolumeCatalog.Rows(_resolumeShow ?? new ResolumeShow()))
            yield return new DeckFunction(id, group, name, StringTable.Str3(), fader);
    }

    /// <summary>
    /// Before the first device report an empty device is used, so the list holds only what the
    /// catalog yields for it.
    /// </summary>
    private IEnumerable<DeckFunction> AtemFunctions()
    {
        foreach (var (id, group, name, fader) in AtemCatalog.Rows(_atemDevice ?? new AtemDevice()))
            yield return new DeckFunction(id, group, name, StringTable.Str3(), fader);
    }

    /// <summary>
    /// Static functions except slot ids, which are replaced by generated preview and program pairs,
    /// followed by one function per saved macro.
    /// </summary>
    private IEnumerable<DeckFunction> AllFunctions()
    {
        foreach (var function in DeckFunction.All)
        {
            if (TryParseSlot(function.Id, out _)) continue;
            yield return function;
        }
        // Slot numbers come from the known tiles, deduplicated and sorted, e.g. tiles 3, 1, 3 give
        // slots 1 and 3; with no tiles, slots 1 to 30 are offered.
        var inputs = _vmixTiles.Count != 0
            ? _vmixTiles.Select(tile => tile.Number).Distinct().OrderBy(number => number)
            : Enumerable.Range(1, 30);
        foreach (var number in inputs)
        {
            yield return new DeckFunction(StringTable.Str202() + number.ToString(), StringTable.Str203(), PreviewSlotLabel(number), StringTable.Str206() + number.ToString(), false);
            yield return new DeckFunction(StringTable.Str207() + number.ToString(), StringTable.Str178(), ProgramSlotLabel(number), StringTable.Str209() + number.ToString(), false);
        }
        foreach (var macro in _profile.Macros ?? new List<DeckMacro>())
            yield return new DeckFunction(StringTable.GetString796() + macro.Name, StringTable.GetString642(), macro.Name, StringTable.Str3(), false);
    }

    /// <summary>
    /// Switches target by loading that target's profile; the current endpoint boxes are saved into
    /// the old profile first, because LoadProfile replaces it.
    /// </summary>
    private void TargetSelector_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        if (_loading || targetSelector.SelectedItem is not string selected) return;
        var target = selected == StringTable.GetString622() ? StringTable.Str45()
            : selected == StringTable.GetString623() ? StringTable.Str46()
            : StringTable.Str47();
        if (string.Equals(_profile.Target, target, StringComparison.OrdinalIgnoreCase)) return;
        SaveVmixEndpoint();
        _profile.AtemHost = atemHostBox.Text.Trim();
        _profile.ResolumeHost = string.IsNullOrWhiteSpace(resolumeHostBox.Text) ? StringTable.Str50() : resolumeHostBox.Text.Trim();
        // A missing, unparsable or non-positive port falls back to 8080.
        _profile.ResolumePort = int.TryParse(resolumePortBox.Text, out var port) && port > 0 ? port : 8080;
        _profile.Save();
        LoadProfile(DeckProfile.Open(target));
        RefreshProfileList();
        EnsureTbarAssignment();
        statusText.Text = target == StringTable.Str45() ? UiText.T(StringTable.GetString707(), StringTable.GetString708())
            : target == StringTable.Str46() ? UiText.T(StringTable.GetString709(), StringTable.GetString710())
            : UiText.T(StringTable.GetString711(), StringTable.GetString712());
    }

    /// <summary>
    /// The ATEM port is fixed at 9910 on every save; the link is pointed at the host only while
    /// ATEM is the active target.
    /// </summary>
    private void AtemHostBox_OnLostFocus(object sender, RoutedEventArgs e)
    {
        if (_loading) return;
        _profile.AtemHost = atemHostBox.Text.Trim();
        _profile.AtemPort = 9910;
        _profile.Save();
        if (IsAtem) _atem.Use(_profile.AtemHost);
    }

    private void ResolumeEndpoint_OnLostFocus(object sender, RoutedEventArgs e)
    {
        if (_loading) return;
        _profile.ResolumeHost = string.IsNullOrWhiteSpace(resolumeHostBox.Text) ? StringTable.Str50() : resolumeHostBox.Text.Trim();
        _profile.ResolumePort = int.TryParse(resolumePortBox.Text, out var port) && port > 0 ? port : 8080;
        // The normalised port is written back, so a bad entry visibly becomes 8080.
        resolumePortBox.Text = _profile.ResolumePort.ToString();
        _profile.Save();
        if (IsResolume) _resolume.Use(_profile.ResolumeHost, _profile.ResolumePort);
    }

    /// <summary>
    /// Keeps exactly one target's connection running: the others are paused, held or stopped. For
    /// ATEM with no host the ATEM link is stopped too.
    /// </summary>
    private void StartLinks()
    {
        if (IsAtem)
        {
            _watch.Pause();
            _vmix.Hold(true);
            _resolume.Stop();
            if (_profile.AtemHost.Length > 0)
            {
                _atem.Use(_profile.AtemHost);
                return;
            }
            _atem.Stop();
            return;
        }
        if (IsResolume)
        {
            _watch.Pause();
            _vmix.Hold(true);
            _atem.Stop();
            _resolume.Use(_profile.ResolumeHost, _profile.ResolumePort);
            return;
        }
        _atem.Stop();
        _resolume.Stop();
        _vmix.Hold(false);
        _watch.Start();
    }

    /// <summary>
    /// Shows only the connection boxes, status lines and rows that apply to the active target;
    /// encoder and macro rows are for the default target only.
    /// </summary>
    private void UpdateTargetRows()
    {
        var atem = IsAtem;
        var resolume = IsResolume;
        targetLabel.Text = atem ? StringTable.GetString622() : resolume ? StringTable.GetString623() : StringTable.GetString621();
        atemHostBox.Visibility = atem ? Visibility.Visible : Visibility.Collapsed;
        resolumeHostBox.Visibility = resolume ? Visibility.Visible : Visibility.Collapsed;
        resolumePortBox.Visibility = resolume ? Visibility.Visible : Visibility.Collapsed;
        vmixHostBox.Visibility = atem | resolume ? Visibility.Collapsed : Visibility.Visible;
        vmixPortBox.Visibility = atem | resolume ? Visibility.Collapsed : Visibility.Visible;
        vmixWebPortBox.Visibility = atem | resolume ? Visibility.Collapsed : Visibility.Visible;
        vmixStatusText.Visibility = atem | resolume ? Visibility.Collapsed : Visibility.Visible;
        atemStatusText.Visibility = atem ? Visibility.Visible : Visibility.Collapsed;
        resolumeStatusText.Visibility = resolume ? Visibility.Visible : Visibility.Collapsed;
        vmixRow.Visibility = atem | resolume ? Visibility.Collapsed : Visibility.Visible;
        encoderHintText.Visibility = atem | resolume ? Visibility.Collapsed : Visibility.Visible;
        macroRow.Visibility = atem | resolume ? Visibility.Collapsed : Visibility.Visible;
        targetHintText.Text = atem ? UiText.T(StringTable.GetString717(), StringTable.GetString718())
            : resolume ? UiText.T(StringTable.GetString715(), StringTable.GetString716())
            : UiText.T(StringTable.GetString713(), StringTable.GetString714());
    }

    /// <summary>
    /// While another target is active the snapshot is only stored, so switching back starts from
    /// current state without redrawing now.
    /// </summary>
    private void ApplyVmixSnapshot(VmixSnapshot snapshot)
    {
        if (IsAtem || IsResolume)
        {
            _vmixSnapshot = snapshot;
            return;
        }
        // Compared before the field is overwritten; the panel is redrawn only when the snapshot
        // differs.
        var changed = snapshot != _vmixSnapshot;
        _vmixSnapshot = snapshot;
        ApplyVmixTiles(snapshot);
        UpdateLamps();
        // Lists overlay numbers 1 to 4 that are on, e.g. overlays 2 and 4 on gives "2" and "4"
        // joined by the GetString704 separator.
        var overlays = new[] { 1, 2, 3, 4 }.Where(snapshot.Overlay).ToArray();
        var text = UiText.T(StringTable.GetString719(), StringTable.GetString719()) + InputLabel(snapshot.Program) +
                   UiText.T(StringTable.GetString698(), StringTable.GetString699()) + InputLabel(snapshot.Preview) +
                   StringTable.Str119() + BankText();
        if (overlays.Length != 0)
            text = text + UiText.T(StringTable.GetString720(), StringTable.GetString720()) + string.Join(StringTable.GetString704(), overlays);
        if (snapshot.FadeToBlack)
            text += UiText.T(StringTable.GetString721(), StringTable.GetString722());
        vmixStatusText.Text = text;
        if (changed) ShowSelected();
    }

    /// <summary>
    /// ATEM lamps are driven from mix reports only, so nothing is sent here for that target.
    /// </summary>
    private void UpdateLamps()
    {
        if (IsAtem) return;
        if (IsResolume)
        {
            UpdateResolumeLamps();
            return;
        }
        // Program and preview lamps light only for inputs 1 to 6, and each of the seven toggle
        // lamps follows the state of the function its control is assigned, off when unassigned or
        // stateless.
        _link.SetLamps(LampBus(_vmixSnapshot.Program), LampBus(_vmixSnapshot.Preview),
            AssignedStateOr(StringTable.Str86(), false), AssignedStateOr(StringTable.Str87(), false),
            AssignedStateOr(StringTable.Str88(), false), AssignedStateOr(StringTable.Str89(), false),
            AssignedStateOr(StringTable.Str94(), false), AssignedStateOr(StringTable.Str95(), false),
            AssignedStateOr(StringTable.Str96(), false), TransitionLampBits());
    }

    /// <summary>
    /// Program lamp is the first of buses 1 to 6 whose Str78 key holds a live Resolume function,
    /// preview the same for Str80 keys; 0 when none or before the first show.
    /// </summary>
    private void UpdateResolumeLamps()
    {
        var program = 0;
        var preview = 0;
        var show = _resolumeShow;
        if (show != null)
        {
            for (var bus = 1; bus <= 6; bus++)
            {
                if (IsResolumeLive(StringTable.Str78() + bus.ToString(), show))
                {
                    program = bus;
                    break;
                }
            }
            for (var bus = 1; bus <= 6; bus++)
            {
                if (IsResolumeLive(StringTable.Str80() + bus.ToString(), show))
                {
                    preview = bus;
                    break;
                }
            }
        }
        _link.SetLamps(program, preview, false, false, false, false, false, false, false, TransitionLampBits());
    }

    private bool IsResolumeLive(string control, ResolumeShow show) =>
        ActiveAssignments.TryGetValue(control, out var functionId) && ResolumeCatalog.IsLive(show, functionId);

    /// <summary>
    /// The first of the six Str110 keys whose function is active picks its entry from the table;
    /// entry 0 is never picked by the loop, so no active key gives 0. Bit 128 is added when the
    /// GetString723 key's function is active.
    /// </summary>
    private byte TransitionLampBits()
    {
        byte[] bits = { 0, 1, 2, 5, 6, 17, 32 };
        byte lamp = 0;
        for (var index = 1; index <= 6; index++)
        {
            if (IsAssignedActive(StringTable.Str110() + index.ToString()))
            {
                lamp = bits[index];
                break;
            }
        }
        return (byte)(lamp | (IsAssignedActive(StringTable.GetString723()) ? 128 : 0));
    }

    /// <summary>
    /// False both when the control is unassigned and when its function has no on or off state.
    /// </summary>
    private bool IsAssignedActive(string control)
    {
        if (ActiveAssignments.TryGetValue(control, out var functionId))
            return VmixState(functionId, _vmixSnapshot).GetValueOrDefault();
        return false;
    }

    /// <summary>
    /// Unlike IsAssignedActive, returns the fallback when the function has no state, letting a
    /// control keep a default such as the snapshot's fade-to-black.
    /// </summary>
    private bool AssignedStateOr(string control, bool fallback)
    {
        if (ActiveAssignments.TryGetValue(control, out var functionId) && VmixState(functionId, _vmixSnapshot) is { } state)
            return state;
        return fallback;
    }

    /// <summary>
    /// Maps functions with an on or off state to the snapshot flag; two ids share each overlay.
    /// Null means the function has no state to show.
    /// </summary>
    private static bool? VmixState(string? functionId, VmixSnapshot snapshot)
    {
        if (functionId == null) return null;
        if (functionId == StringTable.GetString724() || functionId == StringTable.GetString728()) return snapshot.Overlay1;
        if (functionId == StringTable.GetString725() || functionId == StringTable.GetString729()) return snapshot.Overlay2;
        if (functionId == StringTable.GetString726() || functionId == StringTable.GetString730()) return snapshot.Overlay3;
        if (functionId == StringTable.GetString727() || functionId == StringTable.GetString731()) return snapshot.Overlay4;
        if (functionId == StringTable.Str196()) return snapshot.FadeToBlack;
        if (functionId == StringTable.Str180()) return snapshot.Recording;
        if (functionId == StringTable.Str184()) return snapshot.Streaming;
        if (functionId == StringTable.Str187()) return snapshot.MultiCorder;
        return null;
    }

    /// <summary>
    /// Inputs outside 1 to 6 light no lamp, e.g. input 9 gives 0.
    /// </summary>
    private static int LampBus(int input) => input < 1 || input > 6 ? 0 : input;

    /// <summary>
    /// Zero or negative inputs show the GetString732 placeholder instead of a number.
    /// </summary>
    private static string InputLabel(int input) => input <= 0 ? StringTable.GetString732() : input.ToString();

    /// <summary>
    /// Adds the background first so controls draw on top, then one element per catalog entry at its
    /// position; if the catalog holds several faders, _fader is the last one.
    /// </summary>
    private void BuildPanel()
    {
        panelCanvas.Children.Add(new PanelCanvas());
        foreach (var definition in PanelCatalog.All)
        {
            ControlElement control;
            switch (definition.Kind)
            {
                case ControlKind.Knob:
                    control = new KnobControl(definition);
                    break;
                case ControlKind.TBar:
                    control = new SliderControl(definition);
                    break;
                default:
                    control = new PanelTile(definition);
                    break;
            }
            control.MouseLeftButtonUp += ControlOnMouseUp;
            Canvas.SetLeft(control, definition.X);
            Canvas.SetTop(control, definition.Y);
            panelCanvas.Children.Add(control);
            _controls[definition.Id] = control;
            if (control is SliderControl slider) _fader = slider;
        }
    }

    /// <summary>
    /// Clicking a drawn control selects it; in learn mode it binds the selected function, otherwise
    /// it reports the control's assignment.
    /// </summary>
    private void ControlOnMouseUp(object sender, MouseButtonEventArgs e)
    {
        if (sender is not ControlElement element) return;
        var id = element.GetControlId();
        _selectedControl = id;
        // Silent controls can be selected but never assigned.
        if (FrameBook.SilentIds.Contains(id))
        {
            statusText.Text = (PanelCatalog.Find(id)?.Name ?? id) + UiText.T(StringTable.GetString733(), StringTable.GetString734());
            ShowSelected();
            return;
        }
        if (_learning)
        {
            var function = SelectedFunction();
            if (function != null)
            {
                // Fader functions may go only on the Str76 control, and that control takes only
                // fader functions.
                if (function.Fader && id != StringTable.Str76())
                {
                    statusText.Text = UiText.T(StringTable.GetString735(), StringTable.GetString736());
                    return;
                }
                if (id == StringTable.Str76() && !function.Fader)
                {
                    statusText.Text = UiText.T(StringTable.GetString737(), StringTable.GetString738());
                    return;
                }
                // Encoder controls are bound through AssignmentKey so a click binds their press
                // key. With no function selected, learn mode falls through to the report below.
                Assign(AssignmentKey(id), function);
                return;
            }
        }
        var name = PanelCatalog.Find(id)?.Name ?? id;
        var assigned = ControlLabel(id);
        statusText.Text = string.IsNullOrEmpty(assigned)
            ? name + UiText.T(StringTable.GetString739(), StringTable.GetString740())
            : name + StringTable.Str62() + assigned;
        ShowSelected();
    }

    /// <summary>
    /// Saves all endpoint boxes before the dialog so it sees current values; on confirmation the
    /// profile is reloaded from storage and all labels are redrawn in case the language changed.
    /// </summary>
    private void SettingsButton_OnClick(object sender, RoutedEventArgs e)
    {
        SaveVmixEndpoint();
        _profile.AtemHost = atemHostBox.Text.Trim();
        _profile.ResolumeHost = string.IsNullOrWhiteSpace(resolumeHostBox.Text) ? StringTable.Str50() : resolumeHostBox.Text.Trim();
        _profile.ResolumePort = int.TryParse(resolumePortBox.Text, out var port) && port > 0 ? port : 8080;
        _profile.Save();
        if (!new SettingsWindow { Owner = this }.ShowDialog().GetValueOrDefault()) return;
        LoadProfile(DeckProfile.Open(_profile.Target));
        RefreshProfileList();
        statusText.Text = UiText.T(StringTable.GetString741(), StringTable.GetString742());
        ApplyLanguage();
    }

    /// <summary>
    /// Keeps a single help window, bringing an open one to the front.
    /// </summary>
    private void HelpButton_OnClick(object sender, RoutedEventArgs e)
    {
        var existing = Application.Current.Windows.OfType<HelpWindow>().FirstOrDefault();
        if (existing != null)
        {
            existing.Activate();
            return;
        }
        new HelpWindow { Owner = this }.Show();
    }

    /// <summary>
    /// Toggles learn mode; entering it needs a selected function, and the prompt differs for fader
    /// functions.
    /// </summary>
    private void AssignButton_OnClick(object sender, RoutedEventArgs e)
    {
        if (_learning)
        {
            _learning = false;
            statusText.Text = UiText.T(StringTable.GetString743(), StringTable.GetString744());
            ShowSelected();
            return;
        }
        var function = SelectedFunction();
        if (function == null)
        {
            statusText.Text = UiText.T(StringTable.GetString745(), StringTable.GetString746());
            return;
        }
        _learning = true;
        statusText.Text = function.Fader
            ? UiText.T(StringTable.GetString751() + function.DisplayName + StringTable.GetString752(), StringTable.GetString753() + function.DisplayName + StringTable.GetString752())
            : UiText.T(StringTable.GetString747() + function.DisplayName + StringTable.GetString748(), StringTable.GetString749() + function.DisplayName + StringTable.GetString750());
        ShowSelected();
    }

    /// <summary>
    /// Removes every assignment of the selected control: its own key and any key starting with it
    /// plus the Str113 separator, such as its press and turn keys. Keys are copied to a list first
    /// because the map is edited during the loop.
    /// </summary>
    private void RemoveAssignmentButton_OnClick(object sender, RoutedEventArgs e)
    {
        if (_selectedControl == null)
        {
            statusText.Text = UiText.T(StringTable.GetString754(), StringTable.GetString755());
            return;
        }
        foreach (var key in ActiveAssignments.Keys.Where(key => key == _selectedControl || key.StartsWith(_selectedControl + StringTable.Str113(), StringComparison.Ordinal)).ToList())
            ActiveAssignments.Remove(key);
        _profile.Save();
        _learning = false;
        BuildAssignGroups();
        statusText.Text = (PanelCatalog.Find(_selectedControl)?.Name ?? _selectedControl) + UiText.T(StringTable.GetString756(), StringTable.GetString757());
        UpdateLamps();
        ShowSelected();
    }

    /// <summary>Re-reads the licence and passes the allowance to the panel link; reports only when the allowance changed.</summary>
    private void LoadLicense()
    {
        var allowed = OfficeLicense.AllowsPanel;
        // The allowance is pushed to the link on every call, even when unchanged.
        _link.SetWake(allowed);
        if (_lastAllowance == allowed) return;
        _lastAllowance = allowed;
        // A newly granted allowance is reported only while the panel is open; a withdrawn one
        // always.
        if (!allowed || _panelOpen) statusText.Text = OfficeLicense.Describe();
    }

    /// <summary>
    /// Toggles the serial panel. Closing clears _openPort so any reconnect timer stops at its next
    /// tick; opening records the port, locks the selector and reverts all of this if Open throws.
    /// </summary>
    private void PanelOpenButton_OnClick(object sender, RoutedEventArgs e)
    {
        if (_panelOpen)
        {
            _panelOpen = false;
            _openPort = null;
            _reconnectTimer?.Stop();
            _link.Close();
            comPortSelector.IsEnabled = true;
            panelOpenButton.Content = UiText.T(StringTable.GetString630(), StringTable.GetString631());
            panelStatusText.Text = UiText.T(StringTable.GetString634(), StringTable.GetString635());
            return;
        }
        if (comPortSelector.SelectedItem is not string port)
        {
            statusText.Text = UiText.T(StringTable.GetString758(), StringTable.GetString759());
            return;
        }
        _openPort = port;
        _panelOpen = true;
        comPortSelector.IsEnabled = false;
        try
        {
            // The wake flag is set before opening; the port still opens when the licence does not
            // allow the panel, and the reason is shown.
            _link.SetWake(OfficeLicense.AllowsPanel);
            _link.Open(port);
            if (!OfficeLicense.AllowsPanel) statusText.Text = OfficeLicense.Describe();
            panelOpenButton.Content = UiText.T(StringTable.GetString632(), StringTable.GetString633());
        }
        catch (Exception exception)
        {
            _panelOpen = false;
            _openPort = null;
            comPortSelector.IsEnabled = true;
            statusText.Text = exception.Message;
        }
    }

    /// <summary>
    /// The window cannot close while the panel is open; the operator must close the panel first.
    /// </summary>
    private void OnWindowClosing(object? sender, CancelEventArgs e)
    {
        if (!_panelOpen) return;
        e.Cancel = true;
        statusText.Text = UiText.T(StringTable.GetString760(), StringTable.GetString761());
    }

    /// <summary>
    /// On a lost link the UI stays in its opened state and a 500 ms timer keeps retrying the same
    /// port until it opens or the operator closes the panel.
    /// </summary>
    private void CheckPanelConnection()
    {
        if (!_panelOpen || _openPort == null) return;
        _link.Close();
        panelOpenButton.Content = UiText.T(StringTable.GetString632(), StringTable.GetString633());
        comPortSelector.IsEnabled = false;
        panelStatusText.Text = UiText.T(StringTable.GetString762(), StringTable.GetString763()) + _openPort;
        _reconnectTimer ??= new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(500) };
        if (!_reconnectHooked)
        {
            _reconnectTimer.Tick += (_, _) => RetryPanelOpen();
            _reconnectHooked = true;
        }
        if (!_reconnectTimer.IsEnabled) _reconnectTimer.Start();
    }

    /// <summary>
    /// Stops itself once the operator has closed the panel or the link is open again; a failed
    /// attempt leaves the timer running for the next tick.
    /// </summary>
    private void RetryPanelOpen()
    {
        if (!_panelOpen || _openPort == null)
        {
            _reconnectTimer?.Stop();
            return;
        }
        if (_link.IsOpen)
        {
            _reconnectTimer?.Stop();
            return;
        }
        try
        {
            _link.SetWake(OfficeLicense.AllowsPanel);
            _link.Open(_openPort);
            _reconnectTimer?.Stop();
            panelOpenButton.Content = UiText.T(StringTable.GetString632(), StringTable.GetString633());
        }
        catch
        {
            panelStatusText.Text = UiText.T(StringTable.GetString762(), StringTable.GetString763()) + _openPort;
        }
    }

    /// <summary>
    /// The port list is re-read each time the drop-down opens, so newly plugged adapters appear.
    /// </summary>
    private void ComPortSelector_OnDropDownOpened(object sender, EventArgs e) => RefreshComPorts();

    private void VmixEndpoint_OnLostFocus(object sender, RoutedEventArgs e) => SaveVmixEndpoint();

    private void InvertTbarCheck_OnChanged(object sender, RoutedEventArgs e)
    {
        if (_loading) return;
        _profile.InvertTbar = invertTbarCheck.IsChecked.GetValueOrDefault();
        _profile.Save();
    }

    /// <summary>
    /// Handles one frame from the panel: frames FrameBook does not recognise are dropped; in learn
    /// mode the gesture binds the selected function; otherwise the gesture key is looked up in the
    /// active map and run against the current target.
    /// </summary>
    private void HandleFrame(byte[] frame)
    {
        if (FrameBook.Match(frame) is not { } gesture) return;
        if (_learning)
        {
            var selected = SelectedFunction();
            if (selected == null)
            {
                // Learn mode ends if the list selection was cleared.
                _learning = false;
                return;
            }
            if (selected.Fader && gesture.Key != StringTable.Str76())
            {
                statusText.Text = UiText.T(StringTable.GetString764(), StringTable.GetString765());
                return;
            }
            // A non-fader function is not bound to the Str76 key, and the frame is ignored without
            // a message so the moving T-bar does not keep overwriting the status.
            if (gesture.Key == StringTable.Str76() && !selected.Fader) return;
            Assign(gesture.Key, selected);
            return;
        }
        // Turn keys end in one of two suffixes; the GetString767 suffix counts as +1, the other as
        // -1.
        var isTurn = gesture.Key.EndsWith(StringTable.GetString766(), StringComparison.Ordinal) ||
                     gesture.Key.EndsWith(StringTable.GetString767(), StringComparison.Ordinal);
        if (isTurn)
        {
            // Turns of encoders assigned to audio levels are handled here for the default target
            // only; other turns fall through to the assignment lookup below.
            var encoderTarget = EncoderTargetFor(gesture.Key);
            if (encoderTarget != null)
            {
                if (IsAtem)
                {
                    statusText.Text = UiText.T(StringTable.GetString768(), StringTable.GetString769());
                    return;
                }
                if (IsResolume)
                {
                    statusText.Text = UiText.T(StringTable.GetString770(), StringTable.GetString771());
                    return;
                }
                TurnEncoder(encoderTarget, gesture.Key.EndsWith(StringTable.GetString767(), StringComparison.Ordinal) ? 1 : -1);
                return;
            }
        }
        if (!ActiveAssignments.TryGetValue(gesture.Key, out var functionId)) return;
        // Ids that no longer resolve, such as deleted macros, do nothing.
        var function = ResolveFunction(functionId);
        if (function == null) return;
        if (gesture.Key == StringTable.Str76())
        {
            if (!function.Fader) return;
            // Position runs 0 to 4095; inverted, 1000 becomes 3095.
            var position = FrameBook.TbarPosition(frame);
            if (_profile.InvertTbar) position = 4095 - position;
            SetFaderLevel(position);
            if (IsAtem)
            {
                if (string.IsNullOrWhiteSpace(_profile.AtemHost))
                {
                    statusText.Text = UiText.T(StringTable.Str9(), StringTable.Str10());
                    return;
                }
                _atem.Use(_profile.AtemHost);
                _atem.Fader(position);
                return;
            }
            if (IsResolume && function.Id == StringTable.GetString772())
            {
                // Opacity is the position as a fraction, e.g. 2048 / 4095 gives about 0.5.
                _resolume.Opacity(position / 4095d);
                return;
            }
            StartFade(function, position);
            return;
        }
        // Presses of the same key within 180 ms are dropped; turns are never dropped, but update
        // the time too.
        if (!isTurn && _pressedAt.TryGetValue(gesture.Key, out var pressedAt) && (DateTime.UtcNow - pressedAt).TotalMilliseconds < 180) return;
        _pressedAt[gesture.Key] = DateTime.UtcNow;
        if (IsResolume)
        {
            if (isTurn && function.Id == StringTable.GetString772())
            {
                // Each detent moves opacity by EncoderStep hundredths, e.g. step 5 and opacity
                // 0.98 turning up gives 1.0 after clamping; the local show is updated so the next
                // detent builds on it.
                var step = Math.Clamp(_profile.EncoderStep, 1, 10) / 100d;
                var opacity = Math.Clamp((_resolumeShow?.Opacity ?? 1d) + (gesture.Key.EndsWith(StringTable.GetString767(), StringComparison.Ordinal) ? step : -step), 0d, 1d);
                if (_resolumeShow != null) _resolumeShow.Opacity = opacity;
                _resolume.Opacity(opacity);
                statusText.Text = UiText.T(StringTable.GetString773(), StringTable.GetString774()) + Math.Round(opacity * 100d).ToString(StringTable.GetString775()) + StringTable.GetString776();
                return;
            }
            if (!TriggerResolume(function))
            {
                statusText.Text = function.Name + StringTable.GetString777();
                return;
            }
            FlashControl(gesture.ControlId);
            statusText.Text = (PanelCatalog.Find(gesture.ControlId)?.Name ?? gesture.ControlId) + StringTable.Str62() + function.Name;
            return;
        }
        // Bank functions skip the ATEM branch and run through CommandsFor, which changes the bank
        // and posts nothing.
        if (IsAtem && !function.Id.StartsWith(StringTable.GetString778(), StringComparison.Ordinal))
        {
            if (string.IsNullOrWhiteSpace(_profile.AtemHost))
            {
                statusText.Text = UiText.T(StringTable.Str9(), StringTable.Str10());
                return;
            }
            if (!TriggerAtem(function))
            {
                statusText.Text = function.Name + StringTable.GetString779();
                return;
            }
            // A function with an on or off state redraws the panel to show it; others get a short
            // flash.
            if (VmixState(function.Id, _vmixSnapshot).GetValueOrDefault()) ShowSelected();
            else FlashControl(gesture.ControlId);
            statusText.Text = (PanelCatalog.Find(gesture.ControlId)?.Name ?? gesture.ControlId) + StringTable.Str62() + function.Name;
            return;
        }
        // CommandsFor may change state as it builds commands, such as bank, overlays or mute, so
        // the redraw and status below come after it.
        var commands = CommandsFor(function);
        if (VmixState(function.Id, _vmixSnapshot).GetValueOrDefault()) ShowSelected();
        else FlashControl(gesture.ControlId);
        statusText.Text = function.Id.StartsWith(StringTable.GetString778(), StringComparison.Ordinal)
            ? BankText()
            : (PanelCatalog.Find(gesture.ControlId)?.Name ?? gesture.ControlId) + StringTable.Str62() + function.Name;
        if (commands.Count > 0) PostCommands(commands);
    }

    /// <summary>
    /// Overlay toggle ids carry the overlay number after the first dash; the local snapshot flag is
    /// flipped at once and the on or off command for the new state is returned. Other functions use
    /// their own command at level 255.
    /// </summary>
    private string VmixCommandFor(DeckFunction function)
    {
        if (function.Id.StartsWith(StringTable.Str211(), StringComparison.Ordinal) &&
            function.Id.EndsWith(StringTable.Str212(), StringComparison.Ordinal) &&
            int.TryParse(function.Id.Split('-')[1], out var overlay))
        {
            var wasOn = _vmixSnapshot.Overlay(overlay);
            var snapshot = _vmixSnapshot;
            switch (overlay)
            {
                case 1:
                    snapshot.Overlay1 = !wasOn;
                    break;
                case 2:
                    snapshot.Overlay2 = !wasOn;
                    break;
                case 3:
                    snapshot.Overlay3 = !wasOn;
                    break;
                case 4:
                    snapshot.Overlay4 = !wasOn;
                    break;
            }
            _vmixSnapshot = snapshot;
            UpdateLamps();
            ShowSelected();
            return !wasOn
                ? StringTable.Str215() + overlay.ToString() + StringTable.Str216()
                : StringTable.Str215() + overlay.ToString() + StringTable.Str219();
        }
        return function.CommandFor(255);
    }

    /// <summary>
    /// Binds the function to the key in the active map and saves; the selected control is the part
    /// of the key before the first colon.
    /// </summary>
    private void Assign(string key, DeckFunction function)
    {
        ActiveAssignments[key] = function.Id;
        _profile.Save();
        BuildAssignGroups();
        _learning = false;
        _selectedControl = key.Split(':')[0];
        statusText.Text = UiText.T(StringTable.GetString780(), StringTable.GetString781()) + (PanelCatalog.Find(_selectedControl)?.Name ?? _selectedControl) + StringTable.Str62() + function.DisplayName;
        UpdateLamps();
        ShowSelected();
    }

    /// <summary>
    /// Starts or updates a T-bar fade. Position 0 to 4095 maps to 0 to 255 by integer division,
    /// e.g. 2048 gives 2048 × 255 / 4095 = 127. A 40 ms timer, hooked once, keeps sending until the
    /// sent level catches up, and one send happens straight away.
    /// </summary>
    private void StartFade(DeckFunction function, int position)
    {
        _fadeTarget = function;
        _fadeValue = Math.Clamp(position * 255 / 4095, 0, 255);
        statusText.Text = function.Name + StringTable.GetString782() + _fadeValue.ToString();
        _fadeTimer ??= new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(40) };
        if (!_fadeTimerHooked)
        {
            _fadeTimer.Tick += (_, _) => SendFade();
            _fadeTimerHooked = true;
        }
        if (!_fadeTimer.IsEnabled) _fadeTimer.Start();
        SendFade();
    }

    private void SendFade()
    {
        // Stops when there is no fade target; otherwise sends only a changed level, plus the
        // opening commands on the very first send.
        if (_fadeTarget == null || _fadeValue < 0)
        {
            _fadeTimer?.Stop();
            return;
        }
        var commands = new List<string>();
        if (!_fadeInitSent)
        {
            commands.Add(StringTable.GetString783());
            commands.Add(StringTable.GetString784());
            _fadeInitSent = true;
        }
        // Nothing new to send, so the timer stops until StartFade restarts it.
        if (_fadeValue == _fadeSent && commands.Count == 0)
        {
            _fadeTimer?.Stop();
            return;
        }
        if (_fadeValue != _fadeSent)
        {
            _fadeSent = _fadeValue;
            commands.Add(_fadeTarget.CommandFor(_fadeSent));
        }
        if (commands.Count == 0) return;
        _vmix.Post(_profile.VmixHost, _profile.VmixPort, commands, true, false);
    }

    /// <summary>
    /// Clip ids trigger a clip and column ids a column; any other id returns false so the caller
    /// reports that it cannot run.
    /// </summary>
    private bool TriggerResolume(DeckFunction function)
    {
        if (ResolumeCatalog.TryClip(function.Id, out var layer, out var column))
        {
            _resolume.TriggerClip(layer, column);
            return true;
        }
        if (ResolumeCatalog.TryColumn(function.Id, out var columnIndex))
        {
            _resolume.TriggerColumn(columnIndex);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Points the link at the profile host on every press, then runs cut, auto, fade-to-black, a
    /// source switch or a banked slot. Sources and slots must exist on the reported device, so
    /// nothing is sent before the device is known.
    /// </summary>
    private bool TriggerAtem(DeckFunction function)
    {
        _atem.Use(_profile.AtemHost);
        // Str190 and Str177 both cut.
        if (function.Id == StringTable.Str190() || function.Id == StringTable.Str177())
        {
            _atem.Cut();
            return true;
        }
        if (function.Id == StringTable.Str194())
        {
            _atem.Auto();
            return true;
        }
        if (function.Id == StringTable.Str196())
        {
            _atem.FadeToBlack();
            return true;
        }
        if (AtemCatalog.TrySource(function.Id, out var source, out var preview))
        {
            if (_atemDevice?.HasInput(source) != true) return false;
            if (preview) _atem.Preview(source);
            else _atem.Program(source);
            return true;
        }
        if (!TryParseSlot(function.Id, out var slot)) return false;
        // E.g. slot 3 in bank 2 becomes input 3 + 16 = 19.
        var input = BankedInput(slot);
        if (_atemDevice?.HasInput(input) != true) return false;
        if (function.Id.StartsWith(StringTable.Str202(), StringComparison.Ordinal)) _atem.Preview(input);
        else _atem.Program(input);
        return true;
    }

    /// <summary>
    /// Saves the endpoint boxes first so commands go to the host and port on screen, even if a box
    /// has not lost focus.
    /// </summary>
    private void PostCommands(IReadOnlyList<string> commands)
    {
        if (commands.Count == 0) return;
        SaveVmixEndpoint();
        _vmix.Post(_profile.VmixHost, _profile.VmixPort, commands, false, false);
    }

    /// <summary>
    /// Redraws every drawn control from current state: assigned, silent, selected, live, active and
    /// its label. The assign button turns amber in learn mode.
    /// </summary>
    private void ShowSelected()
    {
        assignButton.Content = _learning ? UiText.T(StringTable.GetString787(), StringTable.GetString788()) : UiText.T(StringTable.GetString785(), StringTable.GetString786());
        assignButton.Background = _learning ? new SolidColorBrush(Color.FromRgb(201, 138, 18)) : new SolidColorBrush(Color.FromRgb(58, 58, 58));
        assignButton.Foreground = Brushes.White;
        foreach (var (id, control) in _controls)
        {
            var state = new ControlState();
            state.SetPressed(HasAssignment(id));
            state.SetLatched(FrameBook.SilentIds.Contains(id));
            state.SetArmed(id == _selectedControl);
            state.SetLit(IsLive(id));
            state.SetBlinking(IsAssignedActive(id));
            state.SetLabel(ControlLabel(id));
            control.ApplyState(state);
        }
    }

    /// <summary>
    /// For ATEM a bus key is live when its number equals the program or preview input, and Str85
    /// shows fade-to-black. For Resolume the assigned function's live state decides. For the
    /// default target the seven toggle controls show their function's state, and Str85 falls back
    /// to the snapshot's fade-to-black when unassigned.
    /// </summary>
    private bool IsLive(string id)
    {
        if (IsAtem)
        {
            if (id == StringTable.Str78() + _atemProgram.ToString() || id == StringTable.Str80() + _atemPreview.ToString()) return true;
            return id == StringTable.Str85() && _atemFadeToBlack;
        }
        if (IsResolume)
            return _resolumeShow != null && ActiveAssignments.TryGetValue(id, out var resolumeId) && ResolumeCatalog.IsLive(_resolumeShow, resolumeId);
        if (id == StringTable.Str78() + _vmixSnapshot.Program.ToString() || id == StringTable.Str80() + _vmixSnapshot.Preview.ToString()) return true;
        if (id == StringTable.Str86() || id == StringTable.Str94() || id == StringTable.Str87() || id == StringTable.Str95() ||
            id == StringTable.Str89() || id == StringTable.Str88() || id == StringTable.Str96())
            return AssignedStateOr(id, false);
        if (id == StringTable.Str85()) return AssignedStateOr(id, _vmixSnapshot.FadeToBlack);
        if (ActiveAssignments.TryGetValue(id, out var functionId))
            return VmixState(functionId, _vmixSnapshot).GetValueOrDefault();
        return false;
    }

    /// <summary>
    /// Same key rule as removal: the control's own key or any key under its id plus the Str113
    /// separator.
    /// </summary>
    private bool HasAssignment(string id) =>
        ActiveAssignments.Keys.Any(key => key == id || key.StartsWith(id + StringTable.Str113(), StringComparison.Ordinal));

    private string ControlLabel(string id)
    {
        if (id == StringTable.Str117()) return StringTable.GetString789();
        if (FrameBook.SilentIds.Contains(id)) return UiText.T(StringTable.GetString790(), StringTable.GetString791());
        // Str110 controls, except Str116, can hold a second function under the key plus Str111;
        // both names are shown when both are set.
        if (id.StartsWith(StringTable.Str110(), StringComparison.Ordinal) && id != StringTable.Str116())
        {
            var first = AssignedName(id);
            var second = AssignedName(id + StringTable.Str111());
            if (!string.IsNullOrEmpty(first) && !string.IsNullOrEmpty(second)) return first + StringTable.GetString792() + second;
            return first ?? second ?? StringTable.Str3();
        }
        // The two encoders list the names bound to their press key and two turn keys, skipping
        // unassigned ones.
        if (id == StringTable.Str102() || id == StringTable.Str108())
        {
            var names = new[]
            {
                AssignedName(id + StringTable.GetString793()),
                AssignedName(id + StringTable.GetString766()),
                AssignedName(id + StringTable.GetString767()),
            }.Where(name => !string.IsNullOrEmpty(name));
            return string.Join(StringTable.GetString794(), names);
        }
        return AssignedName(id) ?? StringTable.Str3();
    }

    /// <summary>
    /// Null when the key is unassigned or its function no longer resolves.
    /// </summary>
    private string? AssignedName(string key)
    {
        if (!ActiveAssignments.TryGetValue(key, out var functionId)) return null;
        return ResolveFunction(functionId)?.DisplayName;
    }

    /// <summary>
    /// Draws one control highlighted, then a 180 ms timer of its own redraws the whole panel, which
    /// clears the highlight.
    /// </summary>
    private void FlashControl(string id)
    {
        if (!_controls.TryGetValue(id, out var control)) return;
        var state = new ControlState();
        state.SetPressed(HasAssignment(id));
        state.SetLatched(FrameBook.SilentIds.Contains(id));
        state.SetArmed(id == _selectedControl);
        state.SetLit(IsLive(id));
        state.SetBlinking(IsAssignedActive(id));
        state.SetHighlighted(true);
        state.SetLabel(ControlLabel(id));
        control.ApplyState(state);
        var timer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(180) };
        timer.Tick += (_, _) =>
        {
            timer.Stop();
            ShowSelected();
        };
        timer.Start();
    }

    private void SetFaderLevel(int position) => _fader?.SetLevel(position);

    private DeckFunction? SelectedFunction() => (functionList.SelectedItem as FunctionRow)?.Function;

    /// <summary>
    /// The two encoder controls take assignments on their press key, so clicking them on screen
    /// binds a press.
    /// </summary>
    private static string AssignmentKey(string id) =>
        id == StringTable.Str102() || id == StringTable.Str108() ? id + StringTable.GetString793() : id;

    /// <summary>
    /// Keeps the previous choice if that port still exists, else prefers the GetString795 port,
    /// else the first in name order; with no ports nothing is selected.
    /// </summary>
    private void RefreshComPorts()
    {
        var selected = comPortSelector.SelectedItem as string;
        var ports = SerialPort.GetPortNames().OrderBy(port => port).ToList();
        comPortSelector.ItemsSource = ports;
        if (selected != null && ports.Contains(selected))
        {
            comPortSelector.SelectedItem = selected;
            return;
        }
        if (ports.Contains(StringTable.GetString795()))
        {
            comPortSelector.SelectedItem = StringTable.GetString795();
            return;
        }
        if (ports.Count > 0) comPortSelector.SelectedIndex = 0;
    }

    /// <summary>
    /// Commits the endpoint boxes to the profile and saves: blank host gives Str50, bad ports give
    /// 8099 and 8088.
    /// </summary>
    private void SaveVmixEndpoint()
    {
        _profile.VmixHost = string.IsNullOrWhiteSpace(vmixHostBox.Text) ? StringTable.Str50() : vmixHostBox.Text.Trim();
        _profile.VmixPort = int.TryParse(vmixPortBox.Text, out var port) ? port : 8099;
        _profile.VmixWebPort = int.TryParse(vmixWebPortBox.Text, out var webPort) ? webPort : 8088;
        _profile.Save();
    }

    /// <summary>
    /// Faders and macros cannot be steps, so macros never nest and every step is a single press.
    /// </summary>
    private void AddStepButton_OnClick(object sender, RoutedEventArgs e)
    {
        var function = SelectedFunction();
        if (function == null || function.Fader || function.Id.StartsWith(StringTable.GetString796(), StringComparison.Ordinal))
        {
            statusText.Text = UiText.T(StringTable.GetString797(), StringTable.GetString798());
            return;
        }
        _macroDraft.Add(function.Id);
        statusText.Text = UiText.T(StringTable.GetString799(), StringTable.GetString800()) + _macroDraft.Count.ToString();
    }

    private void SaveMacroButton_OnClick(object sender, RoutedEventArgs e)
    {
        var name = macroNameBox.Text.Trim();
        if (name.Length == 0 || _macroDraft.Count == 0)
        {
            statusText.Text = UiText.T(StringTable.GetString801(), StringTable.GetString802());
            return;
        }
        _profile.Macros ??= new List<DeckMacro>();
        // Saving under an existing name in any letter case replaces that macro; the draft is
        // copied in, then cleared.
        _profile.Macros.RemoveAll(macro => macro.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
        _profile.Macros.Add(new DeckMacro { Name = name, Steps = [.. _macroDraft] });
        _profile.Save();
        _macroDraft.Clear();
        BuildAssignGroups();
        statusText.Text = UiText.T(StringTable.GetString803(), StringTable.GetString804()) + name;
    }

    /// <summary>
    /// Turns a stored id back into a function, checking macros, the opacity fader, Resolume columns
    /// and clips, ATEM sources and slots before the static list. Names come from the current show,
    /// device or tiles, with numbered fallbacks when those are not known.
    /// </summary>
    private DeckFunction? ResolveFunction(string id)
    {
        if (id.StartsWith(StringTable.GetString796(), StringComparison.Ordinal))
        {
            var macroName = id.Substring(StringTable.GetString796().Length);
            // A macro resolves only while a macro of exactly that name exists.
            if (!_profile.Macros.Any(macro => macro.Name == macroName)) return null;
            return new DeckFunction(id, StringTable.GetString642(), macroName, StringTable.Str3(), false);
        }
        if (id == StringTable.GetString772())
            return new DeckFunction(id, StringTable.GetString677(), StringTable.GetString805(), StringTable.Str3(), true);
        if (ResolumeCatalog.TryColumn(id, out var columnIndex))
        {
            var columnName = _resolumeShow?.Columns.FirstOrDefault(column => column.Index == columnIndex)?.Name;
            return new DeckFunction(id, StringTable.GetString675(),
                string.IsNullOrWhiteSpace(columnName) ? StringTable.GetString806() + columnIndex.ToString() : columnName,
                StringTable.Str3(), false);
        }
        if (ResolumeCatalog.TryClip(id, out var layer, out var clipColumn))
        {
            var clip = _resolumeShow?.Clips.FirstOrDefault(item => item.Layer == layer && item.Column == clipColumn);
            var clipName = clip == null ? clipColumn.ToString() : clip.Name;
            return new DeckFunction(id, StringTable.GetString676(),
                StringTable.GetString807() + layer.ToString() + StringTable.GetString794() + clipName,
                StringTable.Str3(), false);
        }
        if (AtemCatalog.TrySource(id, out var source, out var preview))
        {
            var inputName = _atemDevice?.InputName(source) ?? source.ToString();
            return new DeckFunction(id, preview ? StringTable.Str203() : StringTable.Str178(),
                preview ? inputName + StringTable.Str205() : inputName + StringTable.Str208(),
                StringTable.Str3(), false);
        }
        if (TryParseSlot(id, out var slot))
        {
            var isPreview = id.StartsWith(StringTable.Str202(), StringComparison.Ordinal);
            return new DeckFunction(id, isPreview ? StringTable.Str203() : StringTable.Str178(),
                isPreview ? PreviewSlotLabel(slot) : ProgramSlotLabel(slot),
                StringTable.Str3(), false);
        }
        return DeckFunction.Find(id);
    }

    /// <summary>
    /// Builds the commands for a press; some kinds change local state and return nothing to post.
    /// </summary>
    private List<string> CommandsFor(DeckFunction function)
    {
        if (function.Id.StartsWith(StringTable.GetString778(), StringComparison.Ordinal))
        {
            var id = function.Id;
            // Next and previous wrap over banks 0 to 3: bank 3 next gives 0, bank 0 previous gives
            // (0 + 3) % 4 = 3; other ids select a bank directly.
            _profile.Bank = id == StringTable.Str121() ? (_profile.Bank + 1) % 4
                : id == StringTable.Str124() ? (_profile.Bank + 3) % 4
                : id == StringTable.Str126() ? 0
                : id == StringTable.Str128() ? 1
                : id == StringTable.Str130() ? 2
                : id == StringTable.Str132() ? 3
                : _profile.Bank;
            _profile.Save();
            BuildAssignGroups();
            ShowSelected();
            return new List<string>();
        }
        if (function.Id.StartsWith(StringTable.GetString808(), StringComparison.Ordinal))
        {
            var command = AudioCommand(function.Id);
            if (command.Length != 0) return [command];
            return new List<string>();
        }
        if (function.Id == StringTable.Str177())
        {
            // Cuts the current preview input; with no preview input nothing is sent.
            if (_vmixSnapshot.Preview <= 0) return new List<string>();
            return [StringTable.Str209() + _vmixSnapshot.Preview.ToString()];
        }
        if (function.Id.StartsWith(StringTable.GetString796(), StringComparison.Ordinal))
        {
            var commands = new List<string>();
            var macroName = function.Id.Substring(StringTable.GetString796().Length);
            var macro = _profile.Macros.FirstOrDefault(item => item.Name == macroName);
            if (macro == null) return commands;
            // Steps expand one level, in order; steps that no longer resolve, and any macro steps,
            // are skipped.
            foreach (var step in macro.Steps)
            {
                var stepFunction = ResolveFunction(step);
                if (stepFunction != null && !stepFunction.Id.StartsWith(StringTable.GetString796(), StringComparison.Ordinal))
                    commands.AddRange(CommandsFor(stepFunction));
            }
            return commands;
        }
        if (TryParseSlot(function.Id, out var slot))
        {
            var input = BankedInput(slot);
            if (!function.Id.StartsWith(StringTable.Str202(), StringComparison.Ordinal))
                return [StringTable.Str209() + input.ToString()];
            return [StringTable.Str206() + input.ToString()];
        }
        var vmixCommand = VmixCommandFor(function);
        if (vmixCommand.Length != 0) return [vmixCommand];
        return new List<string>();
    }

    /// <summary>
    /// Builds one audio command for a master or preview-tile button, updating local state first.
    /// With no preview tile the empty string is returned and nothing is sent.
    /// </summary>
    private string AudioCommand(string id)
    {
        _echoHoldUntil = DateTime.UtcNow.AddMilliseconds(800);
        var master = id.StartsWith(StringTable.GetString809(), StringComparison.Ordinal);
        if (id.EndsWith(StringTable.GetString810(), StringComparison.Ordinal))
        {
            if (master)
            {
                _masterMuted = !_masterMuted;
                return !_masterMuted ? StringTable.GetString811() : StringTable.GetString812();
            }
            var tile = PreviewTile();
            if (tile.Number <= 0) return StringTable.Str3();
            tile.Muted = !tile.Muted;
            ReplaceTile(tile);
            return !tile.Muted
                ? StringTable.GetString813() + tile.Number.ToString()
                : StringTable.GetString814() + tile.Number.ToString();
        }
        // Volume buttons move by the clamped encoder step, e.g. step 5 from 97 gives 100 after
        // clamping.
        var step = id.EndsWith(StringTable.GetString815(), StringComparison.Ordinal)
            ? Math.Clamp(_profile.EncoderStep, 1, 10)
            : -Math.Clamp(_profile.EncoderStep, 1, 10);
        if (master)
        {
            _masterVolume = Math.Clamp(_masterVolume + step, 0, 100);
            // Recorded as sent so the next snapshot does not snap the level back before the mixer
            // reports it.
            RememberSent(StringTable.Str147(), _masterVolume, 0);
            return StringTable.GetString816() + _masterVolume.ToString();
        }
        var audioTile = PreviewTile();
        if (audioTile.Number <= 0) return StringTable.Str3();
        audioTile.Volume = Math.Clamp(audioTile.Volume + step, 0, 100);
        ReplaceTile(audioTile);
        RememberSent(StringTable.Str151(), audioTile.Volume, audioTile.Number);
        return StringTable.GetString817() + audioTile.Volume.ToString() + StringTable.GetString818() + audioTile.Number.ToString();
    }

    /// <summary>
    /// Callers treat a result whose Number is not positive, or not the preview number, as no tile.
    /// </summary>
    private VmixTile PreviewTile() => _vmixTiles.FirstOrDefault(tile => tile.Number == _vmixSnapshot.Preview);

    /// <summary>
    /// Writes an edited tile back in place by number; does nothing when that number is no longer
    /// listed.
    /// </summary>
    private void ReplaceTile(VmixTile tile)
    {
        var index = _vmixTiles.FindIndex(item => item.Number == tile.Number);
        if (index >= 0) _vmixTiles[index] = tile;
    }

    /// <summary>
    /// Parses and merges tiles on every snapshot, but rebuilds the function list only when tile
    /// numbers or titles change, not levels.
    /// </summary>
    private void ApplyVmixTiles(VmixSnapshot snapshot)
    {
        var tiles = ParseTiles(snapshot.Tiles);
        MergeAudioState(snapshot, tiles);
        var signature = string.Join(StringTable.GetString705(), tiles.Select(tile => tile.Number.ToString() + StringTable.Str113() + tile.Title));
        if (signature == _vmixTilesSignature) return;
        _vmixTilesSignature = signature;
        BuildAssignGroups();
        ShowSelected();
    }

    /// <summary>
    /// Takes mixer levels into the local mirrors unless an encoder echo is pending for that level,
    /// so a stale report cannot undo a turn in progress.
    /// </summary>
    private void MergeAudioState(VmixSnapshot snapshot, List<VmixTile> tiles)
    {
        if (!IsEncoderEchoPending(StringTable.Str147(), snapshot.MasterVolume)) _masterVolume = snapshot.MasterVolume;
        // A mute press, of the master or a tile, holds its local state until the mixer can have
        // applied it.
        var muteHeld = DateTime.UtcNow < _echoHoldUntil;
        if (!muteHeld) _masterMuted = snapshot.MasterMuted;
        if (!IsEncoderEchoPending(StringTable.Str149(), snapshot.Headphones)) _headphones = snapshot.Headphones;
        // Buses arrive comma-separated; at most seven are read, unparsable entries are skipped and
        // values are clamped to 0 to 100.
        var buses = snapshot.Buses.Split(',');
        for (var index = 0; index < _busVolumes.Length && index < buses.Length; index++)
        {
            if (!int.TryParse(buses[index], out var volume)) continue;
            volume = Math.Clamp(volume, 0, 100);
            if (!IsEncoderEchoPending(StringTable.GetString819() + (char)('a' + index), volume)) _busVolumes[index] = volume;
        }
        // A copy of the old tiles is kept because the list is cleared before merging.
        var previous = _vmixTiles.ToList();
        _vmixTiles.Clear();
        foreach (var tile in tiles)
        {
            var merged = tile;
            if (muteHeld && previous.FirstOrDefault(item => item.Number == tile.Number) is { Number: > 0 } held) merged.Muted = held.Muted;
            // Only the tile and property the encoder last turned keep their old value while an
            // echo is pending; all other fields take the incoming values.
            if (tile.Number == _encoderTile && AudioPropertyOf(_encoderTarget) is { } property)
            {
                var old = previous.FirstOrDefault(item => item.Number == tile.Number);
                var incoming = property switch
                {
                    TileAudioProperty.Gain => tile.Gain,
                    TileAudioProperty.Balance => tile.Balance,
                    _ => tile.Volume,
                };
                if (old.Number == tile.Number && IsEncoderEchoPending(_encoderTarget, incoming))
                {
                    switch (property)
                    {
                        case TileAudioProperty.Gain:
                            merged.Gain = old.Gain;
                            break;
                        case TileAudioProperty.Balance:
                            merged.Balance = old.Balance;
                            break;
                        default:
                            merged.Volume = old.Volume;
                            break;
                    }
                }
            }
            _vmixTiles.Add(merged);
        }
    }

    /// <summary>True while a value reported by the mixer must not overwrite the one the encoder is still sending.</summary>
    private bool IsEncoderEchoPending(string? target, int value)
    {
        // Example: sent 40, turning stopped; a report of 35 after 300 ms is held, a report of 40
        // marks the echo and is taken, and a report of 35 after 1000 ms is taken.
        if (target != _encoderTarget) return false;
        // While a value is unsent or the knob moved within 160 ms, every report is held.
        if (_encoderPending || _encoderTurnedAt != default && (DateTime.UtcNow - _encoderTurnedAt).TotalMilliseconds < 160) return true;
        if (value == _encoderSentValue)
        {
            _encoderEchoed = true;
            return false;
        }
        if (!_encoderEchoed) return (DateTime.UtcNow - _encoderSentAt).TotalMilliseconds < 900;
        return false;
    }

    /// <summary>
    /// Entries are separated by '|' and fields by tabs: number, title, volume, mute flag, then
    /// optional gain, balance and audio flag. Entries with fewer than four fields or a non-numeric
    /// number are skipped; gain is clamped to 0 to 24 and balance to -100 to 100.
    /// </summary>
    private static List<VmixTile> ParseTiles(string? text)
    {
        var tiles = new List<VmixTile>();
        if (string.IsNullOrEmpty(text)) return tiles;
        foreach (var entry in text.Split('|', StringSplitOptions.RemoveEmptyEntries))
        {
            var parts = entry.Split('\t');
            if (parts.Length < 4 || !int.TryParse(parts[0], out var number)) continue;
            // An unparsable volume is left at 0.
            int.TryParse(parts[2], out var volume);
            int.TryParse(parts.Length > 4 ? parts[4] : StringTable.GetString775(), out var gain);
            int.TryParse(parts.Length > 5 ? parts[5] : StringTable.GetString775(), out var balance);
            var hasAudio = parts.Length > 6 && parts[6] == StringTable.GetString820();
            tiles.Add(new VmixTile(number, parts[1], volume, parts[3] == StringTable.GetString820(), Math.Clamp(gain, 0, 24), Math.Clamp(balance, -100, 100), hasAudio));
        }
        return tiles;
    }

    /// <summary>
    /// Slots 1 to 8 are offset by eight per bank, bank clamped 0 to 3: slot 5 in bank 2 gives 21.
    /// Other slot numbers pass through, e.g. 12 stays 12.
    /// </summary>
    private int BankedInput(int slot) =>
        slot < 1 || slot > 8 ? slot : slot + Math.Clamp(_profile.Bank, 0, 3) * 8;

    private string ProgramSlotLabel(int slot)
    {
        var input = BankedInput(slot);
        var title = TileTitle(input);
        // Slots above 8 are not banked, so their label shows only the slot and title.
        if (slot > 8)
            return StringTable.Str210() + slot.ToString() + (title.Length == 0 ? StringTable.Str3() : StringTable.GetString782() + title) + StringTable.Str208();
        return StringTable.Str204() + slot.ToString() + StringTable.GetString821() + input.ToString() + (title.Length == 0 ? StringTable.Str3() : StringTable.GetString782() + title);
    }

    private string PreviewSlotLabel(int slot)
    {
        var input = BankedInput(slot);
        var title = TileTitle(input);
        if (slot > 8)
            return StringTable.GetString822() + slot.ToString() + (title.Length == 0 ? StringTable.Str3() : StringTable.GetString782() + title);
        return StringTable.Str204() + slot.ToString() + StringTable.GetString823() + input.ToString() + (title.Length == 0 ? StringTable.Str3() : StringTable.GetString782() + title);
    }

    /// <summary>
    /// Shortens an input title for labels: text after the last dot is dropped when the dot is not
    /// first, then the rest is trimmed and cut to 18 characters, e.g. a 17-character name before
    /// its extension is kept whole.
    /// </summary>
    private string TileTitle(int number)
    {
        var title = _vmixTiles.FirstOrDefault(tile => tile.Number == number).Title;
        if (string.IsNullOrWhiteSpace(title)) return StringTable.Str3();
        var dot = title.LastIndexOf('.');
        if (dot > 0) title = title.Substring(0, dot);
        title = title.Trim();
        return title.Length > 18 ? title.Substring(0, 18) : title;
    }

    /// <summary>
    /// Bank 2 shows as bank 3 covering inputs 2 × 8 + 1 = 17 to 24.
    /// </summary>
    private string BankText()
    {
        var bank = Math.Clamp(_profile.Bank, 0, 3);
        var first = bank * 8 + 1;
        return UiText.T(StringTable.GetString824(), StringTable.GetString825()) + (bank + 1).ToString() +
               UiText.T(StringTable.GetString826(), StringTable.GetString827()) + first.ToString() +
               StringTable.GetString732() + (first + 7).ToString();
    }

    /// <summary>
    /// Splits at the first dash; the prefix must be one of the two slot prefixes and the rest an
    /// integer. An id ending in its dash or with no dash is not a slot.
    /// </summary>
    private static bool TryParseSlot(string id, out int slot)
    {
        slot = 0;
        var dash = id.IndexOf('-');
        if (dash < 0 || dash == id.Length - 1) return false;
        var prefix = id.Substring(0, dash);
        if (prefix == StringTable.GetString828() || prefix == StringTable.GetString829())
            return int.TryParse(id.Substring(dash + 1), out slot);
        return false;
    }

    private void EncoderStepBox_OnLostFocus(object sender, RoutedEventArgs e)
    {
        if (_loading) return;
        // Unparsable text gives 1; values are clamped to 1 to 10 and written back.
        _profile.EncoderStep = int.TryParse(encoderStepBox.Text, out var step) ? Math.Clamp(step, 1, 10) : 1;
        encoderStepBox.Text = _profile.EncoderStep.ToString();
        _profile.Save();
    }

    /// <summary>
    /// Finds the encoder target for a turn key. A key bound to a non-encoder function returns null
    /// so the turn runs that function; an unbound key borrows the opposite direction's binding, so
    /// binding one direction covers both.
    /// </summary>
    private string? EncoderTargetFor(string key)
    {
        var assigned = AssignedFunctionId(key);
        var target = EncoderTarget(assigned);
        if (target != null) return target;
        if (assigned != null) return null;
        var other = key.EndsWith(StringTable.GetString767(), StringComparison.Ordinal)
            ? key.Replace(StringTable.GetString767(), StringTable.GetString766(), StringComparison.Ordinal)
            : key.Replace(StringTable.GetString766(), StringTable.GetString767(), StringComparison.Ordinal);
        return EncoderTarget(AssignedFunctionId(other));
    }

    private string? AssignedFunctionId(string key) =>
        ActiveAssignments.TryGetValue(key, out var functionId) ? functionId : null;

    /// <summary>
    /// Folds related function ids onto one canonical target, e.g. Str134 and Str137 both become
    /// Str147; the per-property ids are their own targets, and all other ids give null.
    /// </summary>
    private static string? EncoderTarget(string? functionId)
    {
        if (functionId == null) return null;
        if (functionId == StringTable.Str147() || functionId == StringTable.Str134() || functionId == StringTable.Str137()) return StringTable.Str147();
        if (functionId == StringTable.Str149()) return StringTable.Str149();
        if (functionId == StringTable.Str151() || functionId == StringTable.Str141() || functionId == StringTable.Str143()) return StringTable.Str151();
        if (functionId == StringTable.Str153()) return StringTable.Str153();
        if (functionId == StringTable.Str155() || functionId == StringTable.Str157() || functionId == StringTable.Str159() || functionId == StringTable.Str161() ||
            functionId == StringTable.Str163() || functionId == StringTable.Str165() || functionId == StringTable.Str167() || functionId == StringTable.Str169() ||
            functionId == StringTable.Str171() || functionId == StringTable.Str173() || functionId == StringTable.Str175())
            return functionId;
        return null;
    }

    /// <summary>
    /// Applies one detent: steps a local value, shows it and posts it at most every 50 ms.
    /// </summary>
    private void TurnEncoder(string target, int direction)
    {
        var tileNumber = EncoderTile(target);
        // Program and preview tile targets need that tile to exist and carry audio.
        if (NeedsTile(target))
        {
            if (tileNumber <= 0)
            {
                statusText.Text = UiText.T(StringTable.GetString830(), StringTable.GetString831());
                return;
            }
            var tile = _vmixTiles.FirstOrDefault(item => item.Number == tileNumber);
            if (tile.Number != tileNumber || !tile.HasAudio)
            {
                statusText.Text = UiText.T(StringTable.GetString832() + tileNumber.ToString() + StringTable.GetString833(),
                    StringTable.GetString834() + tileNumber.ToString() + StringTable.GetString835());
                return;
            }
        }
        // A value still pending for another target or tile is posted first so it is not lost.
        if (_encoderPending && (_encoderTarget != target || _encoderTile != tileNumber)) FlushEncoder();
        // The last sent value belongs to the previous target, so the new one sends even an equal value.
        if (_encoderTarget != target || _encoderTile != tileNumber) _encoderSentValue = int.MinValue;
        var now = DateTime.UtcNow;
        var sinceLast = _encoderTurnedAt == default ? 1000d : (now - _encoderTurnedAt).TotalMilliseconds;
        // After 160 ms idle or a change of target, the value is re-read from local state, which
        // may have taken mixer updates meanwhile.
        var restart = _encoderTarget != target || _encoderTile != tileNumber || sinceLast > 160;
        if (restart) _encoderValue = EncoderValue(target, tileNumber);
        _encoderTarget = target;
        _encoderTile = tileNumber;
        // Faster turning moves further: gaps over 120 ms step once, 61 to 120 ms twice, 31 to 60
        // ms four times, 30 ms or less eight times. With step 2 and a 45 ms gap, a volume of 50
        // turning up becomes 58.
        var acceleration = restart || sinceLast > 120 ? 1 : sinceLast > 60 ? 2 : sinceLast > 30 ? 4 : 8;
        var step = Math.Clamp(_profile.EncoderStep, 1, 10) * acceleration;
        var (minimum, maximum) = EncoderRange(target);
        _encoderValue = Math.Clamp(_encoderValue + direction * step, minimum, maximum);
        SetEncoderValue(target, tileNumber, _encoderValue);
        _encoderTurnedAt = now;
        _encoderPending = true;
        if (now >= _encoderNextSend) FlushEncoder();
        else ScheduleEncoderSend();
        statusText.Text = EncoderStatus(target, tileNumber, _encoderValue);
    }

    /// <summary>
    /// One reused timer fires when the 50 ms send window opens; restarting it resets the wait.
    /// </summary>
    private void ScheduleEncoderSend()
    {
        var delay = _encoderNextSend - DateTime.UtcNow;
        if (delay < TimeSpan.Zero) delay = TimeSpan.Zero;
        _encoderTimer ??= new DispatcherTimer();
        _encoderTimer.Interval = delay;
        if (!_encoderTimerHooked)
        {
            _encoderTimer.Tick += (_, _) => FlushEncoder();
            _encoderTimerHooked = true;
        }
        _encoderTimer.Stop();
        _encoderTimer.Start();
    }

    /// <summary>
    /// Posts the pending value, opening a new 50 ms window. Nothing is posted when there is no
    /// command or the value equals the last one sent; the endpoint is read from the boxes, with
    /// 8099 as the default port.
    /// </summary>
    private void FlushEncoder()
    {
        _encoderTimer?.Stop();
        if (!_encoderPending || _encoderTarget == null) return;
        var command = EncoderCommand(_encoderTarget, _encoderTile, _encoderValue);
        _encoderPending = false;
        _encoderNextSend = DateTime.UtcNow.AddMilliseconds(50);
        if (command.Length == 0 || _encoderValue == _encoderSentValue) return;
        RememberSent(_encoderTarget, _encoderValue, _encoderTile);
        var host = string.IsNullOrWhiteSpace(vmixHostBox.Text) ? StringTable.Str50() : vmixHostBox.Text.Trim();
        var port = int.TryParse(vmixPortBox.Text, out var parsed) ? parsed : 8099;
        _vmix.Post(host, port, [command], false, true);
    }

    /// <summary>
    /// Records a sent value for the echo check; buttons call this too, so they share the encoder's
    /// echo tracking.
    /// </summary>
    private void RememberSent(string target, int value, int tile)
    {
        _encoderTarget = target;
        _encoderTile = tile;
        _encoderSentValue = value;
        _encoderEchoed = false;
        _encoderSentAt = DateTime.UtcNow;
        _echoHoldUntil = _encoderSentAt.AddMilliseconds(900);
    }

    /// <summary>
    /// 1 means the target acts on the program tile, 2 the preview tile, 0 no tile.
    /// </summary>
    private static int EncoderTileSource(string target)
    {
        if (target == StringTable.Str153() || target == StringTable.Str157() || target == StringTable.Str161()) return 1;
        if (target == StringTable.Str151() || target == StringTable.Str155() || target == StringTable.Str159()) return 2;
        return 0;
    }

    private int EncoderValue(string target, int tileNumber)
    {
        if (target == StringTable.Str147()) return _masterVolume;
        if (target == StringTable.Str149()) return _headphones;
        // Bus targets are nine characters long and end in their bus letter; a letter past the
        // seventh reads as 100.
        if (target.StartsWith(StringTable.GetString819(), StringComparison.Ordinal) && target.Length == 9)
        {
            var bus = target[^1] - 'a';
            if (bus < 0 || bus >= _busVolumes.Length) return 100;
            return _busVolumes[bus];
        }
        var tile = _vmixTiles.FirstOrDefault(item => item.Number == tileNumber);
        // A tile that is not listed reads as 0.
        if (tile.Number != tileNumber) return 0;
        if (target.StartsWith(StringTable.GetString836(), StringComparison.Ordinal)) return tile.Gain;
        if (target.StartsWith(StringTable.GetString837(), StringComparison.Ordinal)) return tile.Balance;
        return tile.Volume;
    }

    private void SetEncoderValue(string target, int tileNumber, int value)
    {
        if (target == StringTable.Str147())
        {
            _masterVolume = value;
            return;
        }
        if (target == StringTable.Str149())
        {
            _headphones = value;
            return;
        }
        if (target.StartsWith(StringTable.GetString819(), StringComparison.Ordinal) && target.Length == 9)
        {
            var bus = target[^1] - 'a';
            if (bus >= 0 && bus < _busVolumes.Length) _busVolumes[bus] = value;
            return;
        }
        var tile = _vmixTiles.FirstOrDefault(item => item.Number == tileNumber);
        if (tile.Number != tileNumber) return;
        if (target.StartsWith(StringTable.GetString836(), StringComparison.Ordinal)) tile.Gain = value;
        else if (target.StartsWith(StringTable.GetString837(), StringComparison.Ordinal)) tile.Balance = value;
        else tile.Volume = value;
        ReplaceTile(tile);
    }

    private static bool NeedsTile(string target) => EncoderTileSource(target) != 0;

    private int EncoderTile(string target)
    {
        switch (EncoderTileSource(target))
        {
            case 1:
                return _vmixSnapshot.Program;
            case 2:
                return _vmixSnapshot.Preview;
            default:
                return 0;
        }
    }

    /// <summary>
    /// Gain 0 to 24 and balance -100 to 100, matching the clamps in ParseTiles; other levels 0 to
    /// 100.
    /// </summary>
    private static (int Minimum, int Maximum) EncoderRange(string target)
    {
        if (target.StartsWith(StringTable.GetString836(), StringComparison.Ordinal)) return (0, 24);
        if (target.StartsWith(StringTable.GetString837(), StringComparison.Ordinal)) return (-100, 100);
        return (0, 100);
    }

    private static string EncoderStatus(string target, int tileNumber, int value)
    {
        var tileText = tileNumber > 0 ? StringTable.GetString782() + tileNumber.ToString() : StringTable.Str3();
        if (target == StringTable.Str147()) return StringTable.GetString838() + value.ToString();
        if (target == StringTable.Str149()) return UiText.T(StringTable.GetString839(), StringTable.GetString840()) + value.ToString();
        if (target.StartsWith(StringTable.GetString819(), StringComparison.Ordinal))
            return UiText.T(StringTable.GetString841(), StringTable.GetString842()) + char.ToUpperInvariant(target[^1]) + " " + value.ToString();
        if (target.StartsWith(StringTable.GetString836(), StringComparison.Ordinal))
            return UiText.T(StringTable.GetString843(), StringTable.GetString844()) + tileText + StringTable.GetString794() + value.ToString() + StringTable.GetString845();
        if (target.StartsWith(StringTable.GetString837(), StringComparison.Ordinal))
            return UiText.T(StringTable.GetString846(), StringTable.GetString847()) + tileText + StringTable.GetString794() + value.ToString();
        if (target == StringTable.Str153())
            return StringTable.Str178() + tileText + StringTable.GetString794() + value.ToString();
        return UiText.T(StringTable.Str203(), StringTable.GetString848()) + tileText + StringTable.GetString794() + value.ToString();
    }

    /// <summary>
    /// Null for targets not tied to a tile, such as master, headphones and buses.
    /// </summary>
    private static TileAudioProperty? AudioPropertyOf(string? target)
    {
        if (target == StringTable.Str151() || target == StringTable.Str153()) return TileAudioProperty.Volume;
        if (target == StringTable.Str155() || target == StringTable.Str157()) return TileAudioProperty.Gain;
        if (target == StringTable.Str159() || target == StringTable.Str161()) return TileAudioProperty.Balance;
        return null;
    }

    /// <summary>
    /// Builds the command for a target and value; tile targets with no tile give an empty string,
    /// which FlushEncoder skips.
    /// </summary>
    private string EncoderCommand(string target, int tileNumber, int value)
    {
        if (target == StringTable.Str147()) return StringTable.GetString816() + value.ToString();
        if (target == StringTable.Str149()) return StringTable.GetString849() + value.ToString();
        if (target.StartsWith(StringTable.GetString819(), StringComparison.Ordinal))
            return StringTable.GetString850() + char.ToUpperInvariant(target[^1]) + StringTable.GetString851() + value.ToString();
        if (tileNumber <= 0) return StringTable.Str3();
        if (target.StartsWith(StringTable.GetString836(), StringComparison.Ordinal))
            return StringTable.GetString852() + value.ToString() + StringTable.GetString818() + tileNumber.ToString();
        // Balance is sent as a fraction, e.g. -35 becomes -0.35 before formatting, with the
        // invariant culture so the decimal mark never follows the system locale.
        if (target.StartsWith(StringTable.GetString837(), StringComparison.Ordinal))
            return StringTable.GetString853() + (value / 100d).ToString(StringTable.GetString854(), CultureInfo.InvariantCulture) + StringTable.GetString818() + tileNumber.ToString();
        return StringTable.GetString817() + value.ToString() + StringTable.GetString818() + tileNumber.ToString();
    }

    /// <summary>
    /// Claims the licence first; the update check runs only when the licence allows the panel, and
    /// shows its message with the GetString782 separator.
    /// </summary>
    private async Task RunStartupAsync()
    {
        OfficeLicense.DropIfExpired();
        await OfficeLicense.ClaimAsync();
        LoadLicense();
        if (!OfficeLicense.AllowsPanel) return;
        var update = await UpdateCheck.LookAsync(AppSettings.Current.UpdateUrl);
        if (update.Available)
            statusText.Text = string.Concat(update.Message, StringTable.GetString782(), UiText.T(StringTable.CachedString1297(), StringTable.CachedString1298()));
    }
}
