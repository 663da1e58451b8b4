/*
 * Takes a web address and a PDF save path from this form, checks them, and hands the conversion to
 * Form2 while disabling this form. The Browse button fills the path from the save dialog. The
 * Convert button validates both inputs and calls startDownload, which cuts the bare file name out
 * of the path. Each failed check throws an exception whose message is a code, and the catch block
 * turns that code into a warning box.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace HTML2PDF
{
    public partial class Form1 : Form
    {
        public Form1()
        {
            pdfFileLocation = string.Empty;
            url = string.Empty;
            p = new Process();
            fileName = string.Empty;
            InitializeComponent();
        }

        private Process p { get; set; }

        private void Button1_Click(object sender, EventArgs e)
        {
            // FileName is read whatever the dialog returns, so cancelling copies its current value
            // (empty at first) into the box.
            SaveFileDialog1.ShowDialog();
            pdfFileLocation = SaveFileDialog1.FileName;
            TextBox2.Text = pdfFileLocation;
        }

        private void Button2_Click(object sender, EventArgs e)
        {

            int statusCode = 0;

            try
            {

                url = TextBox1.Text;
                if (url.ToLower().StartsWith("http://") | url.ToLower().StartsWith("https://") | url.ToLower().StartsWith("file:///"))
                    statusCode = 1;
                else
                {
                    throw new System.Exception("0");
                }

                if (TextBox2.Text.Length == 0)
                    throw new System.Exception("1");

                // Compares the folder part (everything before the last backslash) with the startup
                // folder, ignoring case. A path with no backslash makes Substring throw, which
                // ends in the generic warning.
                if (Operators.CompareString(TextBox2.Text.Substring(0, TextBox2.Text.LastIndexOf(@"\")).ToLower(), Application.StartupPath.ToLower(), false) == 0)
                    throw new System.Exception("2");

                pdfFileLocation = TextBox2.Text;
                statusCode = 1;

                if ((statusCode == 1))
                {
                    startDownload();
                }                

            }
            catch (System.Exception ex)
            {

                // Codes "1", "2" and "0" get specific warnings. Any other exception, including
                // ones raised inside startDownload, gets the network/URL message.
                if (Operators.CompareString(ex.Message, "1", false) == 0)
                    Interaction.MsgBox("Invalid save location provided!", MsgBoxStyle.OkOnly, "Warning!");
                else if (Operators.CompareString(ex.Message, "2", false) == 0)
                    Interaction.MsgBox("Cannot create file within installation directory! Please re-enter a new path.", MsgBoxStyle.OkOnly, "Warning!");
                else if (Operators.CompareString(ex.Message, "0", false) == 0)
                    Interaction.MsgBox("Invalid URL provided!", MsgBoxStyle.OkOnly, "Warning!");
                else
                    Interaction.MsgBox("Unable to convert Webpage to PDF due to a network failure or the URL is improper", MsgBoxStyle.OkOnly, "Warning!");
            }
        }

        public void startDownload()
        {
            // Takes the text after the last backslash, e.g. "C:\out\page.pdf": the index is 6, so
            // Substring(7, 15-6-1=8) gives "page.pdf".
            string _fileName = checked(pdfFileLocation.Substring(pdfFileLocation.LastIndexOf(@"\") + 1, pdfFileLocation.Length - pdfFileLocation.LastIndexOf(@"\") - 1));

            fileName = _fileName;

            // Blocks input on this form while Form2 is shown.
            Enabled = false;
            HTML2PDF.My.MyProject.Forms.Form2.startDownload(pdfFileLocation, fileName, url);
            HTML2PDF.My.MyProject.Forms.Form2.Visible = true;
        }

        private void LinkLabel1_LinkClicked(object sender, global::System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            Process.Start("xdg-open", "\"http://www.bluefield.example\"");
        }

        private string pdfFileLocation, url;
        private string fileName;

    }

}
