using System;
using System.Drawing;
using System.Windows.Forms;
using Library;
using Xunit;

// Windows Forms under Mono wants one thread.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

//-------------------------------------------------------
// A CtrlPreview filling a shown Form, as a program hosts it; it records ImageOver and
// reaches the protected mouse and paint methods.
//-------------------------------------------------------
public class Probe : CtrlPreview {
	public Form  Host;
	public int   Index  { get; set; }  // Last ImageOver: picture index
	public Point Image  { get; set; }  // point in the picture
	public Point Client { get; set; }  // point in the control
	//---------------------------------------------------
	public Probe(int width, int height) {
		Host = new Form();
		Host.StartPosition = FormStartPosition.Manual;
		Host.Location   = new Point(0, 0);
		Host.ClientSize = new Size(width, height);
		Dock = DockStyle.Fill;
		Host.Controls.Add(this);
		Host.Show();
		// The real cursor stays off the control.
		Cursor.Position = new Point(1000, 1000);
		ImageOver += delegate(int i, Point p, Point c) { Index = i; Image = p; Client = c; };
	}
	protected override void Dispose(bool disposing) {
		base.Dispose(disposing);
		if (disposing && !Host.IsDisposed) {
			Host.Dispose();
		}
	}
	//---------------------------------------------------
	public int ViewHeight {
		get { return ClientSize.Height - SystemInformation.HorizontalScrollBarHeight; }
	}
	public void MoveTo(int x, int y) {
		OnMouseMove(new MouseEventArgs(MouseButtons.None, 0, x, y, 0));
	}
	public void ClickAt(int x, int y, MouseButtons button) {
		OnMouseDown(new MouseEventArgs(button, 1, x, y, 0));
	}
	public void Wheel(int delta) {
		OnMouseWheel(new MouseEventArgs(MouseButtons.None, 0, 10, 10, delta));
	}
	// What the control paints.
	public Bitmap Shot() {
		Bitmap b = new Bitmap(ClientSize.Width, ClientSize.Height);
		using (Graphics g = Graphics.FromImage(b)) {
			OnPaint(new PaintEventArgs(g, ClientRectangle));
		}
		return b;
	}
	//---------------------------------------------------
	public static Bitmap Pic(int width, int height, Color c) {
		Bitmap b = new Bitmap(width, height);
		using (Graphics g = Graphics.FromImage(b)) {
			g.Clear(c);
		}
		return b;
	}
	public static bool Is(Bitmap b, int x, int y, Color c) {
		return b.GetPixel(x, y).ToArgb() == c.ToArgb();
	}
	// Handles window messages for a while, so that the animation timer ticks.
	public static void Pump(int ms) {
		DateTime end = DateTime.Now.AddMilliseconds(ms);
		while (DateTime.Now < end) {
			AnimWait.DoEvents();
		}
	}
}
