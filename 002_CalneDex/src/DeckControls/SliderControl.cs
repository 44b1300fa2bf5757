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
		public SliderControl(CalneDex.Rmc260.Core.ControlDefinition definition)
			: base(definition)
		{
		}
		public void SetLevel(int value)
		{
			// Clamps the input to 0–4095, the same range TbarPosition returns, then inverts it, so
			// 0 gives level 1 and 4095 gives level 0. InvalidateVisual queues a redraw that uses
			// the new value.
			level = 1.0 - System.Math.Clamp(value, 0, 4095) / 4095.0;
			base.InvalidateVisual();
		}
		protected override void OnRender(System.Windows.Media.DrawingContext dc)
		{
			System.Windows.Rect track = new System.Windows.Rect(base.ActualWidth / 2.0 - 7.0, 8.0, 14.0, System.Math.Max(16.0, base.ActualHeight - 16.0));
			dc.DrawRoundedRectangle(BrushFactory.CreateFrozenBrush(16, 16, 16), new System.Windows.Media.Pen(BrushFactory.CreateFrozenBrush(85, 85, 85), 1.0), track, 3.0, 3.0);
			// Travel leaves room for the 28-pixel cap and margins. Height 246 gives travel 200, so
			// input 4095 puts the cap top at 208 and input 0 puts it at 8.
			double travel = System.Math.Max(1.0, base.ActualHeight - 46.0);
			double capTop = 8.0 + (1.0 - level) * travel;
			System.Windows.Rect cap = new System.Windows.Rect(8.0, capTop, System.Math.Max(12.0, base.ActualWidth - 16.0), 28.0);
			dc.DrawRoundedRectangle(BrushFactory.CreateFrozenBrush(200, 200, 200), new System.Windows.Media.Pen(BrushFactory.CreateFrozenBrush(34, 34, 34), 1.0), cap, 3.0, 3.0);
			dc.DrawRectangle(BrushFactory.CreateFrozenBrush(136, 136, 136), null, new System.Windows.Rect(cap.X + 4.0, cap.Y + 12.0, System.Math.Max(4.0, cap.Width - 8.0), 3.0));
			System.Windows.Media.Brush lampBrush = ((!base.GetState().GetLit()) ? (base.GetState().GetPressed() ? this.GetFaceBrush() : BrushFactory.CreateFrozenBrush(110, 110, 110)) : BrushFactory.CreateFrozenBrush(30, 168, 104));
			dc.DrawEllipse(lampBrush, null, new System.Windows.Point(base.ActualWidth - 8.0, 10.0), 3.5, 3.5);
			if (base.GetState().GetBlinking() || base.GetState().GetArmed())
			{
				// The gold outline wins over the white one whenever GetArmed() is set.
				dc.DrawRoundedRectangle(null, new System.Windows.Media.Pen(base.GetState().GetArmed() ? BrushFactory.CreateFrozenBrush(226, 192, 68) : BrushFactory.CreateFrozenBrush(240, 240, 240), 1.6), new System.Windows.Rect(1.0, 1.0, base.ActualWidth - 2.0, base.ActualHeight - 2.0), 4.0, 4.0);
			}
		}
	}
}
