namespace Syvebex
{
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.IO;
    using System.Windows.Forms;
    using Syvebex.Images;

    /// <summary>
    /// The single image viewer: it holds one image, shows it at full size and edits it in place.
    /// FirstBitmap keeps the image as it was opened, for undo. Every change goes through
    /// SetImage, which keeps _ImgSourceWidth/_ImgSourceHeight equal to the current bitmap.
    /// </summary>
    public class PictureSingleViewerControl : UserControl
    {
        public delegate void OpenedEventHandler(object sender, EventArgs e);

        public delegate void ToWordEventEventHandler(object sender, ToWordEventArgs e);

        /// <summary>
        /// Raised after an image is opened, from a file or from text to image.
        /// </summary>
        public event OpenedEventHandler Opened;

        /// <summary>
        /// Raised with a copy of a text-to-image result while ShowToWord is set.
        /// </summary>
        public event ToWordEventEventHandler ToWordEvent;

        /// <summary>
        /// The folder text to image leaves its results in; the host deletes it on close.
        /// </summary>
        public string _AppTempDir = AppDomain.CurrentDomain.BaseDirectory + "ImgTmp\\";

        public Bitmap _ImgTempBitmap;
        public int _ImgSourceWidth;
        public int _ImgSourceHeight;

        /// <summary>
        /// Set by WordToPic to the file it made.
        /// </summary>
        public string strTmpFile = "";

        /// <summary>
        /// The image is painted on a plain panel: libgdiplus leaves a double-buffered control
        /// (a PictureBox) blank when a 24-bit image covers all of it.
        /// </summary>
        private readonly Panel picImage = new Panel();
        private bool cutting;
        private Point cutStart;
        private Rectangle cutRect;

        public PictureSingleViewerControl()
        {
            picImage.MouseDown += picImage_MouseDown;
            picImage.MouseMove += picImage_MouseMove;
            picImage.MouseUp += picImage_MouseUp;
            picImage.Paint += picImage_Paint;
            Controls.Add(picImage);
        }

        public bool ShowToWord { get; set; }

        public Bitmap FirstBitmap { get; set; }

        public string ImgFileName { get; set; }

