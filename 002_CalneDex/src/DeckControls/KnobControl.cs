/*
 * Draws a round knob sized to the element's smaller side, with a pointer line, a corner lamp and
 * an optional ring. The lamp and ring follow the same state checks as the other deck controls.
 */
using System;
using System.Windows;
using System.Windows.Media;
using CalneDex.Rmc260.Core;

namespace DeckControls
{
	internal sealed class KnobControl : ControlElement
	{
		public KnobControl(ControlDefinition definition)
			: base(definition)
		{
		}

		protected override void OnRender(DrawingContext dc)
		{
			// Using the smaller side keeps the circle inside the element, and the 2-pixel inset
			// leaves room for the pen.
			double diameter = Math.Min(ActualWidth, ActualHeight);
			Point center = new Point(ActualWidth / 2.0, ActualHeight / 2.0);
			dc.DrawEllipse(BrushFactory.CreateFrozenBrush(44, 44, 44), new Pen(BrushFactory.CreateFrozenBrush(106, 106, 106), 2.0), center, diameter / 2.0 - 2.0, diameter / 2.0 - 2.0);
			// The pointer always points straight up, because nothing in the state rotates it.
			Point pointerEnd = new Point(center.X, center.Y - (diameter / 2.0 - 8.0));
			dc.DrawLine(new Pen(BrushFactory.CreateFrozenBrush(230, 230, 230), 2.0), center, pointerEnd);
			Brush lampBrush = ((!GetState().GetLit()) ? (GetState().GetPressed() ? GetFaceBrush() : BrushFactory.CreateFrozenBrush(110, 110, 110)) : BrushFactory.CreateFrozenBrush(30, 168, 104));
			dc.DrawEllipse(lampBrush, null, new Point(ActualWidth - 6.0, 6.0), 3.5, 3.5);
			if (GetState().GetBlinking() || GetState().GetArmed())
			{
				// The ring is gold whenever GetArmed() is true, even if GetBlinking() is also set. Otherwise it is
				// white.
				dc.DrawEllipse(null, new Pen(GetState().GetArmed() ? BrushFactory.CreateFrozenBrush(226, 192, 68) : BrushFactory.CreateFrozenBrush(240, 240, 240), 1.6), center, diameter / 2.0 - 1.0, diameter / 2.0 - 1.0);
			}
		}
	}
}
