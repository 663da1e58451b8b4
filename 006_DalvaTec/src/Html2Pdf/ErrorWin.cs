/*
 * Builds a message window in code and fills it on Load, either from a given list or from one
 * message looked up by code through getMsg, which ErrorWin2 overrides to fetch INFO instead of
 * ERROR messages. Each message writes itself into the text box and may show the link. While the
 * link is visible its Tag takes that message's URL, so the last such message wins, and a click
 * opens the URL with xdg-open.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using DalvaTec.Service;

namespace DalvaTec.Html2Pdf
{
    /// <summary>
    /// Shows user messages. Yes ends the conversion, No goes on; the messages are read when
    /// the window loads, so making one shows nothing.
    /// </summary>
    public class ErrorWin : Form
    {
        protected RichTextBox txtMsg = new RichTextBox();
        protected LinkLabel lnkSetting = new LinkLabel();
        protected Button btnYes = new Button();
        protected Button btnNo = new Button();
        /// <summary>
        /// code and args are read only when no list was given: an empty code gives an empty list,
        /// and null args become an empty array.
        /// </summary>
        private string code;
        private string[] args;
        private List<UserMessage> msgs;

        public ErrorWin(string code, params string[] args)
        {
            this.code = code;
            this.args = args;
            InitializeComponent();
        }

        public ErrorWin(List<UserMessage> msgs)
        {
            this.msgs = msgs;
            InitializeComponent();
        }

        protected virtual UserMessage getMsg(string code, string[] args)
        {
            return UserMessageHandler.getUserMessageERROR(code, args);
        }

        private void InitializeComponent()
        {
            this.Text = "訊息";
            this.ClientSize = new Size(520, 300);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.txtMsg.ReadOnly = true;
            this.txtMsg.BackColor = Color.White;
            this.txtMsg.SetBounds(10, 10, 500, 220);
            this.lnkSetting.SetBounds(10, 236, 300, 20);
            this.lnkSetting.Visible = false;
            this.lnkSetting.LinkClicked += (s, e) => { if (lnkSetting.Tag != null) Process.Start("xdg-open", "\"" + (string)lnkSetting.Tag + "\""); };
            this.btnYes.Text = "是";
            this.btnYes.DialogResult = DialogResult.Yes;
            this.btnYes.SetBounds(330, 262, 80, 28);
            this.btnNo.Text = "否";
            this.btnNo.DialogResult = DialogResult.No;
            this.btnNo.SetBounds(420, 262, 80, 28);
            this.Controls.AddRange(new Control[] { txtMsg, lnkSetting, btnYes, btnNo });
            this.AcceptButton = btnYes;
            this.CancelButton = btnNo;
            this.Load += (s, e) =>
            {
                if (msgs == null)
                    msgs = string.IsNullOrEmpty(code) ? new List<UserMessage>() : new List<UserMessage> { getMsg(code, args ?? new string[0]) };
                foreach (UserMessage msg in msgs)
                {
                    msg.showMsgInBox(txtMsg, lnkSetting);
                    txtMsg.SelectedText = "\n";
                    if (lnkSetting.Visible) lnkSetting.Tag = msg.MsgUrl;
                }
            };
        }
    }

    /// <summary>
    /// The same window for an INFO message, shown without its code.
    /// </summary>
    public class ErrorWin2 : ErrorWin
    {
        public ErrorWin2(string code, params string[] args) : base(code, args)
        {
        }

        protected override UserMessage getMsg(string code, string[] args)
        {
            return UserMessageHandler.getUserMessageINFO(code, args);
        }
    }
}
