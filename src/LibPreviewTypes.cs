using System.Drawing;
using System.Windows.Forms;

namespace Library {
//-------------------------------------------------------
// Preview (Alignment)
//-------------------------------------------------------
public enum PreviewAlign {
	Left,
	Center,
	Right
}
//-------------------------------------------------------
// Preview (Events): picture index, point in the picture, point in the control
//-------------------------------------------------------
public delegate void EventPreviewImageOver(int index, Point image, Point control);
public delegate void EventPreviewImageClick(int index, Point image, Point control, MouseButtons button);
public delegate void EventPreviewHotSpot(object tag);
public delegate void EventPreviewScrolled();
// New view origin
public delegate void CallbackScrollToPoint(Point TPos);
}
