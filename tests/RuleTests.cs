/*
 * Checks the scroll animations and picture loading with no control: SmoothScroll's timed run,
 * SmoothWheel's slowing push and its clamping, and SafeLoad letting go of the file.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Library;
using Xunit;

//-------------------------------------------------------
// The rules that the jobs rest on.
//-------------------------------------------------------
public class RuleTests {
	//---------------------------------------------------
	[Fact]
	public void SmoothScrollEndsOnItsTargetAndStopsOnReset() {
		SmoothScroll s = new SmoothScroll();
		ArrayList points = new ArrayList();
		s.ScrollToPoint += delegate(Point p) { points.Add(p); };
		// The first tick gives (24,234): 100-100*49/64 and 20+280*49/64, both truncated. The 8th
		// tick lands on the target exactly.
		s.Setup(new Point(0, 300), new Point(100, 20));
		s.Begin();
		Assert.True(s.Busy);
		while (s.Timer()) {
			Assert.True(points.Count < 20);
		}
		Assert.False(s.Busy);
		Assert.True(points.Count > 2);
		foreach (Point p in points) {
			Assert.InRange(p.X, 0, 100);
			Assert.InRange(p.Y, 20, 300);
		}
		Assert.Equal(new Point(100, 20), points[points.Count-1]);
		//---
		points.Clear();
		s.Begin();
		// One tick, then Reset: Timer returns false and adds no point.
		s.Timer();
		s.Reset();
		Assert.False(s.Busy);
		Assert.False(s.Timer());
		Assert.Single(points);
	}
	//---------------------------------------------------
	[Fact]
	public void SmoothWheelStaysWithinRangeAndComesToRest() {
		SmoothWheel w = new SmoothWheel();
		ArrayList points = new ArrayList();
		w.ScrollToPoint += delegate(Point p) { points.Add(p); };
		// One notch down moves less than two notches in a row.
		w.Force(new Point(0, 50), new Size(0, 1000), new Point(0, 15));
		while (w.Timer()) { }
		Point one = (Point)points[points.Count-1];
		Assert.True(one.Y > 50);
		// Two pushes before a tick add up to a speed of 30.
		w.Force(new Point(0, 50), new Size(0, 1000), new Point(0, 15));
		w.Force(new Point(0, 50), new Size(0, 1000), new Point(0, 15));
		while (w.Timer()) { }
		Assert.True(((Point)points[points.Count-1]).Y > one.Y);
		// Pushed far past either end, it stops there.
		w.Force(new Point(0, 50), new Size(0, 100), new Point(0, 400));
		int ticks = 0;
		while (w.Timer()) {
			Assert.True(++ticks < 100);
		}
		Assert.Equal(new Point(0, 100), points[points.Count-1]);
		// The X push of 5 passes Limit.Width 0 and is clamped back; Y reaches -300 and is clamped
		// to 0.
		w.Force(new Point(0, 100), new Size(0, 100), new Point(5, -400));
		while (w.Timer()) { }
		Assert.Equal(new Point(0, 0), points[points.Count-1]);
		foreach (Point p in points) {
			Assert.InRange(p.Y, 0, 1000);
		}
		Assert.False(w.Timer());
		//---
		w.Force(new Point(0, 50), new Size(0, 100), new Point(0, 15));
		w.Reset();
		Assert.False(w.Timer());
	}
	//---------------------------------------------------
	[Fact]
	public void SafeLoadKeepsNoHoldOnTheFile() {
		string fname = Path.GetTempFileName();
		using (Bitmap b = Probe.Pic(30, 20, Color.Red)) {
			b.Save(fname, ImageFormat.Png);
		}
		using (Bitmap b = Picture.SafeLoad(fname)) {
			// The delete and rewrite succeed only with no handle open, yet the bitmap keeps its 30
			// by 20 red pixels.
			File.Delete(fname);
			File.WriteAllBytes(fname, new byte[0]);
			Assert.Equal(new Size(30, 20), b.Size);
			Assert.True(Probe.Is(b, 29, 19, Color.Red));
		}
		File.Delete(fname);
	}
}
