/*
 * Drives the image-helper form as a user would and checks the bitmap its viewer holds after each
 * job. Each test writes a sample JPEG into a per-instance temp folder, opens it through the
 * viewer, and clicks menu items found by their text. Jobs that open a dialog go through
 * WithDialog, whose timer fills the dialog's controls by reflection and presses its button while
 * the menu click is still blocked. Results come from the viewer's source-size fields and its
 * working bitmap, with Dark probing pixels to follow where the black corner block ends up. Dispose
 * closes every form still open from the helper's assembly before it deletes the folder.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Syvebex;
using Syvebex.Images;
using Xunit;
using HelperForm = Syvebex.DrawingHelper;

namespace Tests.DrawingHelper
{
    /// <summary>
    /// Each job runs from the DrawingHelper form's menus on the viewer the form hosts. A timer fills
    /// and closes the dialog a job opens; the file dialogs are passed by calling what lies beneath
    /// them (the viewer's OpenImage, the JPEG writer the save uses).
    /// </summary>
    public class DrawingHelperTests : IDisposable
    {
        /// <summary>
        /// A fresh folder for each instance; xUnit builds one instance per test, so tests never
        /// share files, and Dispose removes the folder with its contents.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "dh_" + Guid.NewGuid().ToString("N"));
        private readonly HelperForm form = new HelperForm();

        public DrawingHelperTests()
        {
            Directory.CreateDirectory(dir);
        }

        /// <summary>
        /// The viewer is taken to be the form's first control, and every assertion reads its state
        /// through this cast.
        /// </summary>
        private PictureSingleViewerControl Viewer => (PictureSingleViewerControl)form.Controls[0];

        public void Dispose()
        {
            // ToArray copies the matching forms first, because disposing a form removes it from
            // Application.OpenForms during enumeration; this also catches previews and dialogs a
            // failed test left open.
            foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Assembly == typeof(HelperForm).Assembly).ToArray()) f.Dispose();
            form.Dispose();
            // The delete is recursive because tests write further JPEGs beside the sample.
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// An 800 x 500 white JPEG at the given dpi with a black 100 x 50 block in its top-left corner.
        /// </summary>
        private string Sample(float dpi)
        {
            // Every call writes the same file name, so a second call in one test overwrites the
            // first sample.
            string path = Path.Combine(dir, "sample.jpg");
            using (Bitmap b = new Bitmap(800, 500, PixelFormat.Format24bppRgb))
            {
                using (Graphics g = Graphics.FromImage(b))
                {
                    g.Clear(Color.White);
                    // The block spans x 0–99 and y 0–49; the rotation and crop tests probe it to
                    // tell where the image's top-left corner went.
                    g.FillRectangle(Brushes.Black, 0, 0, 100, 50);
                }
                // The resolution is set before saving so the dpi is written into the JPEG; the
                // open test reads 150 back from the viewer's bitmap.
                b.SetResolution(dpi, dpi);
                ImageTransform.SaveJpeg(b, path);
            }
            return path;
        }

        /// <summary>
        /// Half brightness is the threshold, so JPEG noise near the block's edges does not flip a
        /// probe; probes sit well inside or well outside the block.
        /// </summary>
        private static bool Dark(Bitmap b, int x, int y) => b.GetPixel(x, y).GetBrightness() < 0.5;

        /// <summary>
        /// This reads a property, not a field, including non-public ones, so each control name
        /// passed here must be an instance property of that dialog; an unknown name makes
        /// GetProperty return null, and GetValue then throws NullReferenceException.
        /// </summary>
        private static T Member<T>(object o, string name) => (T)o.GetType().GetProperty(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(o);

        /// <summary>
        /// Only second-level items are searched, and the first with exactly this text is clicked;
        /// First throws when no item matches.
        /// </summary>
        private void Menu(string text) => form.Menu.MenuItems.Cast<MenuItem>().SelectMany(m => m.MenuItems.Cast<MenuItem>()).First(m => m.Text == text).PerformClick();

        /// <summary>
        /// Single throws unless exactly one preview window is open, so each test closes the preview
        /// it caused.
        /// </summary>
        private Form Preview() => Application.OpenForms.Cast<Form>().Single(f => f is frmShowPic);

        /// <summary>
        /// Clicks the menu item while a timer hands the dialog it opens to <paramref name="fill"/>;
        /// whatever is still modal after 5 s is closed, so no run waits on a dialog.
        /// </summary>
        private void WithDialog(string menu, string dialog, Action<Form> fill)
        {
            // found stays null until the first tick that sees the named dialog visible; the
            // assertion after the click fails if the dialog never appeared.
            Form found = null;
            int ticks = 0;
            using (Timer t = new Timer { Interval = 100 })
            {
                // The timer ticks on the UI thread, so the ticks are handled inside the modal loop
                // of the dialog that the menu click opens and waits on.
                t.Tick += (s, e) =>
                {
                    Form d = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == dialog && f.Visible);
                    // fill runs only once; every later tick falls through to the tick counter.
                    if (d != null && found == null)
                    {
                        found = d;
                        fill(d);
                    }
                    else if (++ticks > 50)
                    {
                        // After more than 50 ticks without a handover (about 5 s at 100 ms), every
                        // modal form still open is closed, so the blocked Menu call returns.
                        foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray()) f.Close();
                    }
                };
                t.Start();
                // This call blocks until the job's dialog closes, so the timer has to be started
                // first or nothing would fill the dialog.
                Menu(menu);
            }
            Assert.NotNull(found);
        }

        [Fact]
        public void Open_ShowsTheImageAtItsDpi_AndEnablesTheImageMenus()
        {
            Viewer.OpenImage(Sample(150));

            Assert.Equal(new Size(800, 500), new Size(Viewer._ImgSourceWidth, Viewer._ImgSourceHeight));
            // The dpi stored by Sample survives the open; the resize test relies on this as its
            // 150 starting value.
            Assert.Equal(150, Viewer._ImgTempBitmap.HorizontalResolution);
            Assert.Equal(new Size(800, 500), Viewer.FirstBitmap.Size);
            Assert.True(form.Menu.MenuItems[0].MenuItems[1].Enabled);
            Assert.True(form.Menu.MenuItems[1].MenuItems.Cast<MenuItem>().All(m => m.Enabled));
        }

        [Fact]
        public void Rotations_TurnTheImage_AndUndoRestoresTheOpenedOne()
        {
            Viewer.OpenImage(Sample(150));

            // Turning 800 x 500 right gives 500 x 800 and carries the block from the top-left to
            // the top-right, x 450–499 and y 0–99, so (480, 20) is dark.
            Menu("右轉90°");
            Assert.Equal(new Size(500, 800), new Size(Viewer._ImgSourceWidth, Viewer._ImgSourceHeight));
            Assert.True(Dark(Viewer._ImgTempBitmap, 480, 20));
            // A half turn moves the block to the bottom-left, x 0–49 and y 700–799, which (20,
            // 780) probes.
            Menu("旋轉180°");
            Assert.True(Dark(Viewer._ImgTempBitmap, 20, 780));
            // Turning left gives 800 x 500 again with the block at x 700–799 and y 450–499; the
            // three turns together leave the image upside down, hence the probe at (780, 480).
            Menu("左轉90°");
            Assert.Equal(new Size(800, 500), Viewer._ImgTempBitmap.Size);
            Assert.True(Dark(Viewer._ImgTempBitmap, 780, 480));
            // Undo returns to the image as opened, not one step back: the block is at the top-left
            // again and the far corner is white.
            Menu("回復圖檔");
            Assert.True(Dark(Viewer._ImgTempBitmap, 20, 20));
            Assert.False(Dark(Viewer._ImgTempBitmap, 780, 480));
        }

        [Fact]
        public void Resize_AfterARotation_OpensWithTheImageValues_AndAppliesTheNewOnes()
        {
            Viewer.OpenImage(Sample(150));
            Menu("右轉90°");
            string[] shown = null;

            // The dialog's values are read before they are changed, so the dialog must start from
            // the rotated 500 x 800 at 150 dpi, not from the file's 800 x 500.
            WithDialog("改變大小", "ImageResize", d =>
            {
                TextBox w = Member<TextBox>(d, "txtImgWidth"), h = Member<TextBox>(d, "txtImgHeigh"), dpi = Member<TextBox>(d, "txtImgPix");
                shown = new[] { w.Text, h.Text, dpi.Text };
                w.Text = "250";
                h.Text = "400";
                dpi.Text = "300";
                Member<Button>(d, "butOK").PerformClick();
            });

            Assert.Equal(new[] { "500", "800", "150" }, shown);
            Assert.Equal(new Size(250, 400), Viewer._ImgTempBitmap.Size);
            Assert.Equal(new Size(250, 400), new Size(Viewer._ImgSourceWidth, Viewer._ImgSourceHeight));
            Assert.Equal(300, Viewer._ImgTempBitmap.HorizontalResolution);
        }

        [Fact]
        public void CropByMargins_CutsTheGivenMargins_AndKeepsThemInCropIni()
        {
            Viewer.OpenImage(Sample(150));

            // The margins are top 10, bottom 20, left 30 and right 40.
            WithDialog("精確裁圖", "frmCrop", d =>
            {
                Member<TextBox>(d, "txtUp").Text = "10";
                Member<TextBox>(d, "txtDown").Text = "20";
                Member<TextBox>(d, "txtLeft").Text = "30";
                Member<TextBox>(d, "txtRight").Text = "40";
                Member<Button>(d, "butOK").PerformClick();
            });

            // The width is 800 − 30 − 40 = 730 and the height is 500 − 10 − 20 = 470; the block
            // shifts by (−30, −10) to x 0–69 and y 0–39, so (65, 35) lies inside it and (75, 45)
            // outside.
            Assert.Equal(new Size(730, 470), Viewer._ImgTempBitmap.Size);
            Assert.True(Dark(Viewer._ImgTempBitmap, 65, 35));
            Assert.False(Dark(Viewer._ImgTempBitmap, 75, 45));
            // The four margins are stored one per line, in the dialog's order, in crop.ini beside
            // the test binaries.
            Assert.Equal(new[] { "10", "20", "30", "40" }, File.ReadAllLines(AppDomain.CurrentDomain.BaseDirectory + "crop.ini"));
        }

        [Fact]
        public void CropByDragging_KeepsTheDraggedRectangle()
        {
            Viewer.OpenImage(Sample(150));
            Menu("拖曳裁圖");
            // The viewer's first child is taken as the surface that receives the drag.
            Control surface = Viewer.Controls[0];
            foreach (var step in new[] { ("OnMouseDown", 50, 20), ("OnMouseMove", 250, 120), ("OnMouseUp", 250, 120) })
            {
                // OnMouseDown, OnMouseMove and OnMouseUp are protected, so they are invoked by
                // reflection to raise the mouse events without a real pointer.
                typeof(Control).GetMethod(step.Item1, BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(surface, new object[] { new MouseEventArgs(MouseButtons.Left, 1, step.Item2, step.Item3, 0) });
            }

            // Dragging from (50, 20) to (250, 120) gives 200 x 100, which takes surface points as
            // image pixels; the part of the block that is left is x 0–49 and y 0–29, so (45, 25)
            // is dark and (55, 35) is not.
            Assert.Equal(new Size(200, 100), new Size(Viewer._ImgSourceWidth, Viewer._ImgSourceHeight));
            Assert.True(Dark(Viewer._ImgTempBitmap, 45, 25));
            Assert.False(Dark(Viewer._ImgTempBitmap, 55, 35));
        }

        [Fact]
        public void TrademarkFormat_GivesA591Square300DpiRgbImage_ThatHoldsThroughSaveAndReopen()
        {
            Viewer.OpenImage(Sample(150));

            Menu("轉換標準商標圖樣格式");
            // The preview window reports the result's size and dpi, and it is closed before the
            // bitmap is checked.
            Assert.Contains("W = 591  H = 591  DPI = 300", Preview().Controls.Find("labImgSize", true)[0].Text);
            Preview().Close();

            Bitmap b = Viewer._ImgTempBitmap;
            Assert.Equal(new Size(591, 591), b.Size);
            Assert.Equal(PixelFormat.Format24bppRgb, b.PixelFormat);
            // The whole 800 x 500 image is kept, centred on white.
            Assert.False(Dark(b, 5, 5));
            // Scaling the width from 800 to 591 is a factor of about 0.739, which makes the image
            // about 369 high with about 111 white rows above it; the block becomes about 74 x 37
            // starting at row 111, so (20, 130) falls inside it while (5, 5) is in the white band.
            Assert.True(Dark(b, 20, 130));
            string saved = Path.Combine(dir, "tm.jpg");
            // Saving and reopening shows that the size and the 300 dpi are kept in the JPEG file,
            // not only in memory.
            ImageTransform.SaveJpeg(b, saved);
            Viewer.OpenImage(saved);
            Assert.Equal(new Size(591, 591), Viewer._ImgTempBitmap.Size);
            Assert.Equal(ImageFormat.Jpeg.Guid, Viewer._ImgTempBitmap.RawFormat.Guid);
            Assert.Equal(new SizeF(300, 300), new SizeF(Viewer._ImgTempBitmap.HorizontalResolution, Viewer._ImgTempBitmap.VerticalResolution));
        }

        [Fact]
        public void PatentFormat_ResamplesAnImageWithoutDpiTo300DpiRgb_AtTheSamePrintedSize()
        {
            string path = Path.Combine(dir, "plain.jpg");
            // The file is written with a plain Save and no SetResolution, so the test gives it no
            // dpi of its own.
            using (Bitmap b = new Bitmap(480, 240))
            {
                using (Graphics g = Graphics.FromImage(b)) g.Clear(Color.White);
                b.Save(path, ImageFormat.Jpeg);
            }
            Viewer.OpenImage(path);

            Menu("轉換專利說明書圖樣標準格式");
            Preview().Close();

            // The ratios 1500 / 480 and 750 / 240 both equal 3.125, which is 300 / 96: the image
            // is taken as 96 dpi and resampled to 300 dpi at the same printed size of 5 x 2.5 in.
            Assert.Equal(new Size(1500, 750), Viewer._ImgTempBitmap.Size);
            Assert.Equal(PixelFormat.Format24bppRgb, Viewer._ImgTempBitmap.PixelFormat);
            string saved = Path.Combine(dir, "patent.jpg");
            ImageTransform.SaveJpeg(Viewer._ImgTempBitmap, saved);
            Viewer.OpenImage(saved);
            Assert.Equal(300, Viewer._ImgTempBitmap.HorizontalResolution);
            Assert.Equal(300, Viewer._ImgTempBitmap.VerticalResolution);
        }

        [Fact]
        public void TextToImage_OpensA946Square300DpiJpegOfTheText()
        {
            WithDialog("文字轉圖", "WordToPic", d =>
            {
                Member<TextBox>(d, "txtText").Text = "商標";
                Member<Button>(d, "btnRTN").PerformClick();
            });

            // The bitmap is loaded from a MemoryStream of the bytes, so it does not keep the
            // viewer's temp file open.
            using (Bitmap file = new Bitmap(new MemoryStream(File.ReadAllBytes(Viewer.strTmpFile))))
            {
                Assert.Equal(new Size(946, 946), file.Size);
                Assert.Equal(ImageFormat.Jpeg.Guid, file.RawFormat.Guid);
                Assert.Equal(300, file.HorizontalResolution);
            }
            Assert.Equal(new Size(946, 946), Viewer._ImgTempBitmap.Size);
            // Row 473 is the middle of the 946 rows; at least one dark pixel there shows that the
            // text was drawn.
            Assert.Contains(Enumerable.Range(0, 946), x => Dark(Viewer._ImgTempBitmap, x, 473));
            Assert.True(form.Menu.MenuItems[0].MenuItems[1].Enabled);
        }

        [Fact]
        public void About_ShowsEveryControlWithTheProgramDetails()
        {
            bool shown = false;
            string details = null;

            WithDialog("關於", "FrmAbout", d =>
            {
                // This is evaluated inside the tick while the dialog is up, and it needs every
                // direct child control to be both visible and enabled.
                shown = d.Enabled && d.Controls.Cast<Control>().All(c => c.Visible && c.Enabled);
                details = Member<Label>(d, "Label2").Text;
                Member<Button>(d, "btnCloseForm").PerformClick();
            });

            Assert.True(shown);
            Assert.Contains("版本編號：1.0.0", details);
        }

        [Fact]
        public void Exit_ClosesTheForm_AndRemovesTheTempFolder()
        {
            string temp = Viewer._AppTempDir;
            Directory.CreateDirectory(temp);
            // _AppTempDir is joined to the file name without a separator, so it must end with one;
            // the leftover file shows that exit removes a non-empty folder.
            File.WriteAllText(temp + "left.jpg", "");
            // The form is shown so that the later check that exit hides it is meaningful.
            form.Show();

            Menu("結束");

            Assert.False(form.Visible);
            Assert.False(Directory.Exists(temp));
        }
    }
}
