/*
 * The form resizes the bitmap held by a picture viewer control. A caller puts that control into
 * the static FirstControlObject before showing the form, so the form keeps no reference of its
 * own. On OK, the bitmap is cropped to the stored source size, resized to the typed width, height
 * and dpi, and written back with the new dimensions. Any failure shows a warning and leaves the
 * form open.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace Syvebex
{
    internal partial class ImageResize : Form
    {
        public ImageResize()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private static UserControl ControlObject;
        private static SourceControl ControlID;

        /// <summary>
        /// Input to the resize: a copy of the working bitmap, cropped to the recorded source size.
        /// </summary>
        private Bitmap _ImgSource;

        /// <summary>
        /// The user source control ID
        /// </summary>
        public static SourceControl FirstControlID
        {
            set { ImageResize.ControlID = value; }
        }

        /// <summary>
        /// The user control object
        /// </summary>
        public static UserControl FirstControlObject
        {
            get { return ImageResize.ControlObject; }
            set { ImageResize.ControlObject = value; }
        }

        /// <summary>
        /// OK' push button
        /// </summary>
        private void butOK_Click(System.Object sender, System.EventArgs e)
        {
            try
            {
                // The casts need ControlObject to be a PictureSingleViewerControl, or the catch
                // below handles the error. The crop starts at (0,0) with the stored size in the
                // same pixel format; a stored 800×600 copies that region.
                _ImgSource = ((Bitmap)((PictureSingleViewerControl) ImageResize.ControlObject)._ImgTempBitmap.Clone(new Rectangle(0, 0, ((PictureSingleViewerControl)ImageResize.ControlObject)._ImgSourceWidth, ((PictureSingleViewerControl)ImageResize.ControlObject)._ImgSourceHeight), ((PictureSingleViewerControl)ImageResize.ControlObject)._ImgTempBitmap.PixelFormat));
                ((PictureSingleViewerControl)ImageResize.ControlObject)._ImgTempBitmap = Syvebex.Images.ImageTransform.ImageResizeBitmap(_ImgSource, new Size(Conversions.ToInteger(this.txtImgWidth.Text), Conversions.ToInteger(this.txtImgHeigh.Text)), new SizeF(Conversions.ToSingle(this.txtImgPix.Text), Conversions.ToSingle(this.txtImgPix.Text)));

                ((PictureSingleViewerControl)ImageResize.ControlObject)._ImgSourceWidth = Conversions.ToInteger(this.txtImgWidth.Text);
                ((PictureSingleViewerControl)ImageResize.ControlObject)._ImgSourceHeight = Conversions.ToInteger(this.txtImgHeigh.Text);

                // Reached only after every update above has succeeded.
                this.Close();
            }
            catch (Exception)
            {
                // Empty or non-numeric text box values make the Conversions calls throw and land
                // here.
                MessageBox.Show("圖檔存檔發生錯誤", "存檔錯誤", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
        }

        internal enum SourceControl : byte
        {
            PictureSingleViewer = 0,
            PictureMulitpleViewer = 1
        }
    }
}
