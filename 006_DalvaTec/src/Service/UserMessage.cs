/*
 * Holds one user-facing message as text fragments paired by index with colors, plus a bracketed
 * code, a reference id and an optional link, and renders it either into a RichTextBox with a color
 * per fragment or as one plain string. The displayMsg flag gates every rendering path, and
 * showMsgCode decides whether the bracketed code is appended. showMsgInBox reads color[i] for each
 * text index when colors are set, so a color array must be at least as long as the text array.
 */
using System.Drawing;
using System.Windows.Forms;

using DalvaTec.Html2Pdf;

namespace DalvaTec.Service
{
    public class UserMessage
    {
        /// <summary>
        /// Message fragments, rendered in order; each index pairs with the same index in color.
        /// </summary>
        private string[] msgText;
        private string msgCode;
        /// <summary>
        /// Bracketed form of msgCode built by setMsgCode; it stays null until setMsgCode is called.
        /// </summary>
        private string msgCodeText;
        private string refId;
        private Color[] color;
        public string MsgUrl;
        public string MsgUrlText;
        private bool displayMsg;
        private bool showMsgCode;
        public bool ShowUrl;
        public LinkLabel SetLink;

        public void setMsgTexts(string[] msgText)
        {
            this.msgText = msgText;
        }

        public string[] getMsgTexts()
        {
            // An empty array rather than null lets callers loop without a null check.
            if (msgText != null)
            {
                return msgText;
            }
            else
            {
                return new string[0];
            }

        }

        public string getMsgText()
        {
            // Only the first fragment is used, followed by the code when it is shown; e.g. texts
            // {"Saved", "ok"}, code "E01" and showMsgCode true give "Saved[E01]". With no texts
            // the bracketed code is returned even when showMsgCode is false.
            if (displayMsg)
            {
                if (msgText != null && msgText.Length > 0)
                {
                    return msgText[0] + getMsgCodeText();
                }
                else
                {
                    return msgCodeText;
                }

            }
            return "";
        }

        public void setMsgCode(string msgCode)
        {
            this.msgCode = msgCode;
            // A null code yields "[]" because string concatenation treats null as empty.
            msgCodeText = "[" + msgCode + "]";
        }

        private string getMsgCodeText()
        {
            if (!showMsgCode)
            {
                return "";
            }
            return msgCodeText;
        }

        public string getMsgCode()
        {
            return msgCode;
        }

        public void setRefId(string refId)
        {
            this.refId = refId;
        }

        public string getRefId()
        {
            if (refId != null)
            {
                return refId;
            }
            else
            {
                return "";
            }

        }

        public void setColor(string[] color)
        {
            // The result has one entry per input name; a null array throws here.
            this.color = new Color[color.Length];
            for (int i = 0; i < color.Length; i++)
            {
                string s = color[i];
                if ("Black".Equals(s, System.StringComparison.OrdinalIgnoreCase))
                {
                    this.color[i] = Color.Black;
                }
                else if ("Red".Equals(s, System.StringComparison.OrdinalIgnoreCase))
                {
                    this.color[i] = Color.Red;
                }
                else
                {
                    // Any name other than Black or Red, compared case-insensitively and including
                    // null, falls back to black.
                    this.color[i] = Color.Black;
                }
            }
        }

        public Color[] getColor()
        {
            if (color != null)
            {
                return color;
            }
            else
            {
                return new Color[0];
            }

        }

        public void setUrl(string url)
        {
            this.MsgUrl = url;
        }

        public void setUrlText(string urltext)
        {
            this.MsgUrlText = urltext;
        }

        public void setDispalyMsg(bool displayMsg)
        {
            this.displayMsg = displayMsg;
        }

        public bool getDisplayMsg()
        {
            return displayMsg;
        }

        public void setShowMsgCode(bool showMsgCode)
        {
            this.showMsgCode = showMsgCode;
        }

        public void setShowUrl(bool ShowUrl)
        {
            this.ShowUrl = ShowUrl;
        }

        public bool getShowMsgCode()
        {
            return showMsgCode;
        }


        public void showMsgInBox(RichTextBox textBox, LinkLabel SettingLink)
        {
            ErrorWin errorWin = new ErrorWin("", null);
            ErrorWin2 errorWin2 = new ErrorWin2("", null);
            this.SetLink = SettingLink;
            // Nothing is written when there are no texts or display is off; only the link is
            // hidden.
            if (msgText == null || !displayMsg)
            {
                SettingLink.Visible = false; return;
            }

            for (int i = 0; i < msgText.Length; i++)
            {
                if (color != null)
                {
                    // Setting SelectionColor before SelectedText makes the inserted fragment take
                    // that color; with no colors set, the box's current selection color is used.
                    textBox.SelectionColor = color[i];
                }
                textBox.SelectedText = msgText[i];
            }
            if (showMsgCode)
            {
                // The code is always drawn in black, whatever color the last fragment used.
                textBox.SelectionColor = System.Drawing.Color.Black;
                textBox.SelectedText = getMsgCodeText();
            }

            if (ShowUrl)
            {
                SettingLink.Visible = true;
                SettingLink.Text = MsgUrlText;
            }
            else
            {
                SettingLink.Visible = false;
            }
        }

        /// <summary>
        /// Plain-text form of the overload above: the fragments are joined with no separator, the
        /// code is appended when shown, and a newline ends the result; e.g. {"A","B"} with code "X"
        /// shown gives "AB[X]\n". A hidden or text-less message returns "" with no newline.
        /// </summary>
        public string showMsgInBox()
        {
            string msg = "";
            if (msgText == null || !displayMsg)
            {
                return msg;
            }

            for (int i = 0; i < msgText.Length; i++)
            {
                if (msg == "")
                {
                    msg = msgText[i];
                }
                else
                {
                    msg += msgText[i];
                }

            }
            if (showMsgCode)
            {
                msg += getMsgCodeText();
            }
            return msg + "\n";
        }
    }
}
