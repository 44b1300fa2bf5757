/*
 * Draws the deck surface. ControlState holds a control's flags and label. ControlElement is the
 * base control: it sizes itself from a ControlDefinition, accepts new state and picks role-tinted
 * brushes. PanelCanvas paints the fixed chassis and captions behind the controls. ApplyState is
 * the update entry point: it replaces the state object and invalidates the visual so WPF renders
 * the control again.
 */
using System.Globalization;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using Resources;
using CalneDex.Rmc260.Core;

namespace DeckControls;

// Display state of one surface control.
internal sealed class ControlState
{
    /// <summary>
    /// Independent flags: setting one never changes another, so callers must set every combination
    /// they want shown.
    /// </summary>
    private bool _pressed;
    private bool _latched;
    private bool _armed;
    private bool _lit;
    private bool _blinking;
    private bool _highlighted;
    private string _label = StringTable.Str3();

    public bool GetPressed() => _pressed;
    public void SetPressed(bool value) => _pressed = value;

    public bool GetLatched() => _latched;
    public void SetLatched(bool value) => _latched = value;

    public bool GetArmed() => _armed;
    public void SetArmed(bool value) => _armed = value;

    public bool GetLit() => _lit;
    public void SetLit(bool value) => _lit = value;

    public bool GetBlinking() => _blinking;
    public void SetBlinking(bool value) => _blinking = value;

    public bool GetHighlighted() => _highlighted;
    public void SetHighlighted(bool value) => _highlighted = value;

    public string GetLabel() => _label;
    public void SetLabel(string value) => _label = value;
}

// Base of every drawn surface control: definition, tooltip, state and the role-tinted face brushes.
internal abstract class ControlElement : FrameworkElement
{
    /// <summary>
    /// The definition and id are fixed at construction; only _state changes, through ApplyState.
    /// </summary>
    private readonly ControlDefinition _definition;
    private readonly string _controlId;
    private ControlState _state;

    /// <summary>
    /// Width and height come straight from the definition's W and H. The tooltip shows the name
    /// alone when Note is empty, and otherwise the name and note joined by Str61's text.
    /// </summary>
    protected ControlElement(ControlDefinition definition)
    {
        // Starting with a fresh state means GetState never returns null before the first
        // ApplyState.
        _state = new ControlState();
        _definition = definition;
        _controlId = definition.Id;
        Width = definition.W;
        Height = definition.H;
        Cursor = Cursors.Hand;
        ToolTip = definition.Note.Length == 0 ? definition.Name : definition.Name + StringTable.Str61() + definition.Note;
    }

    public ControlDefinition GetDefinition() => _definition;

    public string GetControlId() => _controlId;

    protected ControlState GetState() => _state;

    private void SetState(ControlState state) => _state = state;

    /// <summary>
    /// Stores the given instance itself, not a copy, so later changes to that object appear on the
    /// next render. An empty label leaves the current tooltip as it is.
    /// </summary>
    public void ApplyState(ControlState state)
    {
        SetState(state);
        if (state.GetLabel().Length > 0)
            ToolTip = GetDefinition().Name + StringTable.Str62() + state.GetLabel();
        // State is not a dependency property, so without this call WPF would keep showing the last
        // rendering.
        InvalidateVisual();
    }

    /// <summary>
    /// Reports a hit for every point tested, so the control responds to the pointer even where its
    /// rendering is transparent.
    /// </summary>
    protected override HitTestResult HitTestCore(PointHitTestParameters hitTestParameters) =>
        new PointHitTestResult(this, hitTestParameters.HitPoint);

    /// <summary>
    /// Builds a new frozen brush on each call; Program and Record share one tint, and every other
    /// role gets neutral grey.
    /// </summary>
    protected Brush GetFaceBrush() => GetDefinition().Face switch
    {
        FaceRole.Program or FaceRole.Record => BrushFactory.CreateFrozenBrush(196, 71, 71),
        FaceRole.Preview => BrushFactory.CreateFrozenBrush(61, 154, 98),
        FaceRole.Transition => BrushFactory.CreateFrozenBrush(196, 165, 116),
        FaceRole.Stream => BrushFactory.CreateFrozenBrush(208, 122, 50),
        FaceRole.Caution => BrushFactory.CreateFrozenBrush(196, 122, 122),
        _ => BrushFactory.CreateFrozenBrush(92, 92, 92)
    };

