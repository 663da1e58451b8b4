/*
 * Shows a bitmap in a scrollable preview, scaled by a percentage picked from a combo box. The
 * caller supplies the image through GifSourcePath or setBitmap before the form is shown. Load
 * reports the pixel size, DPI and centimetre size, picks a starting scale and calls
 * ImgResizeViewer, which sizes the picture box and a hidden label from that scale. Closing
 * disposes the bitmap.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Syvebex.My.Resources;
using static Microsoft.VisualBasic.CompilerServices.ProjectData;

namespace Syvebex
{
    public partial class frmShowPic : Form
    {

        private Bitmap _SrcBit;
        private string _Gif_FILE;

        public frmShowPic()
        {
            Closing += frmShowPic_Closing;
            Load += frmShowPic_Load;
            InitializeComponent();
        }

        public void GifSourcePath(string Value)
        {
            _Gif_FILE = Value;
            // If the file is missing, _SrcBit stays unchanged, and Load closes the form when it is
            // still null.
            if (System.IO.File.Exists(_Gif_FILE))
            {
                _SrcBit = new Bitmap(_Gif_FILE);
            }
        }

        public void setBitmap(Bitmap Value)
        {
            // The bitmap passed in is disposed when this form closes.
            _SrcBit = Value;
        }

        private void frmShowPic_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (_SrcBit != null)
            {
                _SrcBit.Dispose();
            }
        }

        private void frmShowPic_Load(object sender, EventArgs e)
        {
            if (_SrcBit == null)
            {
                Interaction.MsgBox("無圖檔資料，請重新選取!!", MsgBoxStyle.Exclamation, "系統提示");
                Close();
            }
            else
            {
                labImgSize.Text = "圖片檢視大小： W = " + Conversions.ToString(_SrcBit.Width) + "  H = " + Conversions.ToString(_SrcBit.Height) + "  DPI = " + Conversions.ToString(_SrcBit.VerticalResolution);
                // Pixels divided by DPI gives inches, and times 2.54 gives cm, so 1200 px at 300
                // DPI gives 10 cm; the vertical resolution is used for both axes.
                labImgSize.Text = labImgSize.Text + " 寬 = " + Conversions.ToString((int)Math.Round(_SrcBit.Width / _SrcBit.VerticalResolution * 2.54d));
                labImgSize.Text = labImgSize.Text + " cm  高 = " + Conversions.ToString((int)Math.Round(_SrcBit.Height / _SrcBit.VerticalResolution * 2.54d)) + " cm";
                int DefShowHWidth = 700;
                int SrcWidth = _SrcBit.Width;
                if (SrcWidth < DefShowHWidth)
                {
                    cobImgResize.Text = "100%";
                }
                else
                {
                    // Integer division rounds the scale down to a multiple of 10%: a width of 1500
                    // gives 7000 / 1500 = 4, times 10, so 40%.
                    cobImgResize.Text = Convert.ToString(DefShowHWidth * 10 / SrcWidth * 10) + "%";
                }
                ImgResizeViewer();
                return;
            }
        }

        private void cobImgResize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Image stays null until Load first calls ImgResizeViewer, so earlier selection
            // changes are ignored.
            if (ShowFullPicture.Image != null)
            {
                ImgResizeViewer();
            }
        }

        private void ImgResizeViewer()
        {
            int SrcWidth, SrcHeight;
            SrcWidth = _SrcBit.Width;
            SrcHeight = _SrcBit.Height;
            ShowFullPicture.Image = _SrcBit;
            // Removing "%" and trimming turns entries like "  90%" into 90.
            int Resize = Convert.ToInt32(cobImgResize.Text.Replace("%", "").Trim());
            ShowFullPicture.Width = Convert.ToInt32(SrcWidth / 100d * Resize);
            ShowFullPicture.Height = Convert.ToInt32(SrcHeight / 100d * Resize);
            ShowFullPicture.Refresh();
            // Sizes the label to 21 cm (and 29.6 cm below) of source pixels at the current scale:
            // at 254 DPI, a 2000 px width shown at 1000 px gives 1050.
            Label1.Width = (int)Math.Round(ShowFullPicture.Width * 21 * _SrcBit.VerticalResolution / (_SrcBit.Width * 2.54d));
            Label1.Height = (int)Math.Round(ShowFullPicture.Height * 29.6d * _SrcBit.VerticalResolution / (_SrcBit.Height * 2.54d));
        }
    }
}
