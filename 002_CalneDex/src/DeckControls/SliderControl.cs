/*
 * Draws a vertical fader whose cap position follows the last value passed to SetLevel, with a
 * corner lamp and an optional outline.
 */
using System;
using System.Windows;
using System.Windows.Media;
using CalneDex.Rmc260.Core;
namespace DeckControls
{
	internal sealed class SliderControl : ControlElement
	{
		/// <summary>
		/// Starts at 1.0, which draws the cap at the top of its travel until SetLevel is first
		/// called.
		/// </summary>
		private double level = 1.0;
		public SliderControl(ControlDefinition definition)
			: base(definition)
		{
		}
		public void SetLevel(int value)
		{
			// Clamps the input to 0–4095, the same range TbarPosition returns, then inverts it, so
			// 0 gives level 1 and 4095 gives level 0. InvalidateVisual queues a redraw that uses
			// the new value.
			level = 1.0 - Math.Clamp(value, 0, 4095) / 4095.0;
			InvalidateVisual();
		}
		protected override void OnRender(DrawingContext dc)
		{
			Rect track = new Rect(ActualWidth / 2.0 - 7.0, 8.0, 14.0, Math.Max(16.0, ActualHeight - 16.0));
			dc.DrawRoundedRectangle(BrushFactory.CreateFrozenBrush(16, 16, 16), new Pen(BrushFactory.CreateFrozenBrush(85, 85, 85), 1.0), track, 3.0, 3.0);
			// Travel leaves room for the 28-pixel cap and margins. Height 246 gives travel 200, so
			// input 4095 puts the cap top at 208 and input 0 puts it at 8.
			double travel = Math.Max(1.0, ActualHeight - 46.0);
			double capTop = 8.0 + (1.0 - level) * travel;
			Rect cap = new Rect(8.0, capTop, Math.Max(12.0, ActualWidth - 16.0), 28.0);
			dc.DrawRoundedRectangle(BrushFactory.CreateFrozenBrush(200, 200, 200), new Pen(BrushFactory.CreateFrozenBrush(34, 34, 34), 1.0), cap, 3.0, 3.0);
			dc.DrawRectangle(BrushFactory.CreateFrozenBrush(136, 136, 136), null, new Rect(cap.X + 4.0, cap.Y + 12.0, Math.Max(4.0, cap.Width - 8.0), 3.0));
			Brush lampBrush = ((!GetState().GetLit()) ? (GetState().GetPressed() ? GetFaceBrush() : BrushFactory.CreateFrozenBrush(110, 110, 110)) : BrushFactory.CreateFrozenBrush(30, 168, 104));
			dc.DrawEllipse(lampBrush, null, new Point(ActualWidth - 8.0, 10.0), 3.5, 3.5);
			if (GetState().GetBlinking() || GetState().GetArmed())
			{
				// The gold outline wins over the white one whenever GetArmed() is set.
				dc.DrawRoundedRectangle(null, new Pen(GetState().GetArmed() ? BrushFactory.CreateFrozenBrush(226, 192, 68) : BrushFactory.CreateFrozenBrush(240, 240, 240), 1.6), new Rect(1.0, 1.0, ActualWidth - 2.0, ActualHeight - 2.0), 4.0, 4.0);
			}
		}
	}
}