    /// <summary>
    /// Lighter tints of the same roles, paired one-to-one with GetFaceBrush.
    /// </summary>
    protected Brush GetFaceLightBrush() => GetDefinition().Face switch
    {
        FaceRole.Program or FaceRole.Record => BrushFactory.CreateFrozenBrush(235, 191, 191),
        FaceRole.Preview => BrushFactory.CreateFrozenBrush(187, 220, 200),
        FaceRole.Transition => BrushFactory.CreateFrozenBrush(235, 224, 207),
        FaceRole.Stream => BrushFactory.CreateFrozenBrush(239, 209, 184),
        FaceRole.Caution => BrushFactory.CreateFrozenBrush(235, 209, 209),
        _ => BrushFactory.CreateFrozenBrush(228, 228, 228)
    };

    protected FormattedText CreateFormattedText(string text, double size, Brush brush, double maxWidth, int maxLines = 2)
    {
        // Uses the element's actual DPI so glyphs are laid out for the display the element is on.
        double pixelsPerDip = VisualTreeHelper.GetDpi(this).PixelsPerDip;
        return new FormattedText(text, CultureInfo.InvariantCulture, FlowDirection.LeftToRight,
                                 new Typeface(StringTable.Str63()), size, brush, pixelsPerDip)
        {
            // Keeps the wrap width at 8 or more, even when maxWidth is zero or negative; text past
            // the width or line limit ends in an ellipsis.
            MaxTextWidth = Math.Max(8d, maxWidth),
            MaxLineCount = maxLines,
            TextAlignment = TextAlignment.Center,
            Trimming = TextTrimming.CharacterEllipsis
        };
    }
}

// Passive background of the panel: chassis, section captions and button sublabels.
internal sealed class PanelCanvas : FrameworkElement
{
    public PanelCanvas()
    {
        // The catalog's fixed canvas size, which the absolute caption coordinates below assume.
        Width = PanelCatalog.CanvasWidth;
        Height = PanelCatalog.CanvasHeight;
        // Not hit-testable, so clicks pass through to the controls layered over it.
        IsHitTestVisible = false;
    }

    protected override void OnRender(DrawingContext dc)
    {
        dc.DrawRectangle(BrushFactory.CreateFrozenBrush(0, 0, 0), null, new Rect(0d, 0d, Width, Height));
        // Inset by 8 on each side, the chassis is 1064 by 454 with rounded corners of radius 8.
        var body = new Rect(8d, 8d, Width - 16d, Height - 16d);
        dc.DrawRoundedRectangle(BrushFactory.CreateFrozenBrush(34, 34, 34),
                                new Pen(BrushFactory.CreateFrozenBrush(58, 58, 58), 1d), body, 8d, 8d);
        DrawLabel(dc, StringTable.Str64(), 20d, 16d, 13d, BrushFactory.CreateFrozenBrush(230, 230, 230));
        DrawLabel(dc, StringTable.Str65(), 108d, 18d, 11d, BrushFactory.CreateFrozenBrush(142, 142, 142));
        DrawLabel(dc, StringTable.Str66(), 18d, 98d, 10d, BrushFactory.CreateFrozenBrush(142, 142, 142));
        DrawLabel(dc, StringTable.Str67(), 18d, 222d, 10d, BrushFactory.CreateFrozenBrush(142, 142, 142));
        DrawLabel(dc, StringTable.Str68(), 760d, 96d, 10d, BrushFactory.CreateFrozenBrush(142, 142, 142));
        // Sublabels come from the catalog and are drawn 14 units above each button's Y, so they
        // sit above the button face.
        foreach (var control in PanelCatalog.All.Where(d => d.Sublabel.Length > 0 && d.Kind == ControlKind.Button))
            DrawLabel(dc, control.Sublabel, control.X, control.Y - 14d, 8d, BrushFactory.CreateFrozenBrush(181, 181, 181));
        DrawLabel(dc, StringTable.Str69(), 778d, 228d, 9d, BrushFactory.CreateFrozenBrush(142, 142, 142));
        DrawLabel(dc, StringTable.Str70(), 864d, 228d, 9d, BrushFactory.CreateFrozenBrush(142, 142, 142));
    }

    /// <summary>
    /// Draws unwrapped text with its top-left corner at (x, y), using a fixed 1.25 pixels-per-DIP
    /// value.
    /// </summary>
    private static void DrawLabel(DrawingContext dc, string text, double x, double y, double size, Brush brush)
    {
        var formatted = new FormattedText(text, CultureInfo.InvariantCulture, FlowDirection.LeftToRight,
                                          new Typeface(StringTable.Str63()), size, brush, 1.25);
        dc.DrawText(formatted, new Point(x, y));
    }
}

internal static class BrushFactory
{
    /// <summary>
    /// Each call returns a new instance; freezing makes it immutable, so WPF skips change tracking
    /// and the brush can be used from any thread.
    /// </summary>
    public static SolidColorBrush CreateFrozenBrush(byte r, byte g, byte b)
    {
        var brush = new SolidColorBrush(Color.FromRgb(r, g, b));
        brush.Freeze();
        return brush;
    }
}
