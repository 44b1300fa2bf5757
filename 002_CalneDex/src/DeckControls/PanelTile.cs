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
		public PanelTile(CalneDex.Rmc260.Core.ControlDefinition definition)
			: base(definition)
		{
		}
		/// <summary>
		/// Layers are drawn back to front, so the lamp and outlines drawn last sit over the strip
		/// and text.
		/// </summary>
		protected override void OnRender(System.Windows.Media.DrawingContext dc)
		{
			System.Windows.Rect bounds = new System.Windows.Rect(0.0, 0.0, base.ActualWidth, base.ActualHeight);
			dc.DrawRoundedRectangle(this.GetBodyBrush(), new System.Windows.Media.Pen(BrushFactory.CreateFrozenBrush(24, 24, 24), 1.0), bounds, 3.0, 3.0);
			// Max keeps the strip width at zero, not negative, when the tile is under 6 pixels
			// wide.
			dc.DrawRectangle(this.GetStripBrush(), null, new System.Windows.Rect(3.0, 2.0, System.Math.Max(0.0, base.ActualWidth - 6.0), 4.0));
			System.Windows.Media.SolidColorBrush textBrush = BrushFactory.CreateFrozenBrush(26, 26, 26);
			string title = ((base.GetDefinition().Id == StringTable.Str117()) ? StringTable.CachedString1296() : base.GetDefinition().Name);
			string subtitle = ((!(base.GetDefinition().Id == StringTable.Str117())) ? base.GetState().GetLabel() : StringTable.he());
			bool isPlaceholder = base.GetDefinition().Id == StringTable.Str117();
			// Type size is 8 for the Str117 tile or any title over 8 characters and 11 otherwise,
			// so a 12-character name gets size 8. The last argument is 1 for Str117 and 2 for
			// other tiles.
			System.Windows.Media.FormattedText titleText = this.CreateFormattedText(title, (isPlaceholder || title.Length > 8) ? 8 : 11, textBrush, base.ActualWidth - 8.0, isPlaceholder ? 1 : 2);
			// An empty subtitle gives no second text object, and the block below then centres the
			// title alone.
			System.Windows.Media.FormattedText subtitleText = ((subtitle.Length != 0) ? this.CreateFormattedText(subtitle, isPlaceholder ? 9 : 8, textBrush, base.ActualWidth - 8.0, 1) : null);
			double textHeight = titleText.Height + (subtitleText?.Height ?? 0.0);
			// Centres the text block but never starts it above y=7, just below the strip that ends
			// at y=6. For example, height 60 with 30 of text gives top 15, and height 20 gives 7.
			double top = System.Math.Max(7.0, (base.ActualHeight - textHeight) / 2.0);
			dc.DrawText(titleText, new System.Windows.Point(4.0, top));
			if (subtitleText != null)
			{
				dc.DrawText(subtitleText, new System.Windows.Point(4.0, top + titleText.Height - 1.0));
			}
			dc.DrawEllipse(this.GetLampBrush(), null, new System.Windows.Point(base.ActualWidth - 7.0, 9.0), 3.5, 3.5);
			if (base.GetState().GetBlinking() || base.GetState().GetHighlighted())
			{
				dc.DrawRoundedRectangle(null, new System.Windows.Media.Pen(BrushFactory.CreateFrozenBrush(240, 240, 240), 1.6), new System.Windows.Rect(1.0, 1.0, base.ActualWidth - 2.0, base.ActualHeight - 2.0), 3.0, 3.0);
			}
			if (base.GetState().GetArmed())
			{
				// This outline is drawn after the white one, so when GetArmed() and GetBlinking() or GetHighlighted() are all
				// true the gold ring covers it.
				dc.DrawRoundedRectangle(null, new System.Windows.Media.Pen(BrushFactory.CreateFrozenBrush(226, 192, 68), 2.4), new System.Windows.Rect(0.5, 0.5, base.ActualWidth - 1.0, base.ActualHeight - 1.0), 3.0, 3.0);
			}
		}
		/// <summary>
		/// Returns the first match in this order: GetLit(), GetPressed(), GetLatched(), then colour groups keyed by Id,
		/// then a light grey default.
		/// </summary>
		private System.Windows.Media.Brush GetBodyBrush()
		{
			if (base.GetState().GetLit())
			{
				return BrushFactory.CreateFrozenBrush(183, 226, 200);
			}
			if (base.GetState().GetPressed())
			{
				return this.GetFaceLightBrush();
			}
			if (base.GetState().GetLatched())
			{
				return BrushFactory.CreateFrozenBrush(196, 196, 196);
			}
			string id = base.GetDefinition().Id;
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
		private System.Windows.Media.Brush GetStripBrush()
		{
			if (base.GetState().GetLit())
			{
				return BrushFactory.CreateFrozenBrush(30, 168, 104);
			}
			if (base.GetState().GetPressed())
			{
				return this.GetFaceBrush();
			}
			if (base.GetDefinition().Id == StringTable.Str117())
			{
				return BrushFactory.CreateFrozenBrush(58, 58, 58);
			}
			switch (base.GetDefinition().Face)
			{
			case CalneDex.Rmc260.Core.FaceRole.Record:
			case CalneDex.Rmc260.Core.FaceRole.Stop:
				return BrushFactory.CreateFrozenBrush(196, 71, 71);
			case CalneDex.Rmc260.Core.FaceRole.Play:
				return BrushFactory.CreateFrozenBrush(61, 154, 98);
			case CalneDex.Rmc260.Core.FaceRole.Pause:
				return BrushFactory.CreateFrozenBrush(196, 165, 116);
			case CalneDex.Rmc260.Core.FaceRole.Afl:
				return BrushFactory.CreateFrozenBrush(208, 122, 50);
			case CalneDex.Rmc260.Core.FaceRole.Jog:
				return BrushFactory.CreateFrozenBrush(196, 122, 122);
			default:
				return BrushFactory.CreateFrozenBrush(154, 154, 154);
			}
		}
		/// <summary>
		/// GetLit() and GetPressed() take priority again. GetHighlighted() turns the lamp near white, and otherwise it stays
		/// mid grey.
		/// </summary>
		private System.Windows.Media.Brush GetLampBrush()
		{
			if (base.GetState().GetLit())
			{
				return BrushFactory.CreateFrozenBrush(30, 168, 104);
			}
			if (base.GetState().GetPressed())
			{
				return this.GetFaceBrush();
			}
			if (base.GetState().GetHighlighted())
			{
				return BrushFactory.CreateFrozenBrush(242, 244, 247);
			}
			return BrushFactory.CreateFrozenBrush(110, 110, 110);
		}
	}
}
