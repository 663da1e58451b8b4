/*
 * Validates trademark drawings and specification figures against image rules, working either from
 * a pair of XML strings or from a list of file paths. The rules are RGB rather than CMYK, at least
 * 300 dpi on both axes, and JPEG or TIFF encoding; trademark drawings also need 591 to 947 pixel
 * sides and a square shape. Each public check loops over its images and appends a tag to the
 * image's display name for every rule broken. getHtmlRowText turns each changed name into an HTML
 * table row, and also records a plain-text message and the image path in instance fields that the
 * Word add-in dialog reads. If any image fails, the rows are merged into the Msg resource template
 * and ShowFmDrawingsValid starts on a separate STA thread, while the check returns false at once
 * without waiting for the dialog.
 */
using HtmlAgilityPack;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using log4net;
using DalvaTec.Html2Pdf;
using WinDrawingsValid407;

namespace DalvaTec.VerifyTool
{
    public class ImageCheck
    {
        /// <summary>
        /// Shared log4net logger named AppLogger; PicCheck writes image decode failures here.
        /// </summary>
        private static readonly ILog _logger = LogManager.GetLogger("AppLogger");

        /// <summary>
        /// Path of the image in the most recent row built by getHtmlRowText; the Word add-in dialog
        /// receives it as its file.
        /// </summary>
        private String fileName;
        /// <summary>
        /// Plain-text copy of every row message, each followed by an extra newline; nothing in this
        /// class clears it, so messages from earlier checks on the same instance remain in it.
        /// </summary>
        StringBuilder sbFor407_Text = new StringBuilder();
        /// <summary>
        /// Filled HTML report for FmDrawingsValid; it is set just before the dialog thread starts
        /// and reset to empty after the dialog closes.
        /// </summary>
        private String htmlValidTxt = "";

