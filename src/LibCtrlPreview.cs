/*
 * A WinForms control that stacks bitmaps in one vertical column on a scrollable "paper", each with
 * an optional title above it, and reports hover, clicks and hot spots over them. Items live in
 * ImageList as ImageItem objects. Most public changes capture a ViewPoint (the section under the
 * top of the view), recompute positions with CalcLayout, restore the view with SetViewPoint,
 * reconcile the scroll bars with ScrollResolve, and then redraw and re-hit-test through
 * DisplayDraw and MouseResolve. Every scroll, including the timer-driven SmoothWheel and
 * SmoothScroll animations, goes through the scroll bar values, whose ValueChanged handlers move
 * VPos.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using System.IO;                   // File

namespace Library {
//-------------------------------------------------------
// Preview (Alignment)
//-------------------------------------------------------
public class CtrlPreview : Control {
/// <summary>
/// A clickable region of one image, kept as fractions of the bitmap size so it follows the bitmap
/// when it is replaced; Track asks for a highlight while hovered, and Tag is passed to the HotSpot
/// event.
/// </summary>
protected class HotItem {
	public RectangleF Area;
	public object Tag;
	public bool Track;
	//---------------------------------------------------
	public HotItem() {
		Area  = RectangleF.Empty;
		Tag   = null;
		Track = false;
	}
	public HotItem(RectangleF Area, object Tag, bool Track) {
		this.Area  = Area;
		this.Tag   = Tag;
		this.Track = Track;
	}
	//---------------------------------------------------
	public Rectangle GetBounds(Size BSize) {
		// Converts the fractional area to pixels by multiplying by the bitmap size and truncating,
		// e.g. X=0.25, Width=0.5 on a 200 px wide bitmap gives X=50, Width=100.
		return new Rectangle(
			(int)(BSize.Width  * Area.X),
			(int)(BSize.Height * Area.Y),
			(int)(BSize.Width  * Area.Width),
			(int)(BSize.Height * Area.Height)
		);
	}
}
//-------------------------------------------------------
protected class ImageItem {
	/// <summary>
	/// TPos and BPos are paper coordinates filled in by CalcLayout; TSize is the measured title
	/// with 20% extra height, or zero when there is no title.
	/// </summary>
	public string Title;    // Title string
	public Point  TPos;     // Title position
	public Size   TSize;    // Title size
	/// <summary>
	/// The item owns this bitmap; it is replaced only through BShow, which disposes the old one.
	/// </summary>
	private Bitmap BDraw;   // Image bitmap
	public Point  BPos;     // Image position
	public PreviewAlign Align;
	public ArrayList HotList;
	//---------------------------------------------------
	public ImageItem(Bitmap b, PreviewAlign a) {
		Title   = string.Empty;
		TPos    = Point.Empty;
		TSize   = Size.Empty;
		BDraw   = b;
		BPos    = Point.Empty;
		Align   = a;
		HotList = new ArrayList();
	}
	//---------------------------------------------------
	public Bitmap BShow {
		get { return BDraw; }
		// Disposes the previous bitmap before storing the new one, so assigning null (as Free
		// does) releases the image, and a bitmap obtained earlier from GetAt is disposed once
		// SetAt replaces it.
		set {
			if (BDraw != null) {
				BDraw.Dispose();
			}
			BDraw = value;
		}
	}
	public Size BSize {
		get { return BDraw.Size; }
	}
}
//-------------------------------------------------------
protected class ViewPoint {
	/// <summary>
	/// Records where the top of the view lies relative to the layout so the same content can stay
	/// at the top after a relayout: Item is the item index, Mode 0/1/2/3 is its top margin, title,
	/// image or bottom margin, and Index is the pixel offset inside that section.
	/// </summary>
	public int Item;
	public int Mode;
	public int Index;
	public ViewPoint() {
		Item  = 0;
		Mode  = 0;
		Index = 0;
	}
	/// <summary>
	/// Only image offsets are scaled, because only the image height changes in SetAt; multiplying
	/// before dividing keeps precision, e.g. Index 100 on a 400 px image replaced by a 200 px one
	/// becomes 50.
	/// </summary>
	public void Scale(int multiply, int divide) {
		if (Mode == 2) {
			Index = Index * multiply / divide;
		}
	}
}
//-------------------------------------------------------
// Preview
//-------------------------------------------------------
private System.Windows.Forms.Timer   TimerAnim;   // Animation timer
private System.Windows.Forms.VScrollBar ScrollV; // Vertical scroll bar
private System.Windows.Forms.HScrollBar ScrollH; // Horizontal scroll bar
private System.Collections.ArrayList ImageList;  // List of items
private System.Drawing.Font  TFont;  // Title font
private SmoothWheel MyWheel;
private SmoothScroll MyScroll;
/// <summary>
/// Total paper size from CalcLayout, including edges; zero while the list is empty.
/// </summary>
private Size  PSize;      // Paper size
/// <summary>
/// Paper coordinate shown at the view's top-left; ScrollResolve keeps it within 0..PSize minus the
/// view size.
/// </summary>
private Point VPos;       // View origin
/// <summary>
/// The area left after reserving room for both scroll bars, set in ScrollResize.
/// </summary>
private Size  VSize;      // View size
private Point CTarget;    // Cursor position    relative to Control
/// <summary>
/// Index of the image under the cursor, or -1 for none.
/// </summary>
private int   IFocus;     // Image focused
private Point ITarget;    // Cursor position in Image
/// <summary>
/// Index into the focused image's HotList, or -1 for none; the paint handler reads it to draw the
/// highlight.
/// </summary>
private int   HFocus;     // Hot spot focused
private Point HTarget;    // Cursor position in Hot spot
// Preview (Publics)
private int    p_edge;               // Space on edge
private int    p_shadow;             // Shadow depth
private Color  c_paper;  // Paper color
private Color  c_border; // Border color
private Color  c_edge;// Edge color
private Color  c_shadow;  // Shadow color
private Color  c_track;// Tracking color
private bool   d_paper;  // Display paper
private bool   d_border; // Draw border
private bool   d_shadow;  // Draw shadow
// Preview (Privates)
private bool suspended;  // Suspended
private bool v_s_back;  // Visual style for background
/// <summary>
/// Event delegates; the public event accessors below add and remove handlers on these under a lock
/// on the instance.
/// </summary>
private EventPreviewImageOver  imageOver;
private EventPreviewImageClick imageClick;
private EventPreviewHotSpot    hotSpot;
private EventPreviewScrolled   scrolled;
//-------------------------------------------------------
public CtrlPreview() {
	TabStop    = false;
	Paint     += new System.Windows.Forms.PaintEventHandler(Preview_Paint);
	Resize    += new System.EventHandler(Preview_Resize);
	MouseMove += new System.Windows.Forms.MouseEventHandler(Preview_MouseMove);
	MouseDown += new System.Windows.Forms.MouseEventHandler(Preview_MouseDown);
	MouseLeave+= new System.EventHandler(Preview_MouseLeave);
	MouseWheel+= new System.Windows.Forms.MouseEventHandler(Preview_MouseWheel);
	//---
	TimerAnim      = new System.Windows.Forms.Timer();
	// Animation step every 50 ms; each tick advances the scroll and wheel interpolators.
	TimerAnim.Interval = 50;
	TimerAnim.Tick += new System.EventHandler(TimerAnim_Tick);
	//---
	ScrollV = new VScrollBar();
	ScrollV.ValueChanged += new System.EventHandler(ScrollV_ValueChanged);
	//---
	ScrollH = new HScrollBar();
	ScrollH.ValueChanged += new System.EventHandler(ScrollH_ValueChanged);
	//---
	Controls.Add(ScrollH);
	Controls.Add(ScrollV);
	//---
	ImageList = new ArrayList();
	TFont    = new Font("Microsoft Sans Serif", 12, FontStyle.Bold, GraphicsUnit.Point);
	//---
	v_s_back = false;
	//---
	MyWheel  = new SmoothWheel();
	// Both interpolators report positions through SubScrollToPoint, so animated scrolling moves
	// the scroll bars and the view follows them.
	MyWheel.ScrollToPoint += new CallbackScrollToPoint(SubScrollToPoint);
	MyScroll = new SmoothScroll();
	MyScroll.ScrollToPoint+= new CallbackScrollToPoint(SubScrollToPoint);
	//---
	PSize  = new Size (0,0);
	VPos   = new Point(0,0);
	VSize  = new Size (0,0);
	//---
	CTarget = new Point(0,0);
	// -1 means nothing is under the cursor yet.
	IFocus  = -1;
	ITarget = new Point(0,0);
	HFocus  = -1;
	HTarget = new Point(0,0);
	// Publics
	p_edge   = 12;
	p_shadow = 6;
	c_edge   = Color.DarkGray;
	c_paper  = Color.White;
	c_border = Color.Black;
	c_shadow = Color.Gray;
	c_track  = Color.FromArgb(255,80,80);
	d_paper  = false;
	d_border = false;
	d_shadow = true;
	// Privates
	suspended = false;
}
/// <summary>
/// Disposes the animation timer and releases every item's bitmap through Free.
/// </summary>
~CtrlPreview() {
	TimerAnim.Dispose();
	Free();
}
//-------------------------------------------------------
// Properties (Publics)
//-------------------------------------------------------
public bool DrawPaper {
	get { return d_paper; }
	// Each display option repaints at once unless painting is suspended.
	set { d_paper=value; DisplayDraw(); }
}
public bool DrawBorder {
	get { return d_border; }
	set { d_border=value; DisplayDraw(); }
}
public bool DrawShadow {
	get { return d_shadow; }
	set { d_shadow=value; DisplayDraw(); }
}
// Properties (Privates)
//-------------------------------------------------------
public bool IsSuspended {
	get { return suspended; }
}
//-------------------------------------------------------
// Properties (Preview)
//-------------------------------------------------------
public int Count {
	get { return ImageList.Count; }
}
/// <summary>
/// Re-measures every non-empty title with the new font using the same 120% height rule as TitleSet;
/// the layout is rebuilt only when at least one title exists, and the view point captured first
/// keeps the same content at the top.
/// </summary>
public System.Drawing.Font TitleFont {
	get { return TFont; }
	set {
		TFont = value;
		//---
		int count = ImageList.Count;
		if (count > 0) {
			ViewPoint view = GetViewPoint();
			//--- Update title items
			bool refresh = false;
			Graphics g = this.CreateGraphics();
			for (int i=0; i<count; i++) {
				ImageItem ii = (ImageItem)ImageList[i];
				if (ii.Title.Length != 0) {
					Size size = g.MeasureString(ii.Title, TFont).ToSize();
					// Adds 20% height as room below the text, e.g. a 20 px measure becomes 24.
					size.Height = size.Height * 120 / 100;
					ii.TSize.Width = size.Width;
					ii.TSize.Height= size.Height;
					refresh = true;
				}
			}
			g.Dispose();
			//---
			if (refresh) {
				CalcLayout();
				SetViewPoint(view);
				ScrollResolve();
				DisplayDraw();
				MouseResolve();
			}
		}
	}
}
/// <summary>
/// When visual styles are active, the tab-body background is painted behind the paper instead of
/// BackColor.
/// </summary>
public bool UseVisualStyleBackColor {
	get {
		return v_s_back;
	}
	set {
		v_s_back = value;
		//---
		DisplayDraw();
	}
}
//-------------------------------------------------------
// Methods (Preview public)
//-------------------------------------------------------
public void Reset() {
	// Dispose resources
	Free();
	// Reset if needed
	if (ImageList.Count > 0) {
		// Bitmaps were already disposed by Free; with PSize zero, ScrollResolve hides both bars
		// and the view returns to the origin.
		ImageList.Clear();
		//---
		PSize.Width  = 0;
		PSize.Height = 0;
		VPos.X = 0;
		VPos.Y = 0;
		ScrollResolve();
		//---
		DisplayDraw();
		MouseResolve();
	}
}
/// <summary>
/// Lets a caller batch many changes without a repaint for each; pair with Resume.
/// </summary>
public void Suspend() {
	suspended = true;
}
public void Resume()  {
	suspended = false;
	DisplayDraw();
}
// Append a specific file.
public int Add(string fname) {
	return Add(fname, PreviewAlign.Center);
}
/// <summary>
/// Returns the new item's index; a missing file throws instead of adding nothing.
/// </summary>
public int Add(string fname, PreviewAlign align) {
	// file exists?
	int pos = 0;
	if (File.Exists(fname)) {
		pos = Add( Picture.SafeLoad(fname), align );
	}
	else {
		throw new Exception("Library.CtrlPreview - Image file \""+fname+"\" not found");
	}
	return pos;
}
//-------------------------------------------------------
public int Add(Bitmap bshow) {
	return Add(bshow, PreviewAlign.Center);
}
/// <summary>
/// Appends at the end, so the current view position is unaffected and no ViewPoint is needed;
/// CalcLayout reports true whenever the list has items, so a redraw follows each add.
/// </summary>
public int Add(Bitmap bshow, PreviewAlign align) {
	int pos = 0;
	ImageItem ii= new ImageItem(bshow, align);
	pos = ImageList.Add(ii);
	//---
	bool s1 = CalcLayout();
	bool s2 = IsVisible(ii);
	bool s3 = ScrollResolve();
	if (s1 || s2 || s3) {
		DisplayDraw();
		MouseResolve();
	}
	//---
	return pos;
}
// Retrieve
public Bitmap GetAt(int n) {
	int min = 0;
	int max = ImageList.Count-1;
	// Valid indexes are 0..Count-1, so any index on an empty list throws.
	if (n < min || n > max) {
		throw new Exception("Library.CtrlPreview - Invalid image index");
	}
	ImageItem ii = (ImageItem)ImageList[n];
	return ii.BShow;
}
/// <summary>
/// Visibility is checked before the swap so a change to an item that was on screen is repainted
/// even if it leaves the view.
/// </summary>
public void SetAt(int n, Bitmap bshow) {
	int min = 0;
	int max = ImageList.Count-1;
	if (n < min || n > max) {
		throw new Exception("Library.CtrlPreview - Invalid image index");
	}
	ViewPoint view = GetViewPoint();
	ImageItem ii   = (ImageItem)ImageList[n];
	bool vs1 = IsVisible(ii);
	//---
	if (view.Item == n) {
		// Keeps the same relative part of the image at the top when its height changes; Scale has
		// no effect unless the view top is inside the image itself.
		view.Scale(bshow.Height, ii.BShow.Height);
	}
	ii.BShow = bshow;
	//---
	bool vs2 = CalcLayout();
	bool vs3 = SetViewPoint(view);
	bool vs4 = ScrollResolve();
	if (vs1 || vs2 || vs3 || vs4) {
		DisplayDraw();
		MouseResolve();
	}
}
// Default indexer
public Bitmap this[int n] {
	get { return GetAt(n); }
	set { SetAt(n, value); }
}
// Exchange 1 to 2
public void MoveUp(int n) {
	int min = 0;
	int max = ImageList.Count-1;
	// The lower bound is raised to 1 because item 0 has no predecessor; item n swaps with n-1.
	min++;
	if (n < min || n > max) {
		throw new Exception("Library.CtrlPreview - Invalid image index");
	}
	ViewPoint view = GetViewPoint();
	ImageItem ii1  = (ImageItem)ImageList[n-1];
	ImageItem ii2  = (ImageItem)ImageList[n  ];
	bool vs1 = false;
	if (IsVisible(ii1) || IsVisible(ii2)) {
		vs1 = true;
	}
	//---
	ImageList[n-1] = ii2;
	ImageList[n  ] = ii1;
	// The view point follows whichever item it was on, so the content under the top of the view
	// stays the same after the swap.
	if (view.Item == n) {
		view.Item--;
	}
	else if (view.Item == (n-1)) {
		view.Item++;
	}
	//---
	bool vs2 = CalcLayout();
	bool vs3 = SetViewPoint(view);
	bool vs4 = ScrollResolve();
	if (vs1 || vs2 || vs3 || vs4) {
		DisplayDraw();
		MouseResolve();
	}
}
// Exchange 1 to 2
public void MoveDown(int n) {
	int min = 0;
	int max = ImageList.Count-1;
	// The upper bound is lowered because the last item has no successor; item n swaps with n+1.
	max--;
	if (n < min || n > max) {
		throw new Exception("Library.CtrlPreview - Invalid image index");
	}
	ViewPoint view = GetViewPoint();
	ImageItem ii1  = (ImageItem)ImageList[n  ];
	ImageItem ii2  = (ImageItem)ImageList[n+1];
	bool vs1 = false;
	if (IsVisible(ii1) || IsVisible(ii2)) {
		vs1 = true;
	}
	//---
	ImageList[n  ] = ii2;
	ImageList[n+1] = ii1;
	if (view.Item == n) {
		view.Item++;
	}
	else if (view.Item == (n+1)) {
		view.Item--;
	}
	//---
	bool vs2 = CalcLayout();
	bool vs3 = SetViewPoint(view);
	bool vs4 = ScrollResolve();
	if (vs1 || vs2 || vs3 || vs4) {
		DisplayDraw();
		MouseResolve();
	}
}
// Insert at specific position
public void InsertAt(int n, Bitmap bshow) {
	InsertAt(n, bshow, PreviewAlign.Center);
}
public void InsertAt(int n, Bitmap bshow, PreviewAlign align) {
	int min = 0;
	int max = ImageList.Count-1;
	// n may equal Count, which appends; e.g. with 3 items n can be 0..3.
	max++;
	if (n < min || n > max) {
		throw new Exception("Library.CtrlPreview - Invalid image index");
	}
	ViewPoint view = GetViewPoint();
	ImageItem ii= new ImageItem(bshow, align);
	if (n == max) {
		ImageList.Add(ii);
	}
	else {
		ImageList.Insert(n, ii);
	}
	// Items at or after n move down one index, and the view point moves with them so the
	// previously shown content stays at the top.
	if (view.Item >= n) {
		view.Item++;
	}
	//---
	bool vs1 = CalcLayout();
	bool vs2 = SetViewPoint(view);
	bool vs3 = IsVisible(ii);
	bool vs4 = ScrollResolve();
	if (vs1 || vs2 || vs3 || vs4) {
		DisplayDraw();
		MouseResolve();
	}
}
// Remove at specific position
public void DeleteAt(int n) {
	int min = 0;
	int max = ImageList.Count-1;
	if (n < min || n > max) {
		throw new Exception("Library.CtrlPreview - Invalid image index");
	}
	ViewPoint view = GetViewPoint();
	ImageItem ii = (ImageItem)ImageList[n];
	bool vs1 = IsVisible(ii);
	//---
	Free(n);
	ImageList.RemoveAt(n);
	if (view.Item > n) {
		view.Item--;
	}
	else if (view.Item == n) {
		// If the deleted item was the one at the top, the view moves to the item now at that index
		// (the new last one, or 0 when the list is empty) and starts at its top margin.
		if (view.Item == ImageList.Count) {
			view.Item = Math.Max(0, view.Item-1);
		}
		view.Mode  = 0;
		view.Index = 0;
	}
	//---
	bool vs2 = CalcLayout();
	bool vs3 = SetViewPoint(view);
	bool vs4 = ScrollResolve();
	if (vs1 || vs2 || vs3 || vs4) {
		DisplayDraw();
		MouseResolve();
	}
}
//-------------------------------------------------------
public void UpdateAt(int n) {
	// Repaints only when the item intersects the view; the layout is not recalculated, so
	// positions stay as they were.
	int min = 0;
	int max = ImageList.Count-1;
	if (n < min || n > max) {
		throw new Exception("Library.CtrlPreview - Invalid image index");
	}
	ImageItem ii = (ImageItem)ImageList[n];
	if (IsVisible(ii)) {
		DisplayDraw();
	}
}
//-------------------------------------------------------
public string TitleGet(int n) {
	int min = 0;
	int max = ImageList.Count-1;
	if (n < min || n > max) {
		throw new Exception("Library.CtrlPreview - Invalid image index");
	}
	ImageItem ii = (ImageItem)ImageList[n];
	return ii.Title;
}
public void TitleSet(int n, string t) {
	int min = 0;
	int max = ImageList.Count-1;
	if (n < min || n > max) {
		throw new Exception("Library.CtrlPreview - Invalid image index");
	}
	Size size = new Size(0,0);
	// An empty title keeps a zero size, so it takes no vertical space in the layout.
	if (t.Length != 0) {
		Graphics g = this.CreateGraphics();
		size = g.MeasureString(t, TFont).ToSize();
		size.Height= size.Height * 120 / 100;
		g.Dispose();
	}
	ViewPoint view = GetViewPoint();
	ImageItem ii   = (ImageItem)ImageList[n];
	bool vs1 = IsVisible(ii);
	//---
	ii.Title = t;
	ii.TSize.Width = size.Width;
	ii.TSize.Height= size.Height;
	//---
	bool vs2 = CalcLayout();
	bool vs3 = SetViewPoint(view);
	bool vs4 = ScrollResolve();
	if (vs1 || vs2 || vs3 || vs4) {
		DisplayDraw();
		MouseResolve();
	}
}
//-------------------------------------------------------
// Methods (Hot spot)
//-------------------------------------------------------
public void HotSpotClear(int n) {
	int min = 0;
	int max = ImageList.Count-1;
	if (n < min || n > max) {
		throw new Exception("Library.CtrlPreview - Invalid image index");
	}
	ImageItem ii = (ImageItem)ImageList[n];
	// MouseResolve re-hit-tests at once, so a removed spot under the cursor loses focus and its
	// highlight.
	ii.HotList.Clear();
	MouseResolve();
}
/// <summary>
/// The area is in fractions of the image size; spots are tested in the order added and the first
/// one containing the cursor wins.
/// </summary>
public void HotSpotAdd(int n, RectangleF area, object tag, bool track) {
	int min = 0;
	int max = ImageList.Count-1;
	if (n < min || n > max) {
		throw new Exception("Library.CtrlPreview - Invalid image index");
	}
	ImageItem ii = (ImageItem)ImageList[n];
	ii.HotList.Add(new HotItem(area, tag, track));
	MouseResolve();
}
//-------------------------------------------------------
// Methods (Coordination)
//-------------------------------------------------------
public event EventPreviewImageOver ImageOver {
	// The synchronized accessors lock the instance while changing the delegate.
	[MethodImpl(MethodImplOptions.Synchronized)]
	add {
		imageOver += value;
	}
	[MethodImpl(MethodImplOptions.Synchronized)]
	remove {
		imageOver -= value;
	}
}
public event EventPreviewImageClick ImageClick {
	[MethodImpl(MethodImplOptions.Synchronized)]
	add {
		imageClick += value;
	}
	[MethodImpl(MethodImplOptions.Synchronized)]
	remove {
		imageClick -= value;
	}
}
//-------------------------------------------------------
public event EventPreviewHotSpot HotSpot {
	[MethodImpl(MethodImplOptions.Synchronized)]
	add {
		hotSpot += value;
	}
	[MethodImpl(MethodImplOptions.Synchronized)]
	remove {
		hotSpot -= value;
	}
}
//-------------------------------------------------------
public event EventPreviewScrolled Scrolled {
	[MethodImpl(MethodImplOptions.Synchronized)]
	add {
		scrolled += value;
	}
	[MethodImpl(MethodImplOptions.Synchronized)]
	remove {
		scrolled -= value;
	}
}
//-------------------------------------------------------
public Point BringIntoView(int n, Point p) {
	// A point is one pixel, so it lands inside the view and not on its far edge.
	return BringIntoView(n, new Rectangle(p.X, p.Y, 1, 1));
}
/// <summary>
/// Finds the smallest move of the view that brings rectangle r, given in pixels of item n's image,
/// fully into view, plays it as a smooth scroll, and returns r's top-left in view coordinates. The
/// far-edge checks run first and the near-edge checks last, so a rectangle bigger than the view
/// ends with its top-left in view. Example: VPos.Y=0, view height 300, BPos.Y=500, r.Y=100,
/// r.Height=20 gives y=320 and a returned Y of 280.
/// </summary>
public Point BringIntoView(int n, Rectangle r) {
	Point p= new Point();
	//---
	int min = 0;
	int max = ImageList.Count-1;
	if (n < min || n > max) {
		throw new Exception("Library.CtrlPreview - Invalid image index");
	}
	int x = VPos.X;
	int y = VPos.Y;
	//---
	// Re-calc. View point
	ImageItem ii = (ImageItem)ImageList[n];
	int B1x = ii.BPos.X;
	int B1y = ii.BPos.Y;
	// - cols Left
	if (x < B1x+r.X+r.Width-VSize.Width) {
		x = B1x+r.X+r.Width-VSize.Width;
	}
	// - rows Top
	if (y < B1y+r.Y+r.Height-VSize.Height) {
		y = B1y+r.Y+r.Height-VSize.Height;
	}
	// - cols Right
	if (x > B1x+r.X) {
		x = B1x+r.X;
	}
	// - rows Bottom
	if (y > B1y+r.Y) {
		y = B1y+r.Y;
	}
	//---
	if (VPos.X != x || VPos.Y != y) {
		// Stop wheel scrolling
		MyWheel.Reset();
		//--- Setup
		Point ntp = new Point(x, y);
		MyScroll.Setup(VPos, ntp);
		//--- Draw interpolation
		MyScroll.Begin();
		TimerAnim.Enabled = true;
		// Blocks until the tick handler disables the timer, calling AnimWait.DoEvents on each pass
		// while the animation runs.
		while (TimerAnim.Enabled) {
			AnimWait.DoEvents();
		}
	}
	//---
	p.X = B1x + r.X - x;
	p.Y = B1y + r.Y - y;
	return p;
}
//-------------------------------------------------------
// Methods (Sizing)
//-------------------------------------------------------
public int PixelWidth() {
	// View width without the edge on both sides.
	return VSize.Width - p_edge*2;
}
public int PixelPerInch(decimal inch) {
	// Decimal division; e.g. view width 600 leaves 576 pixels, and 8 inches gives 72; an inch of
	// zero throws DivideByZeroException.
	return (int)(this.PixelWidth() / inch);
}
//-------------------------------------------------------
// Methods (Misc)
//-------------------------------------------------------
public void MouseRefresh() {
	// MouseResolve raises ImageOver only when the hover state changed, so here it is raised for
	// the unchanged state, giving listeners the current values on every call.
	if (!MouseResolve()) {
		if (imageOver != null) {
			imageOver(IFocus, ITarget, CTarget);
		}
	}
}
//-------------------------------------------------------
// Event handlers
//-------------------------------------------------------
protected override void OnPaintBackground(PaintEventArgs pevent) {
	// None
}
//-------------------------------------------------------
private void Preview_Paint(object sender, System.Windows.Forms.PaintEventArgs e) {
	// Double-buffered: the paper is drawn into a view-sized bitmap filled with the edge color,
	// that is copied onto a control-sized bitmap with the background, and the result is drawn to
	// the screen.
	Brush br;
	Pen pn;
	// Build clear board
	Bitmap B2= new Bitmap(VSize.Width, VSize.Height);
	Graphics B = Graphics.FromImage(B2);
	br = new SolidBrush(c_edge);
	B.FillRectangle(br, 0, 0, VSize.Width, VSize.Height);
	br.Dispose();
	//-----------------------------------------------------
	int count = ImageList.Count;
	if (count > 0) {
		int   i;
		for (i=0; i<count; i++) {
			ImageItem ii = (ImageItem)ImageList[i];
			// Only items whose title, image and margins overlap the view are drawn.
			if (this.IsVisible(ii)) {
				int   mx, my;
				int   sx, sy;
				// Draw Title
				if (ii.Title.Length != 0) {
					mx = ii.TPos.X - VPos.X;
					my = ii.TPos.Y - VPos.Y;
					// The light gray copy one pixel down-right acts as a text shadow.
					B.DrawString(ii.Title, TFont, Brushes.LightGray, mx+1, my+1);
					B.DrawString(ii.Title, TFont, Brushes.Black,    mx,   my  );
				}
				// Draw board
				mx = ii.BPos.X - VPos.X;
				my = ii.BPos.Y - VPos.Y;
				// The shadow is offset by p_shadow and drawn before the paper and image, so it
				// shows only below and to the right.
				sx = mx + p_shadow;
				sy = my + p_shadow;
				if (d_shadow) {
					br = new SolidBrush(c_shadow);
					B.FillRectangle(br, sx, sy, ii.BShow.Width, ii.BShow.Height);
					br.Dispose();
				}
				if (d_paper) {
					br = new SolidBrush(c_paper);
					B.FillRectangle(br, mx, my, ii.BShow.Width, ii.BShow.Height);
					br.Dispose();
				}
				B.DrawImage(ii.BShow, mx, my);
				if (d_border) {
					pn = new Pen(c_border);
					// The border sits one pixel outside the image on every side.
					B.DrawRectangle(pn,  mx-1,my-1,  ii.BShow.Width+1,  ii.BShow.Height+1);
					pn.Dispose();
				}
				// Display hot spot
				if (IFocus == i) {
					if (HFocus != -1) {
						HotItem hi = (HotItem)((ImageItem)ImageList[IFocus]).HotList[HFocus];
						if (hi.Track) {
							Rectangle rect;
							rect = hi.GetBounds(ii.BSize);
							//---
							int d= 4;
							System.Drawing.Drawing2D.GraphicsPath gp;
							gp = new System.Drawing.Drawing2D.GraphicsPath();
							gp.StartFigure();
							gp.AddArc(mx+rect.X, my+rect.Y, d*2, d*2, 180, 90);
							gp.AddArc(mx+rect.X+rect.Width-d*2, my+rect.Y, d*2, d*2, 270, 90);
							gp.AddArc(mx+rect.X+rect.Width-d*2, my+rect.Y+rect.Height-d*2, d*2, d*2, 0, 90);
							gp.AddArc(mx+rect.X, my+rect.Y+rect.Height-d*2, d*2, d*2, 90, 90);
							gp.CloseFigure();
							//---
							Color c1 = Color.FromArgb(144, c_track);
							Color c2 = Color.FromArgb(  0, c_track);
							Color c3 = Color.FromArgb( 80, c_track);
							pn = new Pen(c1);
							br = new System.Drawing.Drawing2D.LinearGradientBrush(gp.GetBounds(), c2, c3, System.Drawing.Drawing2D.LinearGradientMode.Vertical);
							B.FillPath(br, gp);
							B.DrawPath(pn, gp);
							br.Dispose();
							pn.Dispose();
							gp.Dispose();
						}
					}
				}
			}
		}
	}
	B.Dispose();
	// Copy
	Bitmap B1= new Bitmap(this.Size.Width, this.Size.Height);
	Graphics F = Graphics.FromImage(B1);
	// This background covers the whole control, including the bottom-right corner left between the
	// two scroll bars.
	if (System.Windows.Forms.Application.RenderWithVisualStyles && v_s_back) {
		System.Windows.Forms.VisualStyles.VisualStyleRenderer vs;
		vs = new System.Windows.Forms.VisualStyles.VisualStyleRenderer(System.Windows.Forms.VisualStyles.VisualStyleElement.Tab.Body.Normal);
		vs.DrawBackground(F, new Rectangle(0, 0, B1.Width, B1.Height));
	}
	else {
		br = new SolidBrush(this.BackColor);
		F.FillRectangle(br, 0, 0, B1.Width, B1.Height);
		br.Dispose();
	}
	F.DrawImage(B2, 0, 0);
	B2.Dispose();
	F.Dispose();
	// Show
	e.Graphics.DrawImage(B1, 0, 0);
	B1.Dispose();
}
//-------------------------------------------------------
private void Preview_Resize(object sender, System.EventArgs e) {
	// A zero width or height is skipped; otherwise the bars are repositioned, VSize recomputed and
	// Scrolled raised because the visible area changed.
	if (this.ClientSize.Width != 0) {
		if (this.ClientSize.Height != 0) {
			ScrollResize();
			DisplayDraw();
			MouseResolve();
			if (scrolled != null) {
				scrolled();
			}
		}
	}
}
//-------------------------------------------------------
private void Preview_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e) {
	MousePointer(e.X, e.Y);
}
private void Preview_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e) {
	if (!this.Focused) {
		// Taking focus is needed because the wheel handler acts only while the control is focused.
		this.Focus();
	}
	// Hit-tests at the click point first so the events below use fresh focus values; ImageClick is
	// raised before HotSpot.
	MousePointer(e.X, e.Y);
	if (IFocus != -1) {
		if (imageClick != null) {
			imageClick(IFocus, ITarget, CTarget, e.Button);
		}
		if (HFocus != -1 && hotSpot != null) {
			HotItem hi = (HotItem)((ImageItem)ImageList[IFocus]).HotList[HFocus];
			hotSpot( hi.Tag );
		}
	}
}
private void Preview_MouseLeave(object sender, System.EventArgs e) {
	// -1,-1 clears all focus and raises ImageOver with -1 if something was focused.
	MousePointer(-1, -1);
}
private void Preview_MouseWheel(object sender, System.Windows.Forms.MouseEventArgs e) {
	// Wheel input is ignored unless the control is focused and there is vertical room to scroll.
	if (this.Focused && this.ScrollV.Visible) {
		// Size of Paper
		Size s = new Size(0, 0);
		if (ScrollH.Visible) {
			// s becomes the largest scroll offset per axis (paper minus bar length), or 0 for an
			// axis whose bar is hidden.
			s.Width = this.PSize.Width - ScrollH.Size.Width;
		}
		if (ScrollV.Visible) {
			s.Height= this.PSize.Height - ScrollV.Size.Height;
		}
		//---
		int  delta= e.Delta * SystemInformation.MouseWheelScrollLines / SystemInformation.MouseWheelScrollDelta;
		if (delta != 0 && !MyScroll.Busy) {
			// Calc.new position
			MyWheel.Force(this.VPos, s, new Point(0,-delta*5));
			//--- Draw interpolation
			TimerAnim.Enabled = true;
		}
	}
}
//-------------------------------------------------------
private void TimerAnim_Tick(object sender, System.EventArgs e) {
	// Because of short-circuit evaluation, MyWheel.Timer runs only when MyScroll.Timer returns
	// false; the timer stops once neither reports more work.
	if ( !MyScroll.Timer() && !MyWheel.Timer() ) {
		TimerAnim.Enabled = false;
	}
}
//-------------------------------------------------------
private void ScrollV_ValueChanged(object sender, System.EventArgs e) {
	// The scroll bar value is the single source of the view position: user scrolling, wheel and
	// animations all arrive here.
	this.VPos.Y = ScrollV.Value;
	DisplayDraw();
	MouseResolve();
	if (scrolled != null) {
		scrolled();
	}
}
private void ScrollH_ValueChanged(object sender, System.EventArgs e) {
	this.VPos.X = ScrollH.Value;
	DisplayDraw();
	MouseResolve();
	if (scrolled != null) {
		scrolled();
	}
}
//-------------------------------------------------------
private void SubScrollToPoint(Point TPos) {
	// Each bar is assigned only when it differs, so only the axis that moved raises ValueChanged.
	if (ScrollH.Value != TPos.X) { ScrollH.Value = TPos.X; }
	if (ScrollV.Value != TPos.Y) { ScrollV.Value = TPos.Y; }
}
//-------------------------------------------------------
// Internal methods (MouseResolve)
//-------------------------------------------------------
private bool MouseResolve() {
	// Hit-tests at the real cursor position, treating a cursor outside the client area or over a
	// scroll bar as no cursor; returns true when the hover state changed.
	bool r = false;
	Point p= this.PointToClient(Cursor.Position);
	// Inclusion in Client area
	if (ClientRectangle.Contains(p)) {
		// Exclusion by Child controls
		if ( this.GetChildAtPoint(p) == null ) {
			r = MousePointer(p.X, p.Y);
		}
		else {
			r = MousePointer(-1, -1);
		}
	}
	else {
		r = MousePointer(-1, -1);
	}
	return r;
}
private bool MousePointer(int x, int y) {
	// x and y are control coordinates, with -1,-1 meaning no cursor; they are shifted by VPos into
	// paper coordinates, and the image hit gives image coordinates and then hot spot coordinates.
	bool r = false;
	Point ctarget = new Point(0,0);
	int   ifocus  = -1;
	Point itarget = new Point(0,0);
	int   hfocus  = -1;
	Point htarget = new Point(0,0);
	//---
	if (0 <= x && x < this.Size.Width &&
		0 <= y && y < this.Size.Height) {
		int ax = VPos.X + x;
		int ay = VPos.Y + y;
		int i, count = ImageList.Count;
		if (count > 0) {
			for (i=0; i<count; i++) {
				ImageItem ii = (ImageItem)ImageList[i];
				int mx = ii.BPos.X;
				int my = ii.BPos.Y;
				// Images are stacked without overlap by CalcLayout, so at most one image matches.
				if (mx <= ax && ax < (mx + ii.BShow.Width) &&
					my <= ay && ay < (my + ii.BShow.Height)) {
					ctarget.X = x;
					ctarget.Y = y;
					ifocus    = i;
					itarget.X = ax - ii.BPos.X;
					itarget.Y = ay - ii.BPos.Y;
					//---
					int j, count2 = ii.HotList.Count;
					for (j=0; j<count2; j++) {
						Rectangle rect;
						rect = ((HotItem)ii.HotList[j]).GetBounds(ii.BSize);
						// Only the first hot spot containing the point is taken.
						if (rect.Contains(itarget)) {
							hfocus = j;
							htarget.X = itarget.X - rect.X;
							htarget.Y = itarget.Y - rect.Y;
							break;
						}
					}
				}
			}
		}
	}
	//---
	if ( this.CTarget != ctarget
		|| this.IFocus != ifocus
		|| this.ITarget != itarget
		|| this.HFocus != hfocus
		|| this.HTarget != htarget ) {
		//---
		bool hfocusChanged = (this.HFocus != hfocus);
		// Only the hot spot highlight depends on the focus, so a repaint happens only when HFocus
		// changes, while ImageOver fires on any change, including plain cursor movement inside an
		// image.
		this.CTarget = ctarget;
		this.IFocus  = ifocus;
		this.ITarget = itarget;
		this.HFocus  = hfocus;
		this.HTarget = htarget;
		if (hfocusChanged) {
			this.DisplayDraw();
		}
		if (imageOver != null) {
			imageOver(IFocus, ITarget, CTarget);
		}
		r = true;
	}
	//---
	if (this.HFocus == -1) {
		// A hand cursor shows over hot spots; null restores the default cursor.
		this.Cursor = null;
	}
	else {
		this.Cursor = System.Windows.Forms.Cursors.Hand;
	}
	return r;
}
//-------------------------------------------------------
// Internal methods (Scrolling)
//-------------------------------------------------------
private void ScrollResize() {
	// Bars go along the right and bottom edges, leaving the bottom-right corner empty; the view
	// size always excludes the bar space, even when a bar is hidden.
	int bar_w = System.Windows.Forms.SystemInformation.VerticalScrollBarWidth;
	int bar_h = System.Windows.Forms.SystemInformation.HorizontalScrollBarHeight;
	ScrollV.SetBounds(this.ClientSize.Width - bar_w, 0, bar_w, this.ClientSize.Height - bar_h);
	ScrollH.SetBounds(0, this.ClientSize.Height - bar_h, this.ClientSize.Width - bar_w, bar_h);
	VSize.Width = ScrollH.Size.Width;
	VSize.Height= ScrollV.Size.Height;
	ScrollResolve();
}
/// <summary>
/// Stops running animations, clamps VPos so the view does not pass the end of the paper, and sets
/// each bar's range; returns true if VPos had to move. Maximum is PSize-1 and LargeChange is the
/// view length, so the highest reachable Value matches the clamp, e.g. paper 1000 and bar 300 give
/// Maximum 999 and Values 0..700.
/// </summary>
private bool ScrollResolve() {
	bool r = false;
	MyScroll.Reset();
	MyWheel.Reset();
	//--- Vertical
	int y;
	if (PSize.Height > ScrollV.Size.Height) {
		y= PSize.Height - ScrollV.Size.Height;
		if (VPos.Y > y) {
			VPos.Y = y;
			r = true;
		}
		// ScrollBar rejects a Value outside Minimum..Maximum, so a growing range sets Maximum
		// before Value, and a shrinking one sets the already clamped Value first.
		if (ScrollV.Maximum < PSize.Height-1) {
			ScrollV.Minimum = 0;
			ScrollV.Maximum = PSize.Height - 1;
			ScrollV.Value   = VPos.Y;
		}
		else {
			ScrollV.Value   = VPos.Y;
			ScrollV.Minimum = 0;
			ScrollV.Maximum = PSize.Height - 1;
		}
		ScrollV.SmallChange = 16;
		ScrollV.LargeChange = ScrollV.Size.Height;
		// In the designer the bars stay shown and are only enabled or disabled.
		if (this.DesignMode) {
			ScrollV.Enabled = true;
		}
		else {
			ScrollV.Visible = true;
		}
	}
	else {
		if (VPos.Y > 0) {
			VPos.Y = 0;
			r = true;
		}
		if (this.DesignMode) {
			ScrollV.Enabled = false;
		}
		else {
			ScrollV.Visible = false;
		}
		// Value is zeroed before Maximum so it never lies outside the range.
		ScrollV.Value   = 0;
		ScrollV.Minimum = 0;
		ScrollV.Maximum = 0;
	}
	//--- Horizontal
	int x;
	if (PSize.Width > ScrollH.Size.Width) {
		x= PSize.Width - ScrollH.Size.Width;
		if (VPos.X > x) {
			VPos.X = x;
			r = true;
		}
		if (ScrollH.Maximum < PSize.Width-1) {
			ScrollH.Minimum = 0;
			ScrollH.Maximum = PSize.Width - 1;
			ScrollH.Value   = VPos.X;
		}
		else {
			ScrollH.Value   = VPos.X;
			ScrollH.Minimum = 0;
			ScrollH.Maximum = PSize.Width - 1;
		}
		ScrollH.SmallChange = 16;
		ScrollH.LargeChange = ScrollH.Size.Width;
		if (this.DesignMode) {
			ScrollH.Enabled = true;
		}
		else {
			ScrollH.Visible = true;
		}
	}
	else {
		if (VPos.X > 0) {
			VPos.X = 0;
			r = true;
		}
		if (this.DesignMode) {
			ScrollH.Enabled = false;
		}
		else {
			ScrollH.Visible = false;
		}
		ScrollH.Value   = 0;
		ScrollH.Minimum = 0;
		ScrollH.Maximum = 0;
	}
	//---
	return r;
}
//-------------------------------------------------------
// Internal methods (Sub content)
//-------------------------------------------------------
private void DisplayDraw() {
	if (!suspended) {
	    // Invalidates only the view area between the bars and paints it synchronously with Update,
	    // so callers see the result right away.
	    this.Invalidate( new Rectangle(ScrollH.Location.X, ScrollV.Location.Y, ScrollH.Size.Width, ScrollV.Size.Height), false );
	    this.Update();
	}
}
private bool IsVisible(ImageItem ii) {
	bool r = false;
	// The item's box spans its title and image, the wider of the two, plus p_edge on every side;
	// it counts as visible when that box overlaps the view rectangle.
	Point pos = new Point(ii.TPos.X - p_edge, ii.TPos.Y - p_edge);
	Size  size = new Size(p_edge + Math.Max(ii.TSize.Width, ii.BShow.Width) + p_edge, p_edge + ii.TSize.Height + ii.BShow.Height + p_edge);
	if ( (VPos.X + VSize.Width) > pos.X && VPos.X < (pos.X + size.Width) &&
		 (VPos.Y + VSize.Height) > pos.Y && VPos.Y < (pos.Y + size.Height) ) {
		r = true;
	}
	return r;
}
//-------------------------------------------------------
private ViewPoint GetViewPoint() {
	// Finds the section containing VPos.Y: the top margin (p_edge for the first item, half of it
	// otherwise), title, image, then bottom margin (p_edge for the last item, half of it
	// otherwise). With p_edge 12 and an item titled at Y=200, Y 194..199 gives mode 0 with Index
	// 0..5. If nothing matches, including an empty list, the result is item 0, mode 0, index 0.
	ViewPoint r = new ViewPoint();
	int count = ImageList.Count;
	if (count > 0) {
		int i;
		for (i=0; i<count; i++) {
			ImageItem ii = (ImageItem)ImageList[i];
			int top, top_m, btm, btm_m;
			if (i == 0         ) { top_m = p_edge;   } else { top_m = p_edge /2; }
			top = ii.TPos.Y - top_m;
			if (i == count - 1 ) { btm_m = p_edge;   } else { btm_m = p_edge /2; }
			btm = ii.BPos.Y + ii.BShow.Height;
			//--- Margin1
			if ( VPos.Y >= top && VPos.Y < (top + top_m) ) {
				r.Item  = i;
				r.Mode  = 0;
				r.Index = VPos.Y - top;
				break;
			}
			//--- Title
			if ( VPos.Y >= ii.TPos.Y && VPos.Y < (ii.TPos.Y + ii.TSize.Height) ) {
				r.Item  = i;
				r.Mode  = 1;
				r.Index = VPos.Y - ii.TPos.Y;
				break;
			}
			//--- Board
			if ( VPos.Y >= ii.BPos.Y && VPos.Y < (ii.BPos.Y + ii.BShow.Height) ) {
				r.Item  = i;
				r.Mode  = 2;
				r.Index = VPos.Y - ii.BPos.Y;
				break;
			}
			//--- Margin2
			if ( VPos.Y >= btm && VPos.Y < (btm + btm_m) ) {
				r.Item  = i;
				r.Mode  = 3;
				r.Index = VPos.Y - btm;
				break;
			}
		}
	}
	return r;
}
//-------------------------------------------------------
private bool SetViewPoint(ViewPoint view) {
	// Inverse of GetViewPoint: the offset is capped to the section's current size, since the
	// section may have shrunk, and added to its start. If the item no longer exists, y stays at
	// PSize.Height and the next ScrollResolve clamps it to the end. Returns true when VPos.Y
	// moved.
	bool r = false;
	int  y = PSize.Height;
	int  i = view.Item;
	int count = ImageList.Count;
	if (count > i) {
		ImageItem ii = (ImageItem)ImageList[i];
		switch (view.Mode) {
		case 0: { // Space1
				int top, top_m;
				if (i == 0         ) { top_m = p_edge;   } else { top_m = p_edge /2; }
				top = ii.TPos.Y - top_m;
				if (view.Index > top_m) {
					view.Index = top_m;
				}
				y = top + view.Index;
			} break;
		case 1: { // Title
				if (view.Index > ii.TSize.Height) {
					view.Index = ii.TSize.Height;
				}
				y = ii.TPos.Y + view.Index;
			} break;
		case 2: { // Board
				if (view.Index > ii.BShow.Height) {
					view.Index = ii.BShow.Height;
				}
				y = ii.BPos.Y + view.Index;
			} break;
		case 3: { // Space2
				int btm, btm_m;
				if (i == count - 1 ) { btm_m = p_edge;   } else { btm_m = p_edge /2; }
				btm = ii.BPos.Y + ii.BShow.Height;
				if (view.Index > btm_m) {
					view.Index = btm_m;
				}
				y = btm + view.Index;
			} break;
		}
	}
	if (VPos.Y != y) {
		VPos.Y = y;
		r = true;
	}
	return r;
}
//-------------------------------------------------------
private bool CalcLayout() {
	bool r = false;
	// Because PSize is zeroed first, the final width comparison makes the result true whenever the
	// list has items and false when it is empty.
	PSize.Width  = 0;
	PSize.Height = 0;
	int count = ImageList.Count;
	if (count > 0) {
		int i;
		// Maximum size of items
		int item_w = 0;
		for (i=0 ; i<count; i++) {
			ImageItem ii = (ImageItem)ImageList[i];
			// The column width is the widest title or image, and every item is aligned within it.
			item_w = Math.Max(item_w, Math.Max(ii.TSize.Width, ii.BSize.Width));
		}
		//-------------------------------------------------------
		// _leading edge
		PSize.Height += p_edge;
		//-------------------------------------------------------
		for (i=0; i<count; i++) {
			ImageItem ii = (ImageItem)ImageList[i];
			switch (ii.Align) {
			case PreviewAlign.Left  : ii.BPos.X =  p_edge;                        break;
			case PreviewAlign.Center: ii.BPos.X =  p_edge + (item_w-ii.BSize.Width)/2;  break;
			case PreviewAlign.Right : ii.BPos.X =  p_edge + (item_w-ii.BSize.Width);  break;
			}
			// The title is centred over its image. BPos.X already includes p_edge.
			ii.TPos.X = ii.BPos.X + (ii.BSize.Width-ii.TSize.Width)/2;
			// Each item takes its title height, then its image height, then a p_edge gap below.
			// E.g. p_edge 12 with centred images of 200x100 and 100x50 and no titles: BPos (12,12)
			// and (62,124), paper 224x186.
			ii.TPos.Y = PSize.Height;
			PSize.Height += ii.TSize.Height;
			ii.BPos.Y = PSize.Height;
			PSize.Height += ii.BShow.Height;
			//_ margin
			PSize.Height += p_edge;
		}
		//-------------------------------------------------------
		int temp_w = p_edge + item_w + p_edge;
		if (PSize.Width != temp_w) {
			PSize.Width = temp_w;
			r = true;
		}
	}
	return r;
}
//-------------------------------------------------------
private void Free() {
	// Disposes every item's bitmap but leaves the items in the list, so callers clear or remove
	// them afterwards, as Reset and DeleteAt do.
	int count = ImageList.Count;
	if (count > 0) {
		int i;
		for (i=0; i < count; i++) {
			Free(i);
		}
	}
}
private void Free(int n) {
	ImageItem ii;
	// Setting BShow to null disposes the bitmap through its setter.
	ii = (ImageItem)ImageList[n];
	// Free bitmap
	ii.BShow = null;
}
//-------------------------------------------------------
}


}
