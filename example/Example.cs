using System;
using System.Drawing;
using System.IO;                   // Path
using System.Windows.Forms;
using Library;

namespace Example {
//-------------------------------------------------------
// Example: a Form with a CtrlPreview filling it, showing the picture files named on the
// command line
//-------------------------------------------------------
public class FormExample : Form {
private CtrlPreview Preview;
//-------------------------------------------------------
public FormExample(string[] files) {
	Text       = "CtrlPreview example";
	ClientSize = new Size(640, 480);
	Preview      = new CtrlPreview();
	Preview.Dock = DockStyle.Fill;
	Controls.Add(Preview);
	Preview.ImageClick += new EventPreviewImageClick(Preview_ImageClick);
	Preview.HotSpot    += new EventPreviewHotSpot(Preview_HotSpot);
	//--- Alignments in turn; the title is the file's name, the hot spot's tag the index
	PreviewAlign[] aligns = { PreviewAlign.Left, PreviewAlign.Center, PreviewAlign.Right };
	for (int i=0; i<files.Length; i++) {
		try {
			int n = Preview.Add(files[i], aligns[i % aligns.Length]);
			Preview.TitleSet(n, Path.GetFileName(files[i]));
			Preview.HotSpotAdd(n, new RectangleF(0.25f, 0.25f, 0.5f, 0.5f), n, true);
		}
		catch (Exception e) {
			Console.WriteLine(e.Message);
		}
	}
}
//-------------------------------------------------------
private void Preview_ImageClick(int index, Point image, Point control, MouseButtons button) {
	Console.WriteLine("ImageClick " + index + " " + image + " " + button);
}
private void Preview_HotSpot(object tag) {
	Console.WriteLine("HotSpot " + tag);
	// The whole next picture, its top first where it is higher than the view
	int next = (int)tag + 1;
	if (next < Preview.Count) {
		Preview.BringIntoView(next, new Rectangle(Point.Empty, Preview.GetAt(next).Size));
	}
}
//-------------------------------------------------------
[STAThread]
public static void Main(string[] args) {
	Application.Run(new FormExample(args));
}
}
}