        /// <summary>
        /// 圖存檢查(圖樣)
        /// </summary>
        /// <param name="xml"></param>標商XML字串
        /// <param name="imagesXml"></param>圖存XML字串
        /// <returns></returns>
        public bool ProTrademarkDrawings(String xml, String imagesXml)
        {
            bool flag = true;
            // Missing input on either side counts as a pass, so an empty string returns true
            // without opening any dialog.
            if (string.IsNullOrEmpty(xml) || string.IsNullOrEmpty(imagesXml)) return flag;
            StringBuilder sbHtml = new StringBuilder();

            XmlDocument xmlDoc = new XmlDocument();
            // LoadXml throws XmlException on malformed input; nothing here catches it, so it
            // reaches the caller.
            xmlDoc.LoadXml(xml);
            //包含所有tag的根節點
            XmlElement root = xmlDoc.DocumentElement;

            XmlDocument xmlDocImage = new XmlDocument();
            xmlDocImage.LoadXml(imagesXml);
            //獲取XML根節點
            XmlElement rootImages = xmlDocImage.DocumentElement;
            String xpath = @"//image";
            // Every image element anywhere in the image XML is checked, whatever its nesting.
            XmlNodeList imageNodeList = xmlDocImage.SelectNodes(xpath);

            ImageFormat format = ImageFormat.Jpeg;
            foreach (XmlNode imgImageNode in imageNodeList)
            {
                String fileName = imgImageNode.Attributes["fileName"].Value;
                String src = imgImageNode.Attributes["src"].Value;
                // fileTitle is the name without its last extension; a name with no dot gives
                // LastIndexOf -1, and Substring then throws.
                String fileTitle = fileName.Substring(0, fileName.LastIndexOf("."));
                // Splitting the source path on the title separates folder and extension: src
                // C:\doc_files\image002.jpg with title image002 gives [C:\doc_files\, .jpg], while
                // a title missing from src, or ending it, leaves a single piece.
                String[] picSourcePathArray = src.Split(new string[] { fileTitle }, StringSplitOptions.RemoveEmptyEntries);

                String dir = String.Empty;
                if (picSourcePathArray.Length == 1)
                    dir = picSourcePathArray[0].ToString();
                else
                    dir = picSourcePathArray[0].ToString() + "image002.jpg";

                // Finds the main XML's img whose file attribute matches; if one is found, the
                // parent's orgName is shown and tested instead of the stored name. The name is
                // placed in the XPath as is, so a name containing a single quote makes
                // SelectSingleNode throw.
                XmlNode oNode = root.SelectSingleNode("//img[@file='" + fileName + "']");
                if (oNode != null)
                    fileName = oNode.ParentNode.Attributes["orgName"].InnerText;

                XmlNode imgObj = imgImageNode;
                if (imgObj != null)
                {
                    // IsCheckReason returns false only for the facts-and-reasons attachment of
                    // objection, assessment or cancellation filings, and such images are skipped
                    // entirely.
                    if (IsCheckReason(root, fileName))
                    {
                        // Each broken rule appends a tag to fileName; comparing against this copy
                        // later tells whether a row must be reported.
                        String fileOldName = fileName;
                        // .emz sources are tagged as non-JPG without decoding the image data.
                        if (src.IndexOf(".emz") > -1)
                        {
                            fileName += "<br/>[非JPG格式] ";
                            flag = false;
                            if (!fileOldName.Equals(fileName))
                                sbHtml.AppendLine(getHtmlRowText(fileName, src));
                        }
                        else
                        {
                            // The element's text is the Base64 image; invalid Base64 makes
                            // FromBase64String throw FormatException, which leaves this method.
                            byte[] bt = System.Convert.FromBase64String(imgObj.InnerText);
                            MemoryStream memo = new MemoryStream(bt);
                            try
                            {
                                // PicCheck returns null after logging when the data cannot be
                                // decoded; the later checks read imgData directly, so on null they
                                // throw and the exception reaches the caller once the finally
                                // block has disposed memo.
                                Image imgData = PicCheck(memo, fileName);
                                // The file on disk at src is opened separately and supplies the
                                // property items for the colour check, while the decoded Base64
                                // copy supplies size, resolution and format.
                                Bitmap bitmap = new Bitmap(src);

                                // The square test applies only to the listed root element names,
                                // and only when the image node's XML mentions .jpg or .jpeg.
                                if (FormNameAndPic(root.Name, imgImageNode))
                                {
                                    String[] files = null;
                                    // With one piece, that piece is the whole path; with two, the
                                    // folder is searched for title plus extension, e.g. image002 +
                                    // .jpg in C:\doc_files\, and the first match is used, so an
                                    // empty result makes files[0] throw.
                                    if (picSourcePathArray.Length == 1)
                                        files = new[] { picSourcePathArray[0].ToString() };
                                    else
                                        files = Directory.GetFiles(picSourcePathArray[0].ToString(), fileTitle + picSourcePathArray[1].ToString());
                                    Bitmap rawImgFile = new Bitmap(files[0]);
                                    // The raw file's physical height and width are compared
                                    // through their string forms.
                                    float htmpValue = rawImgFile.PhysicalDimension.Height;
                                    string hightMinPic = htmpValue.ToString();
                                    string widthMinPic = rawImgFile.PhysicalDimension.Width.ToString();

                                    // The image fails if either the decoded image or the raw file
                                    // is not square.
                                    if (imgData.Width != imgData.Height || hightMinPic != widthMinPic)
                                    {
                                        fileName += "<br/>[圖片必須正方形] ";
                                        flag = false;
                                    }
                                    rawImgFile.Dispose();
                                }

                                EncodingInfo[] encodings = Encoding.GetEncodings();
                                // When the disk file has property item 34675, its bytes are read
                                // in the system default encoding and searched for the text CMYK.
                                if (Array.IndexOf(bitmap.PropertyIdList, 34675)>-1)
                                {
                                    String ss = System.Text.Encoding.Default.GetString(bitmap.GetPropertyItem(34675).Value);
                                    if (ss.IndexOf("CMYK") >-1)
                                    {
                                        fileName += "<br/>[非RGB格式]"; ;
                                        flag = false;
                                    }
                                }


                                // A resolution below 300 dpi on either axis fails, so a 72 dpi
                                // image fails on both.
                                if (imgData.HorizontalResolution < 300 || imgData.VerticalResolution < 300)
                                {
                                    fileName += "<br/>[解析度未達300dpi] ";
                                    flag = false;
                                }
                                String imgP = imgData.RawFormat.Guid.ToString();
                                // Formats are compared by GUID and only JPEG and TIFF pass, though
                                // a failure is tagged non-JPG either way.
                                if ((!imgP.Equals(ImageFormat.Jpeg.Guid.ToString())) && (!imgP.Equals(ImageFormat.Tiff.Guid.ToString())))
                                {
                                    fileName += "<br/>[非JPG格式]"; ;
                                    flag = false;
                                }
                                // Both sides must lie between 591 and 947 pixels inclusive; at 300
                                // dpi, 591 px is 591/300 = 1.97 in ≈ 5.0 cm and 947 px ≈ 8.0 cm,
                                // the range the tag names. An 800×600 image passes and a 1000×1000
                                // one fails.
                                if (imgData.Width >= 591 && imgData.Width <= 947 && imgData.Height >= 591 && imgData.Height <= 947)
                                {
                                    // skip
                                }
                                else
                                {
                                    fileName += "<br/>[長寬必須為5公分~8公分] ";
                                    flag = false;
                                }
                                // Only images that gained at least one tag produce a row, so
                                // passing images do not appear in the report.
                                if (!fileOldName.Equals(fileName))
                                    sbHtml.AppendLine(getHtmlRowText(fileName, src));

                                bitmap.Dispose();
                                imgData.Dispose();
                                memo.Close();
                            }
                            finally
                            {
                                if (memo != null)
                                    memo.Dispose();
                            }
                        }
                    }
                }
            }

            // The dialog runs on its own STA thread, as WinForms dialogs require, and this method
            // returns before the user closes it.
            if (!flag)
            {
                // The @row@ token in the Msg resource is replaced by all the collected rows.
                htmlValidTxt = Properties.Resources.Msg.Replace("@row@", sbHtml.ToString());
                Thread NewThread = new Thread(new ThreadStart(ShowFmDrawingsValid));
                NewThread.SetApartmentState(ApartmentState.STA);
                NewThread.Start();
            }
            return flag;
        }