        public void butSelectImage_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.Filter = "圖檔 (*.jpg;*.jpeg;*.tif;*.tiff;*.bmp;*.gif;*.png)|*.jpg;*.jpeg;*.tif;*.tiff;*.bmp;*.gif;*.png;*.JPG;*.JPEG;*.TIF;*.TIFF;*.BMP;*.GIF;*.PNG";
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    OpenImage(dlg.FileName);
                }
            }
        }

        /// <summary>
        /// Loads the file from its bytes, so the file stays free to be overwritten by a save.
        /// </summary>
        public void OpenImage(string fileName)
        {
            Bitmap bmp = new Bitmap(new MemoryStream(File.ReadAllBytes(fileName)));
            // GDI+ reports 96 dpi for an image that stores none; libgdiplus reports 0.
            if (bmp.HorizontalResolution == 0) bmp.SetResolution(96, 96);
            ImgFileName = fileName;
            if (FirstBitmap != null) FirstBitmap.Dispose();
            FirstBitmap = (Bitmap)bmp.Clone();
            SetImage(bmp);
            Opened?.Invoke(this, EventArgs.Empty);
        }

        public void butSaveImage_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog dlg = new SaveFileDialog())
            {
                dlg.Filter = "JPEG (*.jpg)|*.jpg";
                dlg.InitialDirectory = Path.GetDirectoryName(ImgFileName);
                dlg.FileName = Path.GetFileNameWithoutExtension(ImgFileName) + ".jpg";
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    ImageTransform.SaveJpeg(_ImgTempBitmap, dlg.FileName);
                }
            }
        }

        public void btnRecover_Click(object sender, EventArgs e)
        {
            if (FirstBitmap != null) SetImage((Bitmap)FirstBitmap.Clone());
        }

        public void butRotate180_Click(object sender, EventArgs e)
        {
            Rotate(RotateFlipType.Rotate180FlipNone);
        }

        public void butRotateLeft90_Click(object sender, EventArgs e)
        {
            Rotate(RotateFlipType.Rotate270FlipNone);
        }

        public void butRotateRight90_Click(object sender, EventArgs e)
        {
            Rotate(RotateFlipType.Rotate90FlipNone);
        }

        private void Rotate(RotateFlipType type)
        {
            Bitmap bmp = (Bitmap)_ImgTempBitmap.Clone();
            bmp.RotateFlip(type);
            SetImage(bmp);
        }

        /// <summary>
        /// ImageResize works on this viewer and opens with its current size and dpi.
        /// </summary>
        public void butSourceResize_Click(object sender, EventArgs e)
        {
            ImageResize.FirstControlObject = this;
            ImageResize.FirstControlID = ImageResize.SourceControl.PictureSingleViewer;
            using (ImageResize dlg = new ImageResize())
            {
                dlg.txtImgWidth.Text = _ImgSourceWidth.ToString();
                dlg.txtImgHeigh.Text = _ImgSourceHeight.ToString();
                dlg.txtImgPix.Text = _ImgTempBitmap.HorizontalResolution.ToString();
                dlg.ShowDialog();
            }
            SetImage(_ImgTempBitmap);
        }

        /// <summary>
        /// Cuts the margins frmCrop gives (all 0 when it is closed without OK).
        /// </summary>
        public void butCrop_Click(object sender, EventArgs e)
        {
            using (frmCrop dlg = new frmCrop())
            {
                dlg.ShowDialog();
                Crop(Rectangle.FromLTRB(dlg._Left, dlg._Up, _ImgTempBitmap.Width - dlg._Right, _ImgTempBitmap.Height - dlg._Down));
            }
        }

        /// <summary>
        /// Starts crop by dragging: the next rectangle dragged on the image is kept.
        /// </summary>
        public void butCutRect_Click(object sender, EventArgs e)
        {
            cutting = true;
            cutRect = Rectangle.Empty;
            picImage.Cursor = Cursors.Cross;
        }

        private void picImage_MouseDown(object sender, MouseEventArgs e)
        {
            cutStart = e.Location;
        }

        private void picImage_MouseMove(object sender, MouseEventArgs e)
        {
            if (cutting && e.Button == MouseButtons.Left)
            {
                cutRect = Rectangle.FromLTRB(Math.Min(cutStart.X, e.X), Math.Min(cutStart.Y, e.Y), Math.Max(cutStart.X, e.X), Math.Max(cutStart.Y, e.Y));
                picImage.Invalidate();
            }
        }

        private void picImage_MouseUp(object sender, MouseEventArgs e)
        {
            if (cutting && cutRect.Width > 0 && cutRect.Height > 0)
            {
                cutting = false;
                picImage.Cursor = Cursors.Default;
                Crop(cutRect);
            }
        }

        private void picImage_Paint(object sender, PaintEventArgs e)
        {
            if (_ImgTempBitmap == null) return;
            e.Graphics.DrawImage(_ImgTempBitmap, 0, 0, _ImgTempBitmap.Width, _ImgTempBitmap.Height);
            if (cutting && !cutRect.IsEmpty)
            {
                using (Pen pen = new Pen(Color.Red) { DashStyle = DashStyle.Dash })
                {
                    e.Graphics.DrawRectangle(pen, cutRect);
                }
            }
        }

        private void Crop(Rectangle rect)
        {
            rect.Intersect(new Rectangle(Point.Empty, _ImgTempBitmap.Size));
            if (rect.Width > 0 && rect.Height > 0)
            {
                SetImage(_ImgTempBitmap.Clone(rect, _ImgTempBitmap.PixelFormat));
            }
        }

        /// <summary>
        /// The trademark format: a 591 x 591 (5 cm at 300 dpi) RGB image. The image is centred on
        /// a white square first, so nothing of it is cut.
        /// </summary>
        public void butResize5cm_Click(object sender, EventArgs e)
        {
            int side = Math.Max(_ImgTempBitmap.Width, _ImgTempBitmap.Height);
            using (Bitmap square = new Bitmap(side, side))
            {
                using (Graphics g = Graphics.FromImage(square))
                {
                    g.Clear(Color.White);
                    g.DrawImage(_ImgTempBitmap, new Rectangle((side - _ImgTempBitmap.Width) / 2, (side - _ImgTempBitmap.Height) / 2, _ImgTempBitmap.Width, _ImgTempBitmap.Height));
                }
                SetImage(ImageTransform.ImageResizeBitmap(square, new Size(591, 591), new SizeF(300, 300)));
            }
            ShowPreview();
        }

        /// <summary>
        /// The patent drawing format: RGB at 300 dpi or more. An image below 300 dpi is resampled
        /// to 300 dpi at the same printed size.
        /// </summary>
        public void btnResize2_Click(object sender, EventArgs e)
        {
            float dpiX = Math.Max(300, _ImgTempBitmap.HorizontalResolution), dpiY = Math.Max(300, _ImgTempBitmap.VerticalResolution);
            Size size = new Size((int)Math.Round(_ImgTempBitmap.Width * dpiX / _ImgTempBitmap.HorizontalResolution), (int)Math.Round(_ImgTempBitmap.Height * dpiY / _ImgTempBitmap.VerticalResolution));
            SetImage(ImageTransform.ImageResizeBitmap(_ImgTempBitmap, size, new SizeF(dpiX, dpiY)));
            ShowPreview();
        }

        /// <summary>
        /// Text to image: the result WordToPic hands back is opened in this viewer.
        /// </summary>
        public void butWordToImage_Click(object sender, EventArgs e)
        {
            strTmpFile = "";
            WordToPic.FirstControlObject = this;
            using (WordToPic dlg = new WordToPic())
            {
                dlg.ShowDialog();
            }
            if (File.Exists(strTmpFile))
            {
                OpenImage(strTmpFile);
                if (ShowToWord) ToWordEvent?.Invoke(this, new ToWordEventArgs((Bitmap)_ImgTempBitmap.Clone()));
            }
        }

        /// <summary>
        /// Shows a copy in frmShowPic, which disposes the bitmap it is given. The copy is 32-bit,
        /// which libgdiplus paints in frmShowPic's PictureBox.
        /// </summary>
        private void ShowPreview()
        {
            frmShowPic preview = new frmShowPic();
            Bitmap copy = new Bitmap(_ImgTempBitmap);
            copy.SetResolution(_ImgTempBitmap.HorizontalResolution, _ImgTempBitmap.VerticalResolution);
            preview.setBitmap(copy);
            preview.Owner = FindForm();
            preview.Show();
        }

        private void SetImage(Bitmap bmp)
        {
            Bitmap old = _ImgTempBitmap;
            _ImgTempBitmap = bmp;
            _ImgSourceWidth = bmp.Width;
            _ImgSourceHeight = bmp.Height;
            picImage.Size = bmp.Size;
            picImage.Invalidate();
            if (old != null && old != bmp) old.Dispose();
        }
    }
}
