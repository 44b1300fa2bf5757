/*
 * Draws one rectangular deck tile from its ControlDefinition and the element's current state, as a
 * body, a top strip, centred text, a corner lamp and optional outlines. Each colour helper checks
 * state flags in a fixed order, so the first true flag wins. With no flag set, the colour falls
 * back to the definition's Id or Face. The Str117 id is handled apart throughout, with fixed text,
 * smaller type and a dark strip.
 */
using System;
using System.Windows;
using System.Windows.Media;
using CalneDex.Rmc260.Core;
using Resources;
namespace DeckControls
{
	internal sealed class PanelTile : ControlElement
	{
		public PanelTile(ControlDefinition definition)
			: base(definition)
		{
		}
		/// <summary>
		/// Layers are drawn back to front, so the lamp and outlines drawn last sit over the strip
		/// and text.
		/// </summary>
		protected override void OnRender(DrawingContext dc)
		{
			Rect bounds = new Rect(0.0, 0.0, ActualWidth, ActualHeight);
			dc.DrawRoundedRectangle(GetBodyBrush(), new Pen(BrushFactory.CreateFrozenBrush(24, 24, 24), 1.0), bounds, 3.0, 3.0);
			// Max keeps the strip width at zero, not negative, when the tile is under 6 pixels
			// wide.
			dc.DrawRectangle(GetStripBrush(), null, new Rect(3.0, 2.0, Math.Max(0.0, ActualWidth - 6.0), 4.0));
			SolidColorBrush textBrush = BrushFactory.CreateFrozenBrush(26, 26, 26);
			string title = ((GetDefinition().Id == StringTable.Str117()) ? StringTable.CachedString1296() : GetDefinition().Name);
			string subtitle = ((!(GetDefinition().Id == StringTable.Str117())) ? GetState().GetLabel() : StringTable.he());
			bool isPlaceholder = GetDefinition().Id == StringTable.Str117();
			// Type size is 8 for the Str117 tile or any title over 8 characters and 11 otherwise,
			// so a 12-character name gets size 8. The last argument is 1 for Str117 and 2 for
			// other tiles.
			FormattedText titleText = CreateFormattedText(title, (isPlaceholder || title.Length > 8) ? 8 : 11, textBrush, ActualWidth - 8.0, isPlaceholder ? 1 : 2);
			// An empty subtitle gives no second text object, and the block below then centres the
			// title alone.
			FormattedText subtitleText = ((subtitle.Length != 0) ? CreateFormattedText(subtitle, isPlaceholder ? 9 : 8, textBrush, ActualWidth - 8.0, 1) : null);
			double textHeight = titleText.Height + (subtitleText?.Height ?? 0.0);
			// Centres the text block but never starts it above y=7, just below the strip that ends
			// at y=6. For example, height 60 with 30 of text gives top 15, and height 20 gives 7.
			double top = Math.Max(7.0, (ActualHeight - textHeight) / 2.0);
			dc.DrawText(titleText, new Point(4.0, top));
			if (subtitleText != null)
			{
				dc.DrawText(subtitleText, new Point(4.0, top + titleText.Height - 1.0));
			}
			dc.DrawEllipse(GetLampBrush(), null, new Point(ActualWidth - 7.0, 9.0), 3.5, 3.5);
			if (GetState().GetBlinking() || GetState().GetHighlighted())
			{
				dc.DrawRoundedRectangle(null, new Pen(BrushFactory.CreateFrozenBrush(240, 240, 240), 1.6), new Rect(1.0, 1.0, ActualWidth - 2.0, ActualHeight - 2.0), 3.0, 3.0);
			}
			if (GetState().GetArmed())
			{
				// This outline is drawn after the white one, so when GetArmed() and GetBlinking() or GetHighlighted() are all
				// true the gold ring covers it.
				dc.DrawRoundedRectangle(null, new Pen(BrushFactory.CreateFrozenBrush(226, 192, 68), 2.4), new Rect(0.5, 0.5, ActualWidth - 1.0, ActualHeight - 1.0), 3.0, 3.0);
			}
		}
		/// <summary>
		/// Returns the first match in this order: GetLit(), GetPressed(), GetLatched(), then colour groups keyed by Id,
		/// then a light grey default.
		/// </summary>
		private Brush GetBodyBrush()
		{
			if (GetState().GetLit())
			{
				return BrushFactory.CreateFrozenBrush(183, 226, 200);
			}
			if (GetState().GetPressed())
			{
				return GetFaceLightBrush();
			}
			if (GetState().GetLatched())
			{
				return BrushFactory.CreateFrozenBrush(196, 196, 196);
			}
			string id = GetDefinition().Id;
			if (id == StringTable.Str86() || id == StringTable.Str94() || id == StringTable.Str100())
			{
				return BrushFactory.CreateFrozenBrush(208, 138, 138);
			}
			if (id == StringTable.Str87() || id == StringTable.Str95() || id == StringTable.Str101())
			{
				return BrushFactory.CreateFrozenBrush(215, 192, 150);
			}
			if (id == StringTable.Str89())
			{
				return BrushFactory.CreateFrozenBrush(224, 160, 98);
			}
			return BrushFactory.CreateFrozenBrush(216, 216, 216);
		}
		/// <summary>
		/// Uses the same GetLit() then GetPressed() priority as the body. Otherwise the Str117 id gets dark grey
		/// and other tiles are coloured by Face, with Record and Stop sharing one red.
		/// </summary>
		private Brush GetStripBrush()
		{
			if (GetState().GetLit())
			{
				return BrushFactory.CreateFrozenBrush(30, 168, 104);
			}
			if (GetState().GetPressed())
			{
				return GetFaceBrush();
			}
			if (GetDefinition().Id == StringTable.Str117())
			{
				return BrushFactory.CreateFrozenBrush(58, 58, 58);
			}
			switch (GetDefinition().Face)
			{
			case FaceRole.Record:
			case FaceRole.Stop:
				return BrushFactory.CreateFrozenBrush(196, 71, 71);
			case FaceRole.Play:
				return BrushFactory.CreateFrozenBrush(61, 154, 98);
			case FaceRole.Pause:
				return BrushFactory.CreateFrozenBrush(196, 165, 116);
			case FaceRole.Afl:
				return BrushFactory.CreateFrozenBrush(208, 122, 50);
			case FaceRole.Jog:
				return BrushFactory.CreateFrozenBrush(196, 122, 122);
			default:
				return BrushFactory.CreateFrozenBrush(154, 154, 154);
			}
		}
		/// <summary>
		/// GetLit() and GetPressed() take priority again. GetHighlighted() turns the lamp near white, and otherwise it stays
		/// mid grey.
		/// </summary>
		private Brush GetLampBrush()
		{
			if (GetState().GetLit())
			{
				return BrushFactory.CreateFrozenBrush(30, 168, 104);
			}
			if (GetState().GetPressed())
			{
				return GetFaceBrush();
			}
			if (GetState().GetHighlighted())
			{
				return BrushFactory.CreateFrozenBrush(242, 244, 247);
			}
			return BrushFactory.CreateFrozenBrush(110, 110, 110);
		}
	}
}