        /// <summary>
        /// 異議、評定、廢止案件之「事實及理由」附件不需檢查
        /// </summary>
        /// <param name="root"></param>XmlElement根結點
        /// <param name="name"></param>附件名稱
        /// <returns></returns> 布林值 false or true
        private bool IsCheckReason(XmlElement root, String name)
        {
            // Returns true for every name except the facts-and-reasons attachment, which returns
            // false as soon as any of the three filing elements exists.
            bool flag = true;
            List<String> list = new List<string>() {
                "objection-trademark-application",
                "assessment-trademark-application",
                "cancel-trademark-application"
            };

            if (name.Equals("事實及理由"))
            {
                foreach (String o in list)
                {
                    // The //name query searches the whole document, not only the children of root.
                    if (root.SelectNodes("//" + o).Count > 0)
                    {
                        return false;
                    }
                }
            }
            return flag;
        }

        /// <summary>
        /// 【格式化檔差異化】格式化檔都是jpg或jpeg
        /// </summary>
        /// <param name="Name">格式化檔根結點名稱</param>
        /// <param name="imgNode">圖存XML</param>
        /// <returns></returns>
        private bool FormNameAndPic(String Name, XmlNode imgNode)
        {
            // The root element name must match one of these exactly; case and any namespace prefix
            // count.
            if (Name == "three-d-collective-trademark" ||
                Name == "three-d-mark-application" ||
                Name == "three-d-certification-mark" ||
                Name == "three-d-collective-membership-mark" ||
                Name == "hologram-trademark-application" ||
                Name == "motion-marks-application" ||
                Name == "trademark-simple-B" ||
                Name == "trademark-application" ||
                Name == "objection-trademark-application" ||
                Name == "assessment-trademark-application" ||
                Name == "cancel-trademark-application" ||
                Name == "cancel-trademark-application" ||
                Name == "certification-mark" ||
                Name == "collective-membership-mark" ||
                Name == "collective-trademark" ||
                Name == "color-certification-mark" ||
                Name == "color-collective-membership-mark" ||
                Name == "color-collective-trademark" ||
                Name == "color-mark-application" ||
                Name == "others-mark-application" ||
                Name == "sound-certification-mark" ||
                Name == "sound-collective-membership-mark" ||
                Name == "sound-collective-trademark" ||
                Name == "sound-mark-application")
            {
                // This is a substring search over the node's whole XML, attributes included, so
                // .jpg inside a src path also matches, while .JPG does not.
                if (imgNode.OuterXml.IndexOf(".jpg") > -1 || imgNode.OuterXml.IndexOf(".jpeg") > -1)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// 讀取圖存影像，讀取失敗時記錄錯誤
        /// </summary>
        /// <param name="memo"></param>
        /// <param name="imgName"></param>
        /// <returns></returns> Image
        private Image PicCheck(MemoryStream memo, string imgName)
        {
            Image imgData = null;
            try
            {
                // Image.FromStream keeps reading from memo, so the stream must stay open until the
                // returned image is disposed; the caller disposes both afterwards.
                imgData = System.Drawing.Image.FromStream(memo);
            }
            catch (System.Exception e)
            {
                // Only the image name and the stack trace are logged, not the exception message.
                _logger.Error(string.Format("Error_CheckTMarkPic：【{0}】{1}", imgName, e.StackTrace));
            }
            return imgData;
        }

        /// <summary>
        /// 圖存檢驗(圖樣):【版本:2022格化檔】
        /// </summary>
        /// <param name="imgList">指圖存清單</param>
        /// <returns>True or False</returns>
        public bool ProTrademarkDrawings(List<string> imgList)
        {
            bool flag = true;

            StringBuilder sbHtml = new StringBuilder();

            ImageFormat format = ImageFormat.Jpeg;

            foreach (string file in imgList)
            {
                FileInfo fi = new FileInfo(file);
                // Paths that do not exist are skipped without notice and count as passing.
                if (fi.Exists)
                {
                    // The report labels each file by its name without the folder, while the row's
                    // preview uses the full path.
                    string fileName = fi.Name;
                    String fileOldName = fileName;
                    byte[] bt = File.ReadAllBytes(file);
                    MemoryStream memo = new MemoryStream(bt);
                    try
                    {
                        // Unlike the XML variant, any exception while decoding or checking a file
                        // is caught and tagged as an image format error, so one bad file does not
                        // stop the loop.
                        try
                        {
                            Image imgData = System.Drawing.Image.FromStream(memo);
                            Bitmap m = new Bitmap(file);

                            EncodingInfo[] encodings = Encoding.GetEncodings();
                            if (Array.IndexOf(m.PropertyIdList, 34675) > -1)
                            {
                                String ss = System.Text.Encoding.Default.GetString(m.GetPropertyItem(34675).Value);
                                if (ss.IndexOf("CMYK") > -1)
                                {
                                    fileName += "<br/>[非RGB格式]"; ;
                                    flag = false;
                                }
                            }
                            if (imgData.HorizontalResolution < 300 || imgData.VerticalResolution < 300)
                            {
                                fileName += "<br/>[解析度未達300dpi] ";
                                flag = false;
                            }

                            String imgP = imgData.RawFormat.Guid.ToString();
                            if ((!imgP.Equals(ImageFormat.Jpeg.Guid.ToString())) && (!imgP.Equals(ImageFormat.Tiff.Guid.ToString())))
                            {
                                fileName += "<br/>[非JPG格式]"; ;
                                flag = false;
                            }
                            if (imgData.Width >= 591 && imgData.Width <= 947 && imgData.Height >= 591 && imgData.Height <= 947)
                            {
                                // skip
                            }
                            else
                            {
                                fileName += "<br/>[長寬必須為5公分~8公分] ";
                                flag = false;
                            }
                            // Squareness is checked for every file here, with no root-name or
                            // raw-file condition.
                            if (imgData.Width != imgData.Height)
                            {
                                fileName += "<br/>[圖片必須正方形] ";
                                flag = false;
                            }
                            m.Dispose();
                            imgData.Dispose();
                        }
                        catch
                        {
                            fileName += "<br/>[圖片格式錯] ";
                            flag = false;
                        }
                        if (!fileOldName.Equals(fileName))
                            sbHtml.AppendLine(getHtmlRowText(fileName, fi.FullName));

                        memo.Close();
                    }
                    finally
                    {
                        if (memo != null)
                            memo.Dispose();
                    }
                }
            }

            // Reports failures the same way as the XML variant, on an STA thread the caller does
            // not wait for.
            if (!flag)
            {
                htmlValidTxt = Properties.Resources.Msg.Replace("@row@", sbHtml.ToString());
                Thread NewThread = new Thread(new ThreadStart(ShowFmDrawingsValid));
                NewThread.SetApartmentState(ApartmentState.STA);
                NewThread.Start();
            }
            return flag;
        }

        /// <summary>
        /// 圖說圖檢查(圖說)：【版本:2022格化檔】
        /// </summary>
        /// <param name="xml"></param>
        /// <param name="imagesXml"></param>
        /// <returns></returns>
        public bool ProSpecificationDrawings(String xml, String imagesXml)
        {
            bool flag = true;

            if (string.IsNullOrEmpty(xml) || string.IsNullOrEmpty(imagesXml)) return flag;
            StringBuilder sbHtml = new StringBuilder();

            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            //包含所有tag的根節點
            XmlElement root = doc.DocumentElement;

            XmlDocument xmlDocImage = new XmlDocument();
            xmlDocImage.LoadXml(imagesXml);
            //獲取XML根節點
            XmlElement rootImages = xmlDocImage.DocumentElement;
            String xpath = @"//figure/img";
            // The loop is driven by figure images in the main XML, the reverse of
            // ProTrademarkDrawings, and each figure is matched to the image XML by fileName.
            XmlNodeList figList = root.SelectNodes(xpath);

            ImageFormat format = ImageFormat.Jpeg;
            foreach (XmlNode fig in figList)
            {
                // The parent's figure-labels value becomes the row label; a figure without that
                // attribute throws NullReferenceException.
                String legal = fig.ParentNode.Attributes["figure-labels"].Value;
                String src = fig.Attributes["file"].Value;
                String imgPath = "//image[@fileName='" + src + "']";
                XmlNode imgImageNode = rootImages.SelectSingleNode(imgPath);
                // Figures with no matching image element are skipped and count as passing.
                if (imgImageNode != null)
                {

                    String fileOldName = legal;
                    String image_src = imgImageNode.Attributes["src"].Value;
                    // Base64 is decoded before the extension filter, so even skipped formats must
                    // hold valid Base64.
                    byte[] bt = System.Convert.FromBase64String(imgImageNode.InnerText);
                    // wmz, emz, gif and png figures get no check and no row; the test is
                    // case-sensitive and looks at the file attribute.
                    if ((!src.EndsWith(".wmz")) && (!src.EndsWith(".emz")) && (!src.EndsWith(".gif")) && (!src.EndsWith(".png")))
                    {
                        MemoryStream memo = new MemoryStream(bt);
                        try
                        {
                            // Figures are checked only for colour mode, resolution and encoding;
                            // no size or squareness rule applies.
                            Image imgData = System.Drawing.Image.FromStream(memo);
                            ImageFlags flags = (ImageFlags)Enum.Parse(typeof(ImageFlags), imgData.Flags.ToString());
                            PixelFormat pixelFormat = imgData.PixelFormat;
                            Bitmap bitmap = new Bitmap(image_src);

                            EncodingInfo[] encodings = Encoding.GetEncodings();
                            if (Array.IndexOf(bitmap.PropertyIdList, 34675) > -1)
                            {
                                string ss = System.Text.Encoding.Default.GetString(bitmap.GetPropertyItem(34675).Value);
                                if (ss.IndexOf("CMYK") > -1)
                                {
                                    legal += "<br/>[非RGB格式]"; ;
                                    flag = false;
                                }
                            }
                            if (imgData.HorizontalResolution < 300 || imgData.VerticalResolution < 300)
                            {
                                legal += "<br/>[長寬未達300dpi] ";
                                flag = false;
                            }

                            String imgP = imgData.RawFormat.Guid.ToString();
                            if ((!imgP.Equals(ImageFormat.Jpeg.Guid.ToString())) && (!imgP.Equals(ImageFormat.Tiff.Guid.ToString())))
                            {
                                legal += "<br/>[非JPG格式]"; ;
                                flag = false;
                            }

                            if (!fileOldName.Equals(legal))
                                sbHtml.AppendLine(getHtmlRowText(legal, image_src));

                            memo.Close();
                        }
                        finally
                        {
                            if (memo != null)
                                memo.Dispose();
                        }
                    }
                }
            }

            // Two collect-and-finalize passes release the Image and Bitmap objects left over from
            // the loop, the second freeing what the first pass's finalizers made collectible; a
            // Bitmap built from a path keeps its file locked until then.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
            GC.WaitForPendingFinalizers();

            if (!flag)
            {
                htmlValidTxt = Properties.Resources.Msg.Replace("@row@", sbHtml.ToString());
                Thread NewThread = new Thread(new ThreadStart(ShowFmDrawingsValid));
                NewThread.SetApartmentState(ApartmentState.STA);
                NewThread.Start();
            }
            return flag;
        }

        /// <summary>
        /// 圖說 圖檢查列表：【版本:2022格化檔】
        /// </summary>
        /// <param name="imgList"></param>
        /// <returns></returns>
        public bool ProSpecificationDrawings(List<string> imgList)
        {
            bool flag = true;

            StringBuilder sbHtml = new StringBuilder();
            foreach (String imagePath in imgList)
            {
                FileInfo fi = new FileInfo(imagePath);
                if (fi.Exists)
                {
                    string fileName = fi.Name;
                    string fileOldName = fileName;
                    byte[] bt = File.ReadAllBytes(imagePath);
                    // Uses the same extension filter as the XML variant, applied here to the file
                    // name.
                    if ((!fileName.EndsWith(".wmz")) && (!fileName.EndsWith(".emz")) && (!fileName.EndsWith(".gif")) && (!fileName.EndsWith(".png")))
                    {
                        MemoryStream memo = new MemoryStream(bt);
                        try
                        {
                            // Decode or check errors are caught per file and tagged as an image
                            // format error.
                            try
                            {
                                Image imgData = System.Drawing.Image.FromStream(memo);
                                ImageFlags flags = (ImageFlags)Enum.Parse(typeof(ImageFlags), imgData.Flags.ToString());
                                Bitmap bitmap = new Bitmap(imagePath);

                                EncodingInfo[] encodings = Encoding.GetEncodings();
                                if (Array.IndexOf(bitmap.PropertyIdList, 34675) > -1)
                                {
                                    string ss = System.Text.Encoding.Default.GetString(bitmap.GetPropertyItem(34675).Value);
                                    if (ss.IndexOf("CMYK") > -1)
                                    {
                                        fileName += "<br/>[非RGB格式]"; ;
                                        flag = false;
                                    }
                                }
                                if (imgData.HorizontalResolution < 300 || imgData.VerticalResolution < 300)
                                {
                                    fileName += "<br/>[長寬未達300dpi] ";
                                    flag = false;
                                }

                                String imgP = imgData.RawFormat.Guid.ToString();
                                if ((!imgP.Equals(ImageFormat.Jpeg.Guid.ToString())) && (!imgP.Equals(ImageFormat.Tiff.Guid.ToString())))
                                {
                                    fileName += "<br/>[非JPG格式]"; ;
                                    flag = false;
                                }
                                bitmap.Dispose();
                                imgData.Dispose();

                            }
                            catch
                            {
                                fileName += "<br/>[圖片格式錯] ";
                                flag = false;
                            }
                            if (!fileOldName.Equals(fileName))
                                sbHtml.AppendLine(getHtmlRowText(fileName, imagePath));

                            memo.Close();
                        }
                        finally
                        {
                            if (memo != null)
                                memo.Dispose();
                        }
                    }
                }
            }

            if (!flag)
            {
                htmlValidTxt = Properties.Resources.Msg.Replace("@row@", sbHtml.ToString());
                Thread NewThread = new Thread(new ThreadStart(ShowFmDrawingsValid));
                NewThread.SetApartmentState(ApartmentState.STA);
                NewThread.Start();
            }
            return flag;
        }

        /// <summary>
        /// Runs on the thread a check starts and blocks there until the dialog closes. In the Word
        /// add-in, the WinDrawingsValid407 window gets the last reported image path and the
        /// plain-text messages; otherwise FmDrawingsValid gets the HTML report.
        /// </summary>
        public void ShowFmDrawingsValid()
        {
            if (Global.isWordAddIn) //Word用要以Win形成出現
            {
                WinDrawingsValid407.WinDrawingsValid407 fm = new WinDrawingsValid407.WinDrawingsValid407();
                fm.file = this.fileName;
                fm.html = sbFor407_Text;
                fm.ShowDialog();
            }
            else
            {
                FmDrawingsValid fm = new FmDrawingsValid(htmlValidTxt);
                fm.ShowDialog();
            }
            // The report is cleared only after the dialog closes, so it stays available while the
            // dialog is shown.
            htmlValidTxt = "";
        }

        /// <summary>
        /// Builds one two-cell table row holding the tagged message and a 200×200 preview of
        /// imgsrc; as side effects it appends the message to sbFor407_Text and stores imgsrc in the
        /// fileName field. msg and imgsrc are inserted without HTML encoding, so the &lt;br/&gt;
        /// tags in msg render as line breaks.
        /// </summary>
        private String getHtmlRowText(String msg, String imgsrc)
        {
            StringBuilder sbRow = new StringBuilder();
            sbFor407_Text.AppendLine(msg + "\n");
            this.fileName = imgsrc;
            sbRow.AppendLine("<tr><td>" + msg + " &nbsp;</td>");
            sbRow.AppendLine("<td><img src=\"" + imgsrc + "\" alt=\"" + imgsrc + "\" width=\"200px\" height=\"200px\" />&nbsp;</td></tr>");
            return sbRow.ToString();
        }
    }
}
