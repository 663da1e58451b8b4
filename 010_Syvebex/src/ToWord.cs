/*
 * Renders one line of typed text as a 946×946 white JPEG with the text centred in black, in one of
 * five fonts picked by radio buttons. Each text edit, and each font button that becomes checked,
 * calls txtText_TextChanged. It builds the font at 80 points, shrinks it one point at a time until
 * the measured width fits 946 pixels, saves the image under a timestamped name in an ImgTmp folder
 * in the system temp directory, and reloads that file into the preview box. The confirm button
 * copies the last rendered file twice into an ImgTmp folder under the application base directory
 * and closes the form. It then writes the copy's path into the static ControlObject, cast as
 * PictureSingleViewerControl, so ControlObject must be set through FirstControlObject first.
 */
using Microsoft.VisualBasic;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace Syvebex
{
    // 自定義事件參數類別
    public class ToWordEventArgs : EventArgs
    {
        /// <summary>
        /// Holds the bitmap reference given to the constructor; the constructor assigns it as is.
        /// </summary>
        public Bitmap Bitmap;
        
        public ToWordEventArgs(Bitmap img)
        {
            Bitmap = img;
        }
    }

    internal partial class WordToPic : Form
    {
        // Form overrides dispose to clean up the component list.
        [DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            // components is disposed only on an explicit dispose, and base.Dispose sits in finally
            // so it still runs if components.Dispose throws.
            try
            {
                if (disposing && components != null)
                {
                    components.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        // Required by the Windows Form Designer
        private System.ComponentModel.IContainer components;

        // NOTE: The following procedure is required by the Windows Form Designer
        // It can be modified using the Windows Form Designer.  
        // Do not modify it using the code editor.
        [DebuggerStepThrough()]
        private void InitializeComponent()
        {
            this.GroupBox1 = new System.Windows.Forms.GroupBox();
            this.btnNSCJK = new System.Windows.Forms.RadioButton();
            this.btnML = new System.Windows.Forms.RadioButton();
            this.btnK = new System.Windows.Forms.RadioButton();
            this.txtText = new System.Windows.Forms.TextBox();
            this.Label1 = new System.Windows.Forms.Label();
            this.btnRTN = new System.Windows.Forms.Button();
            this.picView = new System.Windows.Forms.PictureBox();
            this.btnTNRoman = new System.Windows.Forms.RadioButton();
            this.btnArial = new System.Windows.Forms.RadioButton();
            this.GroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.picView).BeginInit();
            this.SuspendLayout();
            // 
            // GroupBox1
            // 
            this.GroupBox1.Controls.Add(this.btnArial);
            this.GroupBox1.Controls.Add(this.btnTNRoman);
            this.GroupBox1.Controls.Add(this.btnNSCJK);
            this.GroupBox1.Controls.Add(this.btnML);
            this.GroupBox1.Controls.Add(this.btnK);
            this.GroupBox1.Controls.Add(this.txtText);
            this.GroupBox1.Controls.Add(this.Label1);
            this.GroupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.GroupBox1.Location = new System.Drawing.Point(0, 0);
            this.GroupBox1.Name = "GroupBox1";
            this.GroupBox1.Size = new System.Drawing.Size(310, 94);
            this.GroupBox1.TabIndex = 1;
            this.GroupBox1.TabStop = false;
            // 
            // btnNSCJK
            // 
            this.btnNSCJK.AutoSize = true;
            this.btnNSCJK.Location = new System.Drawing.Point(148, 46);
            this.btnNSCJK.Name = "btnNSCJK";
            this.btnNSCJK.Size = new System.Drawing.Size(71, 16);
            this.btnNSCJK.TabIndex = 5;
            this.btnNSCJK.Text = "思源黑體";
            this.btnNSCJK.UseVisualStyleBackColor = true;
            // 
            // btnML
            // 
            this.btnML.AutoSize = true;
            this.btnML.Location = new System.Drawing.Point(71, 46);
            this.btnML.Name = "btnML";
            this.btnML.Size = new System.Drawing.Size(71, 16);
            this.btnML.TabIndex = 4;
            this.btnML.Text = "新細明體";
            this.btnML.UseVisualStyleBackColor = true;
            // 
            // btnK
            // 
            this.btnK.AutoSize = true;
            this.btnK.Checked = true;
            this.btnK.Location = new System.Drawing.Point(6, 46);
            this.btnK.Name = "btnK";
            this.btnK.Size = new System.Drawing.Size(59, 16);
            this.btnK.TabIndex = 3;
            this.btnK.TabStop = true;
            this.btnK.Text = "標楷體";
            this.btnK.UseVisualStyleBackColor = true;
            // 
            // txtText
            // 
            this.txtText.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtText.Location = new System.Drawing.Point(71, 18);
            this.txtText.MaxLength = 116;
            this.txtText.Name = "txtText";
            this.txtText.Size = new System.Drawing.Size(227, 22);
            this.txtText.TabIndex = 2;
            this.txtText.Tag = "txtText_Change()";
            // 
            // Label1
            // 
            this.Label1.Location = new System.Drawing.Point(6, 18);
            this.Label1.Name = "Label1";
            this.Label1.Size = new System.Drawing.Size(72, 22);
            this.Label1.TabIndex = 0;
            this.Label1.Text = "文字內容：";
            // 
            // btnRTN
            // 
            this.btnRTN.Location = new System.Drawing.Point(223, 276);
            this.btnRTN.Name = "btnRTN";
            this.btnRTN.Size = new System.Drawing.Size(75, 24);
            this.btnRTN.TabIndex = 2;
            this.btnRTN.Text = "確定";
            this.btnRTN.UseVisualStyleBackColor = true;
            // 
            // picView
            // 
            this.picView.Location = new System.Drawing.Point(12, 100);
            this.picView.Name = "picView";
            this.picView.Size = new System.Drawing.Size(200, 200);
            this.picView.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picView.TabIndex = 3;
            this.picView.TabStop = false;
            // 
            // btnTNRoman
            // 
            this.btnTNRoman.AutoSize = true;
            this.btnTNRoman.Location = new System.Drawing.Point(6, 68);
            this.btnTNRoman.Name = "btnTNRoman";
            this.btnTNRoman.Size = new System.Drawing.Size(112, 16);
            this.btnTNRoman.TabIndex = 6;
            this.btnTNRoman.Text = "Times New Roman";
            this.btnTNRoman.UseVisualStyleBackColor = true;
            // 
            // btnArial
            // 
            this.btnArial.AutoSize = true;
            this.btnArial.Location = new System.Drawing.Point(148, 68);
            this.btnArial.Name = "btnArial";
            this.btnArial.Size = new System.Drawing.Size(46, 16);
            this.btnArial.TabIndex = 7;
            this.btnArial.Text = "Arial";
            this.btnArial.UseVisualStyleBackColor = true;
            // 
            // WordToPic
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(310, 316);
            this.Controls.Add(this.picView);
            this.Controls.Add(this.btnRTN);
            this.Controls.Add(this.GroupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "WordToPic";
            this.ShowInTaskbar = false;
            this.Text = "文字轉圖";
            this.GroupBox1.ResumeLayout(false);
            this.GroupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)this.picView).EndInit();
            this.ResumeLayout(false);
        }

        // Friend WithEvents
        private GroupBox _GroupBox1;

        internal virtual GroupBox GroupBox1
        {
            get { return _GroupBox1; }

            // Synchronized on an instance setter locks on the form itself, so concurrent
            // assignments of these control properties run one at a time.
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _GroupBox1 = value; }
        }
        private TextBox _txtText;

        internal virtual TextBox txtText
        {
            get { return _txtText; }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // The handler is removed from the old text box before the new one is stored, so
                // replacing the control neither leaves the old box rendering nor attaches the
                // handler twice; InitializeComponent's assignment is what wires TextChanged.
                EventHandler eventHandler = txtText_TextChanged;
                if (_txtText != null)
                {
                    _txtText.TextChanged -= eventHandler;
                }
                _txtText = value;
                if (_txtText != null)
                {
                    _txtText.TextChanged += eventHandler;
                }
            }
        }
        private Label _Label1;

        internal virtual Label Label1
        {
            get { return _Label1; }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _Label1 = value; }
        }
        private RadioButton _btnML;

        internal virtual RadioButton btnML
        {
            get { return _btnML; }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Same swap pattern as txtText: assigning the button moves CheckedChanged from the
                // old instance to the new one.
                EventHandler eventHandler = btnML_CheckedChanged;
                if (_btnML != null)
                {
                    _btnML.CheckedChanged -= eventHandler;
                }
                _btnML = value;
                if (_btnML != null)
                {
                    _btnML.CheckedChanged += eventHandler;
                }
            }
        }
        private RadioButton _btnK;

        internal virtual RadioButton btnK
        {
            get { return _btnK; }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler eventHandler = btnK_CheckedChanged;
                if (_btnK != null)
                {
                    _btnK.CheckedChanged -= eventHandler;
                }
                _btnK = value;
                if (_btnK != null)
                {
                    _btnK.CheckedChanged += eventHandler;
                }
            }
        }
        private RadioButton _btnNSCJK;

        internal virtual RadioButton btnNSCJK
        {
            get { return _btnNSCJK; }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler eventHandler = btnNSCJK_CheckedChanged;
                if (_btnNSCJK != null)
                {
                    _btnNSCJK.CheckedChanged -= eventHandler;
                }
                _btnNSCJK = value;
                if (_btnNSCJK != null)
                {
                    _btnNSCJK.CheckedChanged += eventHandler;
                }
            }
        }
        private Button _btnRTN;

        internal virtual Button btnRTN
        {
            get { return _btnRTN; }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Assigning the button moves the Click handler from the old instance to the new
                // one, so the confirm logic stays attached to whichever button is current.
                EventHandler eventHandler = btnRTN_Click;
                if (_btnRTN != null)
                {
                    _btnRTN.Click -= eventHandler;
                }
                _btnRTN = value;
                if (_btnRTN != null)
                {
                    _btnRTN.Click += eventHandler;
                }
            }
        }
        private PictureBox _picView;

        internal virtual PictureBox picView
        {
            get { return _picView; }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _picView = value; }
        }
        private RadioButton _btnArial;

        internal virtual RadioButton btnArial
        {
            get { return _btnArial; }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler eventHandler = btnArial_CheckedChanged;
                if (_btnArial != null)
                {
                    _btnArial.CheckedChanged -= eventHandler;
                }
                _btnArial = value;
                if (_btnArial != null)
                {
                    _btnArial.CheckedChanged += eventHandler;
                }
            }
        }
        private RadioButton _btnTNRoman;

        internal virtual RadioButton btnTNRoman
        {
            get { return _btnTNRoman; }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler eventHandler = btnTNRoman_CheckedChanged;
                if (_btnTNRoman != null)
                {
                    _btnTNRoman.CheckedChanged -= eventHandler;
                }
                _btnTNRoman = value;
                if (_btnTNRoman != null)
                {
                    _btnTNRoman.CheckedChanged += eventHandler;
                }
            }
        }
        private PictureSingleViewerControl _PictureSingleViewerControl1;

        internal virtual PictureSingleViewerControl PictureSingleViewerControl1
        {
            get { return _PictureSingleViewerControl1; }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _PictureSingleViewerControl1 = value; }
        }
    }

    internal partial class WordToPic
    {
        // 屬性欄位
        private static UserControl ControlObject;
        private Bitmap _ImgSource;
        /// <summary>
        /// Destination folder for the copies made on confirm; the constructor sets it under the
        /// application base directory.
        /// </summary>
        public string _AppTempDir;
        public string _SourceText;
        /// <summary>
        /// Bitmap loaded back from the saved JPEG and shown in picView, so the preview matches the
        /// file confirm copies.
        /// </summary>
        public Bitmap _ImgTempBitmap;
        /// <summary>
        /// Temp folder each render is written to; render and confirm both build paths from it.
        /// </summary>
        private string tempPath;
        /// <summary>
        /// File name of the latest successful render; it stays empty until a render completes, and
        /// confirm reads it.
        /// </summary>
        private string _PicName;
        /// <summary>
        /// Path of the copy made on confirm; it keeps its previous value, initially empty, if the
        /// copy fails.
        /// </summary>
        public string strTmpFile;

        // 靜態屬性
        public static UserControl FirstControlObject
        {
            // Backed by a static field, so every WordToPic instance shares the one control that
            // receives strTmpFile.
            get { return ControlObject; }
            set { ControlObject = value; }
        }
        
        public WordToPic()
        {
            // Plain concatenation relies on BaseDirectory ending with a separator, giving
            // <base>ImgTmp\.
            _AppTempDir = AppDomain.CurrentDomain.BaseDirectory + "ImgTmp\\";
            // GetTempPath ends with a separator, so the result is <temp>ImgTmp plus a separator.
            tempPath = System.IO.Path.GetTempPath() + "ImgTmp" + System.IO.Path.DirectorySeparatorChar;
            _PicName = "";
            strTmpFile = "";
            // The paths are assigned before InitializeComponent because setting btnK.Checked there
            // raises CheckedChanged, which runs a first render of the empty text using tempPath.
            InitializeComponent();
        }

        // 文字變更事件處理
        private void txtText_TextChanged(object sender, EventArgs e)
        {
            // Non-null only for the two fonts loaded from files; the shrink loop uses it to choose
            // the Font constructor.
            System.Drawing.FontFamily fhr = null;
            try
            {
                // 根據選擇的字型類型決定字型名稱
                bool usePingFangSC = btnML.Checked;
                // The else-if chain below takes the first checked button; the radios share one
                // group, and the final else falls back to 標楷體 if none is checked.
                bool useBa = btnK.Checked;
                bool useNSCJK = btnNSCJK.Checked;
                bool useTNRoman = btnTNRoman.Checked;
                bool useArial = btnArial.Checked;
                string textToConvert = txtText.Text;
                
                // 創建私有字型集合
                var ownFont = new System.Drawing.Text.PrivateFontCollection();
                Font businessFont;
                
                string tmpFontName;
                if (usePingFangSC)
                {
                    tmpFontName = "新細明體";
                    businessFont = new Font(tmpFontName, 80.0f, FontStyle.Regular);
                }
                else if (useBa)
                {
                    tmpFontName = "標楷體";
                    businessFont = new Font(tmpFontName, 80.0f, FontStyle.Regular);
                }
                else if (useNSCJK)
                {
                    // The family is then looked up by the fixed name "Noto Sans TC" inside the
                    // private collection; if that name doesn't match the loaded file, the
                    // FontFamily constructor throws and the catch below reports it.
                    ownFont.AddFontFile(AppDomain.CurrentDomain.BaseDirectory + "\\Config\\Fonts\\NotoSansTC-Regular.otf");
                    // tmpFontName gets the loaded family's name, but the shrink loop builds from
                    // fhr because fhr is non-null on this path.
                    tmpFontName = ownFont.Families[0].Name;
                    fhr = new System.Drawing.FontFamily("Noto Sans TC", ownFont);
                    businessFont = new Font(fhr, 80.0f, FontStyle.Regular);
                }
                else if (useTNRoman)
                {
                    tmpFontName = "Times New Roman";
                    businessFont = new Font(tmpFontName, 80.0f, FontStyle.Regular);
                }
                else if (useArial)
                {
                    ownFont.AddFontFile(AppDomain.CurrentDomain.BaseDirectory + "\\Config\\Fonts\\Arial Unicode MS.ttf");
                    tmpFontName = ownFont.Families[0].Name;
                    fhr = new System.Drawing.FontFamily("Arial Unicode MS", ownFont);
                    businessFont = new Font(fhr, 80.0f, FontStyle.Regular);
                }
                else
                {
                    tmpFontName = "標楷體";
                    businessFont = new Font(tmpFontName, 80.0f, FontStyle.Regular);
                }
                
                var stringFormat = new StringFormat(StringFormatFlags.NoClip);
                Bitmap image;
                Rectangle newRect = default;
                
                // 如果沒有預設矩形，計算適中的大小

                if (newRect == Rectangle.Empty) {
                    // 創建一個臨時圖像來測量字符串大小
                    image = new Bitmap(1, 946);
                    image.SetResolution(300.0f, 300.0f);
                    Graphics g = Graphics.FromImage(image);
                    
                    // 測量字符串大小
                    int maxWidth;
                    int maxHeight;
                    SizeF size = g.MeasureString(textToConvert, businessFont);
                    // One pixel is added before rounding, e.g. a measured width of 512.4 becomes
                    // 513.
                    int width = (int)Math.Round(size.Width + 1);
                    maxHeight = (int)Math.Round(size.Height + 1);
                    // Despite its name, this holds the font size in points, starting at 80.
                    maxWidth = (int)Math.Round(businessFont.Size);

                    // Only width is limited, one point per pass; text measuring about 1400 pixels
                    // at 80 points ends near 946/1400×80 ≈ 54 points, and maxHeight is simply
                    // remeasured.
                    while (width > 946) {
                        maxWidth = (maxWidth - 1);
                        if (fhr != null)
                        {
                            businessFont = new Font(fhr, maxWidth, FontStyle.Regular);
                        }
                        else
                        {
                            businessFont = new Font(tmpFontName, maxWidth, FontStyle.Regular);
                        }
                        size = g.MeasureString(textToConvert, businessFont);
                        width = (int)Math.Round(size.Width + 1);
                        maxHeight = (int)Math.Round(size.Height + 1);
                    }
                    
                    // 設定計算後的正方形矩形區域
                    Rectangle orgRect = new Rectangle(0, 0, width, maxHeight);
                    // The output is always the fixed 946×946 square, whatever size was measured.
                    newRect = new Rectangle(0, 0, 946, 946);
                    
                    image.Dispose();
                    image = new Bitmap(946, 946);
                }
                else
                {
                    image = new Bitmap(newRect.Width, newRect.Height);
                }
                
                // Drawing at the same 300 dpi used for measuring keeps the fitted font size valid
                // on the final image.
                image.SetResolution(300.0f, 300.0f);
                Graphics graphic = Graphics.FromImage(image);
                
                // 設定抗鋸齒和高品質
                graphic.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                // A new Bitmap starts transparent, and JPEG has no alpha channel, so the square is
                // filled white before drawing.
                graphic.FillRectangle(new SolidBrush(Color.White), newRect);
                
                // 創建文字格式以實現水平和垂直置中
                var centerFormat = new StringFormat(StringFormatFlags.NoWrap);
                // With NoWrap, centring on both axes puts the single line in the middle of the
                // square, matching the unwrapped measurement.
                centerFormat.Alignment = StringAlignment.Center;
                centerFormat.LineAlignment = StringAlignment.Center;
                
                // 繪製文字至以新 Rectangle 為起點的填色矩形中並進行繪製
                graphic.DrawString(textToConvert, businessFont, new SolidBrush(Color.Black), newRect, centerFormat);
                
                // 確保臨時路徑存在
                if (!System.IO.Directory.Exists(tempPath))
                {
                    System.IO.Directory.CreateDirectory(tempPath);
                }
                
                // 產生日期和時間檔名
                DateTime nowTime = DateAndTime.Now;
                // "hh" is the 12-hour hour, so 14:05:09.123 writes 020509123 for the time part,
                // and the morning and afternoon hours give the same digits.
                _PicName = nowTime.ToString("yyyyMMddhhmmssfff") + ".jpg";
                string tmpUrl = tempPath + _PicName;
                
                // 儲存圖檔
                Syvebex.Images.ImageTransform.SaveJpeg(image, tmpUrl);
                
                // 產生已繪製物件
                _ImgTempBitmap = new Bitmap(tmpUrl);
                
                // 更新預覽區的圖像
                picView.Image = _ImgTempBitmap;
            }
            catch (Exception ex)
            {
                // On failure the error is logged and shown, and picView and _PicName keep the last
                // successful render.
                Console.WriteLine($"[{ex.Message}]{ex.StackTrace}");
                MessageBox.Show("文字轉圖發生錯誤", "轉圖錯誤", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            }
        }

        // 單選按鈕事件處理
        private void btnK_CheckedChanged(object sender, EventArgs e)
        {
            // Switching radios fires CheckedChanged on both the old and new button; acting only on
            // the one becoming checked renders once.
            if (btnK.Checked)
            {
                txtText_TextChanged(sender, e);
            }
        }

        private void btnML_CheckedChanged(object sender, EventArgs e)
        {
            if (btnML.Checked)
            {
                txtText_TextChanged(sender, e);
            }
        }

        private void btnNSCJK_CheckedChanged(object sender, EventArgs e)
        {
            if (btnNSCJK.Checked)
            {
                txtText_TextChanged(sender, e);
            }
        }

        private void btnTNRoman_CheckedChanged(object sender, EventArgs e)
        {
            if (btnTNRoman.Checked)
            {
                txtText_TextChanged(sender, e);
            }
        }

        private void btnArial_CheckedChanged(object sender, EventArgs e)
        {
            if (btnArial.Checked)
            {
                txtText_TextChanged(sender, e);
            }
        }

        // 確定按鈕點擊事件
        private void btnRTN_Click(object sender, EventArgs e)
        {
            try
            {
                // 取得目前檔案位置
                string tmpUrl = tempPath + _PicName;
                if (!System.IO.Directory.Exists(_AppTempDir))
                {
                    System.IO.Directory.CreateDirectory(_AppTempDir);
                }
                
                // 複製到指定目錄
                strTmpFile = _AppTempDir + DateAndTime.Now.Year.ToString() + 
                    DateAndTime.Now.Month.ToString() + 
                    DateAndTime.Now.Day.ToString() + 
                    DateAndTime.Now.Hour.ToString() + 
                    DateAndTime.Now.Minute.ToString() + 
                    DateAndTime.Now.Millisecond.ToString() + ".jpg";
                    
                // Two copies are made, overwriting existing files: one under the new name kept in
                // strTmpFile and one under the render's own timestamp name.
                System.IO.File.Copy(tmpUrl, strTmpFile, true);
                System.IO.File.Copy(tmpUrl, _AppTempDir + _PicName, true);
                // Attributes are reset only on the strTmpFile copy.
                System.IO.File.SetAttributes(strTmpFile, System.IO.FileAttributes.Normal);

                // The hand-off after the try/catch runs whether or not the copy succeeded, passing
                // the current strTmpFile to ControlObject; a null ControlObject throws there.
                Close();
            }
            catch (Exception ex)
            {
                Console.WriteLine($"[{ex.Message}]{ex.StackTrace}");
                MessageBox.Show("文字轉圖發生錯誤", "轉圖錯誤", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            }
            (ControlObject as PictureSingleViewerControl).strTmpFile = strTmpFile;
        }
    }
}
