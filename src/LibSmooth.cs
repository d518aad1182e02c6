using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace Library {
//-------------------------------------------------------
// Smooth scroll (animated run from one view origin to another)
//-------------------------------------------------------
public class SmoothScroll {
	private const int Steps = 8;   // 8 ticks of 50 ms
	private Point SFrom;    // Origin at start
	private Point STo;      // Origin at end
	private int   step;     // Steps done
	private bool  busy;     // Running
	public event CallbackScrollToPoint ScrollToPoint;
	//---------------------------------------------------
	public bool Busy {
		get { return busy; }
	}
	public void Setup(Point from, Point to) {
		SFrom = from;
		STo   = to;
	}
	public void Begin() {
		step = 0;
		busy = true;
	}
	public void Reset() {
		busy = false;
	}
	//---------------------------------------------------
	public bool Timer() {
		if (!busy) {
			return false;
		}
		step++;
		// Eases out: the part of the way still left is ((Steps-step)/Steps) squared, 0 on the last step.
		int left = (Steps-step) * (Steps-step);
		int all  = Steps * Steps;
		Point p = new Point(STo.X - (STo.X-SFrom.X)*left/all, STo.Y - (STo.Y-SFrom.Y)*left/all);
		if (step >= Steps) {
			busy = false;
		}
		if (ScrollToPoint != null) {
			ScrollToPoint(p);
		}
		return busy;
	}
}
//-------------------------------------------------------
// Smooth wheel (pushed view origin that slows down)
//-------------------------------------------------------
public class SmoothWheel {
	private PointF WPos;    // View origin
	private PointF Speed;   // Pixels per tick
	private Size   Limit;   // Highest origin
	public event CallbackScrollToPoint ScrollToPoint;
	//---------------------------------------------------
	public void Force(Point origin, Size limit, Point push) {
		WPos  = origin;
		Limit = limit;
		// Pushes in a row add up.
		Speed.X += push.X;
		Speed.Y += push.Y;
	}
	public void Reset() {
		Speed = PointF.Empty;
	}
	//---------------------------------------------------
	public bool Timer() {
		if (Speed.IsEmpty) {
			return false;
		}
		WPos.X += Speed.X;
		WPos.Y += Speed.Y;
		// An axis that reaches 0 or its limit stops there.
		if (WPos.X < 0 || WPos.X > Limit.Width) {
			WPos.X  = Math.Max(0, Math.Min(Limit.Width, WPos.X));
			Speed.X = 0;
		}
		if (WPos.Y < 0 || WPos.Y > Limit.Height) {
			WPos.Y  = Math.Max(0, Math.Min(Limit.Height, WPos.Y));
			Speed.Y = 0;
		}
		// Slows down by a quarter each tick, and rests below half a pixel.
		Speed.X = Speed.X * 3 / 4;
		Speed.Y = Speed.Y * 3 / 4;
		if (Math.Abs(Speed.X) < 0.5f && Math.Abs(Speed.Y) < 0.5f) {
			Speed = PointF.Empty;
		}
		if (ScrollToPoint != null) {
			ScrollToPoint(Point.Round(WPos));
		}
		return !Speed.IsEmpty;
	}
}
//-------------------------------------------------------
// Animation wait
//-------------------------------------------------------
public class AnimWait {
	// Handles the pending window messages, then leaves the core free for a moment.
	public static void DoEvents() {
		Application.DoEvents();
		Thread.Sleep(5);
	}
}
}
