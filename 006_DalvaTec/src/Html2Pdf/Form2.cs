/*
 * Runs one page conversion off the UI thread. startDownload stores the path, file name and URL,
 * then starts the worker. DoWork reads those fields, downloads the page and hands it to
 * Html2PdfParser. The completion handler hides the window and re-enables Form1 whether or not the
 * conversion succeeded.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Windows.Forms;
using DalvaTec.Html2Pdf;

namespace HTML2PDF
{
    /// <summary>
    /// Progress window of Form1: fetches the page, writes the PDF through Html2PdfParser on a
    /// worker thread, then hides itself and re-enables Form1.
    /// </summary>
    public partial class Form2 : Form
    {
        public Form2()
        {
            InitializeComponent();
        }

        /// <summary>
        /// These are written by startDownload before the worker starts, and are read only by
        /// DoWork.
        /// </summary>
        private string pdfPath, fileName, url;

        public void startDownload(string pdfPath, string fileName, string url)
        {
            this.pdfPath = pdfPath;
            this.fileName = fileName;
            this.url = url;
            Label1.Text = "Converting " + url + " ...";
            // RunWorkerAsync throws InvalidOperationException if the worker is still busy with an
            // earlier conversion.
            BackgroundWorker1.RunWorkerAsync();
        }

        private void BackgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            // The fetched page goes to the temp folder and is rendered from there to pdfPath.
            string htmlPath = Path.Combine(Path.GetTempPath(), Path.GetFileNameWithoutExtension(fileName) + ".htm");
            using (WebClient client = new WebClient())
            {
                // For example, a fileName of "report.pdf" saves the page in the temp folder as
                // "report.htm". Any exception from the download or the PDF step leaves DoWork and
                // arrives in e.Error.
                client.DownloadFile(url, htmlPath);
            }
            new Html2PdfParser(pdfPath, htmlPath, fileName).EvoHTML2PDF();
        }

        private void BackgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            Visible = false;
            // The same warning appears whatever failed, including errors raised while writing the
            // PDF.
            if (e.Error != null)
                MessageBox.Show("Unable to convert Webpage to PDF due to a network failure or the URL is improper", "Warning!");
            HTML2PDF.My.MyProject.Forms.Form1.Enabled = true;
        }

        private void InitializeComponent()
        {
            this.Label1 = new global::System.Windows.Forms.Label();
            this.ProgressBar1 = new global::System.Windows.Forms.ProgressBar();
            this.BackgroundWorker1 = new global::System.ComponentModel.BackgroundWorker();
            this.BackgroundWorker1.DoWork += new global::System.ComponentModel.DoWorkEventHandler(this.BackgroundWorker1_DoWork);
            this.BackgroundWorker1.RunWorkerCompleted += new global::System.ComponentModel.RunWorkerCompletedEventHandler(this.BackgroundWorker1_RunWorkerCompleted);
            this.SuspendLayout();
            //
            //Label1
            //
            this.Label1.AutoEllipsis = true;
            this.Label1.Location = new global::System.Drawing.Point(12, 15);
            this.Label1.Name = "Label1";
            this.Label1.Size = new global::System.Drawing.Size(360, 20);
            //
            //ProgressBar1
            //
            this.ProgressBar1.Location = new global::System.Drawing.Point(12, 45);
            this.ProgressBar1.Name = "ProgressBar1";
            this.ProgressBar1.Size = new global::System.Drawing.Size(360, 23);
            this.ProgressBar1.Style = global::System.Windows.Forms.ProgressBarStyle.Marquee;
            //
            //Form2
            //
            this.BackColor = global::System.Drawing.Color.Beige;
            this.ClientSize = new global::System.Drawing.Size(384, 85);
            this.ControlBox = false;
            this.Controls.Add(this.ProgressBar1);
            this.Controls.Add(this.Label1);
            this.FormBorderStyle = global::System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "Form2";
            this.StartPosition = global::System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "HTML2PDF Converter";
            this.ResumeLayout(false);
        }

        internal global::System.Windows.Forms.Label Label1;
        internal global::System.Windows.Forms.ProgressBar ProgressBar1;
        internal global::System.ComponentModel.BackgroundWorker BackgroundWorker1;
    }
}
