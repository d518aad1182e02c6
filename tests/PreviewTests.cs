using System;
using System.Drawing;
using System.Windows.Forms;
using Library;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class PreviewTests {
	[Fact]
	public void Smoke() {
		using (Form f = new Form()) {
			CtrlPreview v = new CtrlPreview();
			v.Dock = DockStyle.Fill;
			f.ClientSize = new Size(300, 200);
			f.Controls.Add(v);
			f.Show();
			v.Add(new Bitmap(100, 500));
			Console.WriteLine("thread " + System.Threading.Thread.CurrentThread.ManagedThreadId + " focus " + v.Focus() + " " + v.Focused);
			Assert.Equal(1, v.Count);
		}
	}
}
