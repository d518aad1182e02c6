/*
 * Drives a CtrlPreview through Probe, which hosts it on a shown Form and feeds it mouse moves,
 * clicks, wheel turns and paints directly. Each test then checks layout, list edits, events,
 * scrolling and drawing by the indices, points and pixel colours that come back. Expected
 * positions are worked out from the 12-pixel edge and the 16-pixel bars. xUnit's Assert.Throws
 * matches the exact type, so the Throws<Exception> checks hold only while the control throws a
 * plain Exception.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Library;
using Xunit;

//-------------------------------------------------------
// The jobs of CtrlPreview, hosted on a shown Form. Edge 12, bars 16.
//-------------------------------------------------------
public class PreviewTests {
	//---------------------------------------------------
	[Fact]
	public void AddFromFileAndBitmapInEachAlignment() {
		// A real file lets the first Add go through the load-from-file route; it is deleted at the
		// end.
		string fname = Path.GetTempFileName();
		using (Bitmap b = Probe.Pic(100, 40, Color.Red)) {
			b.Save(fname, ImageFormat.Png);
		}
		using (Probe v = new Probe(300, 300)) {
			Assert.Equal(0, v.Add(fname, PreviewAlign.Left));
			Assert.Equal(1, v.Add(Probe.Pic(100, 40, Color.Red), PreviewAlign.Center));
			Assert.Equal(2, v.Add(Probe.Pic(100, 40, Color.Red), PreviewAlign.Right));
			// With no alignment given. The 200-pixel blue picture is the widest, so it sets the
			// paper width the three red ones are aligned in.
			Assert.Equal(3, v.Add(Probe.Pic(200, 40, Color.Blue)));
			// Paper 12+200+12: left at 12, centre at 62, right at 112; a row every 52.
			using (Bitmap shot = v.Shot()) {
				for (int i=0; i<3; i++) {
					// Left, centre and right starts differ by (200-100)/2 = 50: 12, 62, 112.
					int x = 12 + i*50;
					// Each row is a 40-pixel picture plus a 12-pixel gap, and +20 samples mid-row.
					// Row 2, for example, is at 12+104+20 = 136.
					int y = 12 + i*52 + 20;
					// Red must run exactly 100 pixels, from x to x+99, with none just outside
					// either end.
					Assert.True(Probe.Is(shot, x, y, Color.Red) && Probe.Is(shot, x+99, y, Color.Red));
					Assert.False(Probe.Is(shot, x-1, y, Color.Red) || Probe.Is(shot, x+100, y, Color.Red));
				}
			}
			// A missing file throws and adds nothing, so the count stays at the four added before.
			Assert.Throws<Exception>(() => v.Add(fname + ".missing"));
			Assert.Equal(4, v.Count);
		}
		File.Delete(fname);
	}
	//---------------------------------------------------
	[Fact]
	public void SetAtReplacesAndKeepsThePlaceInThePicture() {
		using (Probe v = new Probe(300, 200)) {
			v.Add(Probe.Pic(100, 300, Color.Red));
			v.Add(Probe.Pic(100, 400, Color.Green));
			v.Add(Probe.Pic(100, 300, Color.Blue));
			Bitmap old = v.GetAt(1);
			Assert.Same(old, v[1]);
			// The view's top 100 pixels into picture 1.
			v.BringIntoView(1, new Rectangle(0, 100, 1, v.ViewHeight));
			// (50,0) is the view's top edge within picture 1's column; the ImageOver it raises
			// fills Index and Image.
			v.MoveTo(50, 0);
			Assert.Equal(1, v.Index);
			Assert.Equal(100, v.Image.Y);
			// Twice as high: the view keeps its place, 200 pixels in.
			Bitmap tall = Probe.Pic(100, 800, Color.Green);
			v.SetAt(1, tall);
			Assert.Same(tall, v.GetAt(1));
			// SetAt disposes the bitmap it replaces; reading Width of a disposed GDI+ Bitmap
			// throws ArgumentException.
			Assert.Throws<ArgumentException>(() => old.Width);
			v.MoveTo(50, 0);
			Assert.Equal(1, v.Index);
			// The place is kept in proportion: 100 of 400 becomes 200 of 800.
			Assert.Equal(200, v.Image.Y);
			//---
			Bitmap b = Probe.Pic(100, 300, Color.Red);
			v[0] = b;
			Assert.Same(b, v[0]);
			Assert.Throws<Exception>(() => v.GetAt(3));
		}
	}
	//---------------------------------------------------
	[Fact]
	public void MoveUpAndMoveDownSwapNeighbours() {
		using (Probe v = new Probe(300, 200)) {
			Bitmap a = Probe.Pic(50, 50, Color.Red);
			Bitmap b = Probe.Pic(50, 50, Color.Green);
			Bitmap c = Probe.Pic(50, 50, Color.Blue);
			v.Add(a);
			v.Add(b);
			v.Add(c);
			// MoveUp(2) swaps 2 and 1, giving a c b. MoveDown(0) then swaps 0 and 1, giving c a b.
			v.MoveUp(2);
			v.MoveDown(0);
			Assert.Same(c, v[0]);
			Assert.Same(a, v[1]);
			Assert.Same(b, v[2]);
			// The first cannot move up, nor the last down.
			Assert.Throws<Exception>(() => v.MoveUp(0));
			Assert.Throws<Exception>(() => v.MoveDown(2));
		}
	}
	//---------------------------------------------------
	[Fact]
	public void InsertDeleteResetAndCount() {
		using (Probe v = new Probe(300, 200)) {
			Bitmap a = Probe.Pic(100, 300, Color.Red);
			Bitmap b = Probe.Pic(100, 300, Color.Green);
			Bitmap c = Probe.Pic(100, 300, Color.Blue);
			v.Add(a);
			v.InsertAt(0, b);
			// An index equal to Count, here 2, appends: b a c.
			v.InsertAt(2, c, PreviewAlign.Right);
			Assert.Equal(3, v.Count);
			Assert.Same(b, v[0]);
			Assert.Same(a, v[1]);
			Assert.Same(c, v[2]);
			// 4 is past Count, 3, so it throws.
			Assert.Throws<Exception>(() => v.InsertAt(4, a));
			// An insert above the viewed picture keeps that picture in view.
			v.BringIntoView(1, new Rectangle(0, 50, 1, v.ViewHeight));
			// The new picture shifts a from index 1 to 2, and the view still shows a 50 pixels in.
			v.InsertAt(0, Probe.Pic(100, 300, Color.Black));
			v.MoveTo(50, 0);
			Assert.Equal(2, v.Index);
			Assert.Equal(50, v.Image.Y);
			// A deleted picture is disposed.
			v.DeleteAt(2);
			// Deleting a from black b a c leaves black b c, so c is at index 2.
			Assert.Equal(3, v.Count);
			Assert.Same(c, v[2]);
			Assert.Throws<ArgumentException>(() => a.Width);
			// Reset empties the list and disposes every picture in it, as c shows.
			v.Reset();
			Assert.Equal(0, v.Count);
			Assert.Throws<ArgumentException>(() => c.Width);
		}
	}
	//---------------------------------------------------
	[Fact]
	public void TitlesPushTheirPictureDownAndStandCentred() {
		using (Probe v = new Probe(400, 300)) {
			v.Add(Probe.Pic(100, 40, Color.Red), PreviewAlign.Left);
			v.Add(Probe.Pic(300, 40, Color.Blue));
			// Without a title, picture 0's top-left lands on the 12-pixel edge.
			Assert.Equal(new Point(12, 12), v.BringIntoView(0, Point.Empty));
			v.TitleSet(0, "WW");
			Assert.Equal("WW", v.TitleGet(0));
			// The returned point is where the picture's top-left shows, so its Y grows by the room
			// the title takes.
			int top = v.BringIntoView(0, Point.Empty).Y;
			Assert.True(top > 12);
			// The title's ink is centred over its picture, whose middle is 62.
			int min = int.MaxValue, max = -1;
			using (Bitmap shot = v.Shot()) {
				// Only the band above the picture is scanned, and pixels with red below 64 count
				// as ink. The 59 to 65 range allows 3 pixels either side of 62.
				for (int y=12; y<top; y++) {
					for (int x=0; x<v.ClientSize.Width; x++) {
						if (shot.GetPixel(x, y).R < 64) {
							min = Math.Min(min, x);
							max = Math.Max(max, x);
						}
					}
				}
			}
			Assert.InRange((min + max) / 2, 59, 65);
			// A larger font makes the title higher.
			v.TitleFont = new Font(FontFamily.GenericSansSerif, 24, FontStyle.Bold);
			Assert.True(v.BringIntoView(0, Point.Empty).Y > top);
			// An empty title gives the room back.
			v.TitleSet(0, string.Empty);
			Assert.Equal(12, v.BringIntoView(0, Point.Empty).Y);
		}
	}
	//---------------------------------------------------
	[Fact]
	public void HotSpotClickRaisesItsTagUntilCleared() {
		using (Probe v = new Probe(300, 200)) {
			v.Add(Probe.Pic(200, 100, Color.Red));
			// The rectangle is in fractions of the picture's size; the last argument turns on the
			// tracking the highlight check needs.
			v.HotSpotAdd(0, new RectangleF(0.5f, 0.5f, 0.5f, 0.5f), "tag", true);
			ArrayList tags = new ArrayList();
			v.HotSpot += delegate(object tag) { tags.Add(tag); };
			// Picture at (12,12); the hot spot covers (112,62) to (212,112).
			v.ClickAt(12+150, 12+75, MouseButtons.Left);
			// (62,37) lies in the picture but outside the hot spot, so only the first click adds
			// the tag.
			v.ClickAt(12+50, 12+25, MouseButtons.Left);
			Assert.Equal(new object[] { "tag" }, tags.ToArray());
			// A tracked hot spot under the mouse is highlighted.
			v.MoveTo(12+150, 12+75);
			using (Bitmap shot = v.Shot()) {
				// Pure red here would mean nothing was painted over the spot.
				Assert.False(Probe.Is(shot, 12+150, 12+75, Color.Red));
			}
			v.HotSpotClear(0);
			v.ClickAt(12+150, 12+75, MouseButtons.Left);
			Assert.Single(tags);
		}
	}
	//---------------------------------------------------
	[Fact]
	public void ImageOverClickAndMouseRefreshReportThePointInThePicture() {
		using (Probe v = new Probe(300, 200)) {
			v.Add(Probe.Pic(100, 50, Color.Red));
			v.Add(Probe.Pic(100, 50, Color.Green));
			// Picture 1 starts at 12+50+12 = 74, so y 79 is 5 into it and x 22 is 10 in.
			v.MoveTo(22, 12+50+12+5);
			Assert.Equal(1, v.Index);
			Assert.Equal(new Point(10, 5), v.Image);
			Assert.Equal(new Point(22, 79), v.Client);
			// (5,5) is in the edge, outside every picture, which reports index -1.
			v.MoveTo(5, 5);
			Assert.Equal(-1, v.Index);
			//---
			ArrayList clicks = new ArrayList();
			v.ImageClick += delegate(int i, Point p, Point c, MouseButtons b) { clicks.Add(i + " " + p + " " + b); };
			// The right click at (22,17) is (10,5) in picture 0 and comes with its button; the
			// left click in the edge raises nothing.
			v.ClickAt(22, 17, MouseButtons.Right);
			v.ClickAt(5, 5, MouseButtons.Left);
			Assert.Equal(new object[] { "0 " + new Point(10, 5) + " Right" }, clicks.ToArray());
			//---
			Cursor.Position = v.PointToScreen(new Point(22, 17));
			// Index is set to a value no picture has, so a match below can only come from the
			// ImageOver that MouseRefresh raises for the real cursor.
			v.Index = -2;
			v.MouseRefresh();
			Assert.Equal(0, v.Index);
			Assert.Equal(new Point(10, 5), v.Image);
		}
	}
	//---------------------------------------------------
	[Fact]
	public void WheelScrollsSmoothlyWithinRange() {
		using (Probe v = new Probe(300, 200)) {
			VScrollBar bar = v.Controls.OfType<VScrollBar>().Single();
			v.Add(Probe.Pic(100, 100, Color.Red));
			// 12+100+12 = 124 fits the 200-pixel view, so there is no vertical bar;
			// 12+100+12+400+12 = 536 does not fit.
			Assert.False(bar.Visible);
			v.Add(Probe.Pic(100, 400, Color.Green));
			Assert.True(bar.Visible);
			Assert.False(v.Controls.OfType<HScrollBar>().Single().Visible);
			ArrayList values = new ArrayList();
			v.Scrolled += delegate { values.Add(bar.Value); };
			// Not focused: the wheel does nothing.
			v.Wheel(-120);
			Probe.Pump(200);
			Assert.Empty(values);
			Assert.True(v.Focus());
			v.Wheel(-120);
			Probe.Pump(1000);
			// Several values show the scroll went in steps, not in one jump.
			Assert.True(values.Count > 2);
			Assert.True(bar.Value > 0);
			// Far down and far up: it stops at either end.
			int last = 12+100+12+400+12 - v.ViewHeight;
			v.Wheel(-120*20);
			Probe.Pump(1500);
			Assert.Equal(last, bar.Value);
			v.Wheel(120*20);
			Probe.Pump(1500);
			Assert.Equal(0, bar.Value);
			Assert.True(values.Cast<int>().All(n => n >= 0 && n <= last));
		}
	}
	//---------------------------------------------------
	[Fact]
	public void BringIntoViewMovesTheSpotIntoView() {
		using (Probe v = new Probe(300, 200)) {
			v.Add(Probe.Pic(100, 300, Color.Red));
			v.Add(Probe.Pic(400, 300, Color.Green));
			int scrolls = 0;
			v.Scrolled += delegate { scrolls++; };
			// Picture 1 is wider than the 284-pixel view, so the view also scrolls across. More
			// than one Scrolled event shows that the move was animated.
			Point p = v.BringIntoView(1, new Point(350, 250));
			Assert.True(scrolls > 1);
			Assert.InRange(p.X, 0, 300-16-1);
			Assert.InRange(p.Y, 0, v.ViewHeight-1);
			// The returned point is where the spot now shows. Moving there reports (350,250) back,
			// which ties the return value to the scroll.
			v.MoveTo(p.X, p.Y);
			Assert.Equal(1, v.Index);
			Assert.Equal(new Point(350, 250), v.Image);
			//---
			Point q = v.BringIntoView(0, new Rectangle(10, 20, 50, 60));
			// The whole 50 by 60 rectangle, not just its corner, must lie within the 284-pixel
			// width and the view height.
			Assert.True(q.X >= 0 && q.X + 50 <= 300-16 && q.Y >= 0 && q.Y + 60 <= v.ViewHeight);
			v.MoveTo(q.X, q.Y);
			Assert.Equal(0, v.Index);
			Assert.Equal(new Point(10, 20), v.Image);
		}
	}
	//---------------------------------------------------
	[Fact]
	public void PaintFollowsTheDrawSettings() {
		using (Probe v = new Probe(300, 200)) {
			// A clear picture at (12,12), 60 by 40: what lies under it shows through.
			v.Add(new Bitmap(60, 40));
			Bitmap shot = v.Shot();
			Assert.True(Probe.Is(shot, 14, 14, Color.DarkGray));
			Assert.True(Probe.Is(shot, 70, 50, Color.Gray));
			Assert.True(Probe.Is(shot, 11, 11, Color.DarkGray));
			// With the shadow off and paper and border on, the paper is white under the clear
			// picture. The border is black one pixel outside its corner, at (11,11).
			v.DrawShadow = false;
			v.DrawPaper  = true;
			v.DrawBorder = true;
			v.UseVisualStyleBackColor = true;
			shot = v.Shot();
			Assert.True(Probe.Is(shot, 14, 14, Color.White));
			Assert.True(Probe.Is(shot, 70, 50, Color.White));
			Assert.True(Probe.Is(shot, 11, 11, Color.Black));
			// The far corner shows the plain BackColor exactly when visual styles are not
			// rendered.
			Assert.Equal(Application.RenderWithVisualStyles, !Probe.Is(shot, 299, 199, v.BackColor));
		}
	}
	//---------------------------------------------------
	[Fact]
	public void SuspendHoldsRepaintsAndUpdateAtRepaintsAVisiblePicture() {
		using (Probe v = new Probe(300, 200)) {
			int paints = 0;
			// Counts paints; the asserts expect each repaint to be done before the call returns.
			v.Paint += delegate { paints++; };
			v.Suspend();
			Assert.True(v.IsSuspended);
			v.Add(Probe.Pic(100, 300, Color.Red));
			v.Add(Probe.Pic(100, 300, Color.Green));
			v.DrawBorder = true;
			// Two adds and a setting change made while suspended paint nothing.
			Assert.Equal(0, paints);
			v.Resume();
			Assert.False(v.IsSuspended);
			// Resume repaints once for everything that was held.
			Assert.Equal(1, paints);
			v.UpdateAt(0);
			Assert.Equal(2, paints);
			// Picture 1 starts at 324, below the view.
			v.UpdateAt(1);
			// An off-view picture is not repainted.
			Assert.Equal(2, paints);
		}
	}
	//---------------------------------------------------
	[Fact]
	public void PixelWidthAndPixelPerInch() {
		using (Probe v = new Probe(300, 200)) {
			// 300 less the 16-pixel bar and two 12-pixel edges leaves 260.
			Assert.Equal(300-16-24, v.PixelWidth());
			// Integer division gives 260/2 = 130; an inch count of 0 throws DivideByZeroException.
			Assert.Equal((300-16-24)/2, v.PixelPerInch(2));
			Assert.Throws<DivideByZeroException>(() => v.PixelPerInch(0));
		}
	}
}
