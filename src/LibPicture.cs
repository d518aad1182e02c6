using System.Drawing;

namespace Library {
//-------------------------------------------------------
// Picture
//-------------------------------------------------------
public class Picture {
	// The file is copied into a bitmap of its own, so it is neither kept open nor locked.
	public static Bitmap SafeLoad(string fname) {
		using (Image img = Image.FromFile(fname)) {
			return new Bitmap(img);
		}
	}
}
}
