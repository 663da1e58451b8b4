/*
 * Hosts one PictureSingleViewerControl in a main window and gives it a menu bar, so menu clicks
 * run the same handlers as the control's own buttons. Each menu property setter unhooks its Click
 * handler from the old item and hooks it to the new one, so InitializeComponent must assign items
 * through the properties for clicks to reach any handler. Editing items start disabled and are
 * turned on when the control raises Opened while it holds a temporary bitmap. The control's
 * ToWordEvent is passed on as ImageToWordEvent, with this form as the sender. When the window
 * closes, the control's first bitmap is disposed and its temporary directory is deleted.
 */
namespace Syvebex
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;
    using Microsoft.VisualBasic.CompilerServices;

    /// <summary>
    /// Adds no image logic of its own: every edit command is a call into a public handler on the
    /// hosted control, so behaviour changes belong there.
    /// </summary>
    public class DrawingHelper : Form
    {
        /// <summary>
        /// Holds the components created with it, such as MainMenu1, so that Dispose can release
        /// them together.
        /// </summary>
        private IContainer components;

        /// <summary>
        /// Backing field for the hosted control; assign it through PictureSingleViewerControl1 so
        /// the Opened handlers follow the instance.
        /// </summary>
        [AccessedThroughProperty("PictureSingleViewerControl1")]
        private PictureSingleViewerControl _PictureSingleViewerControl1;

        [AccessedThroughProperty("MainMenu1")]
        private MainMenu _MainMenu1;

        [AccessedThroughProperty("MenuItem_F")]
        private MenuItem _MenuItem_F;

        [AccessedThroughProperty("MenuItem_Open")]
        private MenuItem _MenuItem_Open;

        [AccessedThroughProperty("MenuItem_Save")]
        private MenuItem _MenuItem_Save;

        [AccessedThroughProperty("MenuItem_E")]
        private MenuItem _MenuItem_E;

        [AccessedThroughProperty("MenuItem_H")]
        private MenuItem _MenuItem_H;

        [AccessedThroughProperty("MenuItem_F1")]
        private MenuItem _MenuItem_F1;

        [AccessedThroughProperty("MenuItem_About")]
        private MenuItem _MenuItem_About;

        [AccessedThroughProperty("MenuItem_Undo")]
        private MenuItem _MenuItem_Undo;

        [AccessedThroughProperty("MenuItem1")]
        private MenuItem _MenuItem1;

        [AccessedThroughProperty("MenuItem_Close")]
        private MenuItem _MenuItem_Close;

        [AccessedThroughProperty("MenuItem2")]
        private MenuItem _MenuItem2;

        [AccessedThroughProperty("MenuItem6")]
        private MenuItem _MenuItem6;

        [AccessedThroughProperty("MenuItem8")]
        private MenuItem _MenuItem8;

        [AccessedThroughProperty("MenuItem11")]
        private MenuItem _MenuItem11;

        [AccessedThroughProperty("MenuItem_180")]
        private MenuItem _MenuItem_180;

        [AccessedThroughProperty("MenuItem_TurnLeft")]
        private MenuItem _MenuItem_TurnLeft;

        [AccessedThroughProperty("MenuItem_TurnRight")]
        private MenuItem _MenuItem_TurnRight;

        [AccessedThroughProperty("MenuItem_Resize")]
        private MenuItem _MenuItem_Resize;

        [AccessedThroughProperty("MenuItem_Crop")]
        private MenuItem _MenuItem_Crop;

        [AccessedThroughProperty("MenuItem_CropRect")]
        private MenuItem _MenuItem_CropRect;

        [AccessedThroughProperty("MenuItem_TM")]
        private MenuItem _MenuItem_TM;

        [AccessedThroughProperty("MenuItem_topic")]
        private MenuItem _MenuItem_topic;

        [AccessedThroughProperty("MenuItem_Spec")]
        private MenuItem _MenuItem_Spec;

        /// <summary>
        /// Static, so it is shared by every DrawingHelper in the process; only the bool constructor
        /// writes it.
        /// </summary>
        public static bool isShowToWord = false;

        /// <summary>
        /// Same shape as the control's ToWord handler, so the ToWordEventArgs can be forwarded
        /// unchanged to outside subscribers.
        /// </summary>
        public delegate void ImageToWordEventEventHandler(object sender, ToWordEventArgs e);

        /// <summary>
        /// Delegate list behind ImageToWordEvent; null until the first handler is added and again
        /// once the last one is removed.
        /// </summary>
        private ImageToWordEventEventHandler ImageToWordEventEvent;

        [STAThread]
        public static void Main()
        {
            // Runs the message loop on the default form instance exposed by My.MyProject.Forms;
            // the program ends when that form closes.
            Application.Run(Syvebex.My.MyProject.Forms.DrawingHelper);
        }

        /// <summary>
        /// The Closing, Closed and Load handlers are attached before InitializeComponent, so they
        /// are in place before any layout or resource work runs.
        /// </summary>
        public DrawingHelper(bool isShowToWord)
        {
            this.Closing += this.SYVEBEXDrawingHelper_Closing;
            this.Closed += this.SYVEBEXDrawingHelper_Closed;
            this.Load += this.DrawingHelper_Load;
            DrawingHelper.isShowToWord = isShowToWord;
            this.InitializeComponent();
            // Must run after InitializeComponent, which creates the control and sets its
            // ShowToWord to false; setting it earlier would be overwritten or hit a null control.
            this.PictureSingleViewerControl1.ShowToWord = DrawingHelper.isShowToWord;
        }

        /// <summary>
        /// Leaves the control's ShowToWord at the designer value false, even if an earlier instance
        /// set the static flag to true.
        /// </summary>
        public DrawingHelper()
        {
            this.Closing += this.SYVEBEXDrawingHelper_Closing;
            this.Closed += this.SYVEBEXDrawingHelper_Closed;
            this.Load += this.DrawingHelper_Load;
            this.InitializeComponent();
        }

        /// <summary>
        /// Disposes the component container only on an explicit dispose, not from the finalizer
        /// path, and then lets Form release the controls and the window handle.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Exposes the hosted control; setting it moves both Opened subscriptions from the old
        /// instance to the new one.
        /// </summary>
        internal virtual PictureSingleViewerControl PictureSingleViewerControl1
        {
            get { return _PictureSingleViewerControl1; }
            // Synchronized locks on this form instance, so two setters cannot interleave the
            // detach, assign and attach steps.
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Two delegates are built each time: one bound to the empty Opened overload and
                // one to the adapter that runs the menu-enabling logic. Removal works with these
                // fresh instances because delegates compare equal when they share the same target
                // and method.
                PictureSingleViewerControl.OpenedEventHandler value2 = new PictureSingleViewerControl.OpenedEventHandler(this.PictureSingleViewerControl1_Opened);
                PictureSingleViewerControl.OpenedEventHandler value3 = new PictureSingleViewerControl.OpenedEventHandler(this.PictureSingleViewerControl1_OpenedAdapter);

                // Detaches from the previous control so it stops calling back into this form once
                // it has been replaced.
                if (_PictureSingleViewerControl1 != null)
                {
                    _PictureSingleViewerControl1.Opened -= value2;
                    _PictureSingleViewerControl1.Opened -= value3;
                }

                _PictureSingleViewerControl1 = value;

                // Assigning null just clears the field; nothing is attached until a control is set
                // again.
                if (_PictureSingleViewerControl1 != null)
                {
                    _PictureSingleViewerControl1.Opened += value2;
                    _PictureSingleViewerControl1.Opened += value3;
                }
            }
        }

        internal virtual MainMenu MainMenu1
        {
            get { return _MainMenu1; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _MainMenu1 = value; }
        }

        internal virtual MenuItem MenuItem_F
        {
            get { return _MenuItem_F; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _MenuItem_F = value; }
        }

        /// <summary>
        /// Same pattern as every wired menu property: build the Click handler, remove it from the
        /// old item, store the new item, and attach the handler if the new item is not null. Items
        /// with no handler, such as the top-level menus and separators, use a plain setter.
        /// </summary>
        internal virtual MenuItem MenuItem_Open
        {
            get { return _MenuItem_Open; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = new EventHandler(this.MenuItem_Open_Click);
                if (_MenuItem_Open != null)
                {
                    _MenuItem_Open.Click -= handler;
                }
                _MenuItem_Open = value;
                if (_MenuItem_Open != null)
                {
                    _MenuItem_Open.Click += handler;
                }
            }
        }

        /// <summary>
        /// Starts disabled in InitializeComponent; only PictureSingleViewerControl1_Opened turns it
        /// on.
        /// </summary>
        internal virtual MenuItem MenuItem_Save
        {
            get { return _MenuItem_Save; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = new EventHandler(this.MenuItem_Save_Click);
                if (_MenuItem_Save != null)
                {
                    _MenuItem_Save.Click -= handler;
                }
                _MenuItem_Save = value;
                if (_MenuItem_Save != null)
                {
                    _MenuItem_Save.Click += handler;
                }
            }
        }

        internal virtual MenuItem MenuItem_E
        {
            get { return _MenuItem_E; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _MenuItem_E = value; }
        }

        internal virtual MenuItem MenuItem_H
        {
            get { return _MenuItem_H; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _MenuItem_H = value; }
        }

        /// <summary>
        /// Opens the compiled help file; its F1 shortcut is set in InitializeComponent.
        /// </summary>
        internal virtual MenuItem MenuItem_F1
        {
            get { return _MenuItem_F1; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = new EventHandler(this.MenuItem_F1_Click);
                if (_MenuItem_F1 != null)
                {
                    _MenuItem_F1.Click -= handler;
                }
                _MenuItem_F1 = value;
                if (_MenuItem_F1 != null)
                {
                    _MenuItem_F1.Click += handler;
                }
            }
        }

        internal virtual MenuItem MenuItem_About
        {
            get { return _MenuItem_About; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = new EventHandler(this.MenuItem_About_Click);
                if (_MenuItem_About != null)
                {
                    _MenuItem_About.Click -= handler;
                }
                _MenuItem_About = value;
                if (_MenuItem_About != null)
                {
                    _MenuItem_About.Click += handler;
                }
            }
        }

        /// <summary>
        /// Wired to the control's recover handler; disabled until an image has been opened.
        /// </summary>
        internal virtual MenuItem MenuItem_Undo
        {
            get { return _MenuItem_Undo; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = new EventHandler(this.MenuItem_Undo_Click);
                if (_MenuItem_Undo != null)
                {
                    _MenuItem_Undo.Click -= handler;
                }
                _MenuItem_Undo = value;
                if (_MenuItem_Undo != null)
                {
                    _MenuItem_Undo.Click += handler;
                }
            }
        }

        internal virtual MenuItem MenuItem1
        {
            get { return _MenuItem1; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _MenuItem1 = value; }
        }

        internal virtual MenuItem MenuItem_Close
        {
            get { return _MenuItem_Close; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = new EventHandler(this.MenuItem_Close_Click);
                if (_MenuItem_Close != null)
                {
                    _MenuItem_Close.Click -= handler;
                }
                _MenuItem_Close = value;
                if (_MenuItem_Close != null)
                {
                    _MenuItem_Close.Click += handler;
                }
            }
        }

        internal virtual MenuItem MenuItem2
        {
            get { return _MenuItem2; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _MenuItem2 = value; }
        }

        internal virtual MenuItem MenuItem6
        {
            get { return _MenuItem6; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _MenuItem6 = value; }
        }

        internal virtual MenuItem MenuItem8
        {
            get { return _MenuItem8; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _MenuItem8 = value; }
        }

        internal virtual MenuItem MenuItem11
        {
            get { return _MenuItem11; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _MenuItem11 = value; }
        }

        /// <summary>
        /// This item and the two 90-degree turn items each call a separate rotate handler on the
        /// control.
        /// </summary>
        internal virtual MenuItem MenuItem_180
        {
            get { return _MenuItem_180; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = new EventHandler(this.MenuItem_180_Click);
                if (_MenuItem_180 != null)
                {
                    _MenuItem_180.Click -= handler;
                }
                _MenuItem_180 = value;
                if (_MenuItem_180 != null)
                {
                    _MenuItem_180.Click += handler;
                }
            }
        }

        internal virtual MenuItem MenuItem_TurnLeft
        {
            get { return _MenuItem_TurnLeft; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = new EventHandler(this.MenuItem_TurnLeft_Click);
                if (_MenuItem_TurnLeft != null)
                {
                    _MenuItem_TurnLeft.Click -= handler;
                }
                _MenuItem_TurnLeft = value;
                if (_MenuItem_TurnLeft != null)
                {
                    _MenuItem_TurnLeft.Click += handler;
                }
            }
        }

        internal virtual MenuItem MenuItem_TurnRight
        {
            get { return _MenuItem_TurnRight; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = new EventHandler(this.MenuItem_TurnRight_Click);
                if (_MenuItem_TurnRight != null)
                {
                    _MenuItem_TurnRight.Click -= handler;
                }
                _MenuItem_TurnRight = value;
                if (_MenuItem_TurnRight != null)
                {
                    _MenuItem_TurnRight.Click += handler;
                }
            }
        }

        /// <summary>
        /// Resize and both crop items stay disabled until an image is opened.
        /// </summary>
        internal virtual MenuItem MenuItem_Resize
        {
            get { return _MenuItem_Resize; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = new EventHandler(this.MenuItem_Resize_Click);
                if (_MenuItem_Resize != null)
                {
                    _MenuItem_Resize.Click -= handler;
                }
                _MenuItem_Resize = value;
                if (_MenuItem_Resize != null)
                {
                    _MenuItem_Resize.Click += handler;
                }
            }
        }

        internal virtual MenuItem MenuItem_Crop
        {
            get { return _MenuItem_Crop; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = new EventHandler(this.MenuItem_Crop_Click);
                if (_MenuItem_Crop != null)
                {
                    _MenuItem_Crop.Click -= handler;
                }
                _MenuItem_Crop = value;
                if (_MenuItem_Crop != null)
                {
                    _MenuItem_Crop.Click += handler;
                }
            }
        }

        internal virtual MenuItem MenuItem_CropRect
        {
            get { return _MenuItem_CropRect; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = new EventHandler(this.MenuItem_CropRect_Click);
                if (_MenuItem_CropRect != null)
                {
                    _MenuItem_CropRect.Click -= handler;
                }
                _MenuItem_CropRect = value;
                if (_MenuItem_CropRect != null)
                {
                    _MenuItem_CropRect.Click += handler;
                }
            }
        }

        /// <summary>
        /// Both the MenuItem_TM and MenuItem_Spec items call resize handlers on the control
        /// (butResize5cm_Click and btnResize2_Click), one for each target format.
        /// </summary>
        internal virtual MenuItem MenuItem_TM
        {
            get { return _MenuItem_TM; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = new EventHandler(this.MenuItem_TM_Click);
                if (_MenuItem_TM != null)
                {
                    _MenuItem_TM.Click -= handler;
                }
                _MenuItem_TM = value;
                if (_MenuItem_TM != null)
                {
                    _MenuItem_TM.Click += handler;
                }
            }
        }

        /// <summary>
        /// Unlike the other editing items, this one is never disabled by InitializeComponent, so it
        /// can be used before any image is opened.
        /// </summary>
        internal virtual MenuItem MenuItem_topic
        {
            get { return _MenuItem_topic; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = new EventHandler(this.MenuItem_topic_Click);
                if (_MenuItem_topic != null)
                {
                    _MenuItem_topic.Click -= handler;
                }
                _MenuItem_topic = value;
                if (_MenuItem_topic != null)
                {
                    _MenuItem_topic.Click += handler;
                }
            }
        }

        internal virtual MenuItem MenuItem_Spec
        {
            get { return _MenuItem_Spec; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = new EventHandler(this.MenuItem_Spec_Click);
                if (_MenuItem_Spec != null)
                {
                    _MenuItem_Spec.Click -= handler;
                }
                _MenuItem_Spec = value;
                if (_MenuItem_Spec != null)
                {
                    _MenuItem_Spec.Click += handler;
                }
            }
        }

        /// <summary>
        /// Builds the UI in a fixed order: creates every item and the control, suspends layout,
        /// builds the tree of three top-level menus (the "-" entries are separators), sets each
        /// Index to match its position, disables the image-dependent items, docks the control to
        /// fill the form, then applies the icon from resources and resumes layout. The control's
        /// Size equals ClientSize, but Dock Fill makes it follow the form anyway. Every assignment
        /// goes through the properties, so Click and Opened handlers get attached here.
        /// </summary>
        [DebuggerStepThrough]
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DrawingHelper));
            this.MainMenu1 = new MainMenu(this.components);
            this.MenuItem_F = new MenuItem();
            this.MenuItem_Open = new MenuItem();
            this.MenuItem_Save = new MenuItem();
            this.MenuItem1 = new MenuItem();
            this.MenuItem_Close = new MenuItem();
            this.MenuItem_E = new MenuItem();
            this.MenuItem_Undo = new MenuItem();
            this.MenuItem2 = new MenuItem();
            this.MenuItem_180 = new MenuItem();
            this.MenuItem_TurnLeft = new MenuItem();
            this.MenuItem_TurnRight = new MenuItem();
            this.MenuItem6 = new MenuItem();
            this.MenuItem_Resize = new MenuItem();
            this.MenuItem8 = new MenuItem();
            this.MenuItem_Crop = new MenuItem();
            this.MenuItem_CropRect = new MenuItem();
            this.MenuItem11 = new MenuItem();
            this.MenuItem_TM = new MenuItem();
            this.MenuItem_Spec = new MenuItem();
            this.MenuItem_topic = new MenuItem();
            this.MenuItem_H = new MenuItem();
            this.MenuItem_F1 = new MenuItem();
            this.MenuItem_About = new MenuItem();
            this.PictureSingleViewerControl1 = new PictureSingleViewerControl();
            this.SuspendLayout();
            this.MainMenu1.MenuItems.AddRange(new MenuItem[] { this.MenuItem_F, this.MenuItem_E, this.MenuItem_H });
            this.MenuItem_F.Index = 0;
            this.MenuItem_F.MenuItems.AddRange(new MenuItem[] { this.MenuItem_Open, this.MenuItem_Save, this.MenuItem1, this.MenuItem_Close });
            this.MenuItem_F.Text = "檔案(&F)";
            this.MenuItem_Open.Index = 0;
            this.MenuItem_Open.Shortcut = Shortcut.CtrlO;
            this.MenuItem_Open.Text = "開啟檔案";
            this.MenuItem_Save.Enabled = false;
            this.MenuItem_Save.Index = 1;
            this.MenuItem_Save.Shortcut = Shortcut.CtrlS;
            this.MenuItem_Save.Text = "儲存";
            this.MenuItem1.Index = 2;
            this.MenuItem1.Text = "-";
            this.MenuItem_Close.Index = 3;
            this.MenuItem_Close.Shortcut = Shortcut.AltF4;
            this.MenuItem_Close.Text = "結束";
            this.MenuItem_E.Index = 1;
            this.MenuItem_E.MenuItems.AddRange(new MenuItem[] { this.MenuItem_Undo, this.MenuItem2, this.MenuItem_180, this.MenuItem_TurnLeft, this.MenuItem_TurnRight, this.MenuItem6, this.MenuItem_Resize, this.MenuItem8, this.MenuItem_Crop, this.MenuItem_CropRect, this.MenuItem11, this.MenuItem_TM, this.MenuItem_Spec, this.MenuItem_topic });
            this.MenuItem_E.Text = "編輯(&E)";
            this.MenuItem_Undo.Enabled = false;
            this.MenuItem_Undo.Index = 0;
            this.MenuItem_Undo.Shortcut = Shortcut.CtrlZ;
            this.MenuItem_Undo.Text = "回復圖檔";
            this.MenuItem2.Index = 1;
            this.MenuItem2.Text = "-";
            this.MenuItem_180.Enabled = false;
            this.MenuItem_180.Index = 2;
            this.MenuItem_180.Text = "旋轉180°";
            this.MenuItem_TurnLeft.Enabled = false;
            this.MenuItem_TurnLeft.Index = 3;
            this.MenuItem_TurnLeft.Text = "左轉90°";
            this.MenuItem_TurnRight.Enabled = false;
            this.MenuItem_TurnRight.Index = 4;
            this.MenuItem_TurnRight.Text = "右轉90°";
            this.MenuItem6.Index = 5;
            this.MenuItem6.Text = "-";
            this.MenuItem_Resize.Enabled = false;
            this.MenuItem_Resize.Index = 6;
            this.MenuItem_Resize.Text = "改變大小";
            this.MenuItem8.Index = 7;
            this.MenuItem8.Text = "-";
            this.MenuItem_Crop.Enabled = false;
            this.MenuItem_Crop.Index = 8;
            this.MenuItem_Crop.Text = "精確裁圖";
            this.MenuItem_CropRect.Enabled = false;
            this.MenuItem_CropRect.Index = 9;
            this.MenuItem_CropRect.Text = "拖曳裁圖";
            this.MenuItem11.Index = 10;
            this.MenuItem11.Text = "-";
            this.MenuItem_TM.Enabled = false;
            this.MenuItem_TM.Index = 11;
            this.MenuItem_TM.Text = "轉換標準商標圖樣格式";
            this.MenuItem_Spec.Enabled = false;
            this.MenuItem_Spec.Index = 12;
            this.MenuItem_Spec.Text = "轉換專利說明書圖樣標準格式";
            this.MenuItem_topic.Index = 13;
            this.MenuItem_topic.Text = "文字轉圖";
            this.MenuItem_H.Index = 2;
            this.MenuItem_H.MenuItems.AddRange(new MenuItem[] { this.MenuItem_F1, this.MenuItem_About });
            this.MenuItem_H.Text = "說明(&H)";
            this.MenuItem_F1.Index = 0;
            this.MenuItem_F1.Shortcut = Shortcut.F1;
            this.MenuItem_F1.Text = "操作手冊";
            this.MenuItem_About.Index = 1;
            this.MenuItem_About.Text = "關於";
            this.PictureSingleViewerControl1.AutoScroll = true;
            this.PictureSingleViewerControl1.Dock = DockStyle.Fill;
            this.PictureSingleViewerControl1.FirstBitmap = null;
            this.PictureSingleViewerControl1.ImgFileName = null;
            this.PictureSingleViewerControl1.Location = new Point(0, 0);
            this.PictureSingleViewerControl1.Name = "PictureSingleViewerControl1";
            this.PictureSingleViewerControl1.ShowToWord = false;
            this.PictureSingleViewerControl1.Size = new Size(0x2c0, 0x25a);
            this.PictureSingleViewerControl1.TabIndex = 0;
            this.AutoScaleBaseSize = new Size(5, 15);
            this.AutoScroll = true;
            this.ClientSize = new Size(0x2c0, 0x25a);
            this.Controls.Add(this.PictureSingleViewerControl1);
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.Menu = this.MainMenu1;
            this.MinimizeBox = false;
            this.Name = "DrawingHelper";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "專利商標圖檔小幫手";
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Custom accessors guarded by the instance lock; Delegate.Combine and Delegate.Remove
        /// build a new list each time, so a raise that already copied the old list is not affected.
        /// </summary>
        public event ImageToWordEventEventHandler ImageToWordEvent
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.ImageToWordEventEvent = (ImageToWordEventEventHandler)Delegate.Combine(this.ImageToWordEventEvent, value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this.ImageToWordEventEvent = (ImageToWordEventEventHandler)Delegate.Remove(this.ImageToWordEventEvent, value); }
        }

        /// <summary>
        /// Runs before the window closes and frees the control's first bitmap. The reference is
        /// left in place, so later code must not draw from it.
        /// </summary>
        private void SYVEBEXDrawingHelper_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (this.PictureSingleViewerControl1.FirstBitmap != null)
            {
                this.PictureSingleViewerControl1.FirstBitmap.Dispose();
            }
        }

        /// <summary>
        /// Runs after Closing, once the bitmap handles have been released, and then removes the
        /// control's temporary directory.
        /// </summary>
        private void SYVEBEXDrawingHelper_Closed(object sender, EventArgs e)
        {
            string text = this.PictureSingleViewerControl1._AppTempDir;
            try
            {
                if (System.IO.Directory.Exists(text))
                {
                    // Deletes recursively, including every file the control wrote there.
                    System.IO.Directory.Delete(text, true);
                }
            }
            catch (Exception ex)
            {
                // Any failure, such as a file still locked, is recorded in the VB error state and
                // cleared at once, so closing goes on and the directory may be left behind.
                ProjectData.SetProjectError(ex);
                ProjectData.ClearProjectError();
            }
        }

        /// <summary>
        /// Forwards to the control's own button handler, so the control receives the menu item as
        /// the sender. GetObjectValue returns reference types such as MenuItem unchanged.
        /// </summary>
        private void MenuItem_Open_Click(object sender, EventArgs e)
        {
            this.PictureSingleViewerControl1.butSelectImage_Click(RuntimeHelpers.GetObjectValue(sender), e);
        }

        private void MenuItem_Save_Click(object sender, EventArgs e)
        {
            this.PictureSingleViewerControl1.butSaveImage_Click(RuntimeHelpers.GetObjectValue(sender), e);
        }

        /// <summary>
        /// Close raises Closing and then Closed, so the bitmap cleanup and the directory deletion
        /// run on this path too.
        /// </summary>
        private void MenuItem_Close_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// The rest of these handlers all follow this forwarding form; each one maps one menu item
        /// to one control handler.
        /// </summary>
        private void MenuItem_Undo_Click(object sender, EventArgs e)
        {
            this.PictureSingleViewerControl1.btnRecover_Click(RuntimeHelpers.GetObjectValue(sender), e);
        }

        private void MenuItem_180_Click(object sender, EventArgs e)
        {
            this.PictureSingleViewerControl1.butRotate180_Click(RuntimeHelpers.GetObjectValue(sender), e);
        }

        private void MenuItem_TurnLeft_Click(object sender, EventArgs e)
        {
            this.PictureSingleViewerControl1.butRotateLeft90_Click(RuntimeHelpers.GetObjectValue(sender), e);
        }

        private void MenuItem_TurnRight_Click(object sender, EventArgs e)
        {
            this.PictureSingleViewerControl1.butRotateRight90_Click(RuntimeHelpers.GetObjectValue(sender), e);
        }

        private void MenuItem_Resize_Click(object sender, EventArgs e)
        {
            this.PictureSingleViewerControl1.butSourceResize_Click(RuntimeHelpers.GetObjectValue(sender), e);
        }

        private void MenuItem_Crop_Click(object sender, EventArgs e)
        {
            this.PictureSingleViewerControl1.butCrop_Click(RuntimeHelpers.GetObjectValue(sender), e);
        }

        private void MenuItem_CropRect_Click(object sender, EventArgs e)
        {
            this.PictureSingleViewerControl1.butCutRect_Click(RuntimeHelpers.GetObjectValue(sender), e);
        }

        private void MenuItem_TM_Click(object sender, EventArgs e)
        {
            this.PictureSingleViewerControl1.butResize5cm_Click(RuntimeHelpers.GetObjectValue(sender), e);
        }

        private void MenuItem_Spec_Click(object sender, EventArgs e)
        {
            this.PictureSingleViewerControl1.btnResize2_Click(RuntimeHelpers.GetObjectValue(sender), e);
        }

        /// <summary>
        /// The help path is built by plain string concatenation, so the .chm file is expected
        /// directly in the application base directory.
        /// </summary>
        private void MenuItem_F1_Click(object sender, EventArgs e)
        {
            Help.ShowHelp(this, AppDomain.CurrentDomain.BaseDirectory + "DrawingHelper.chm");
        }

        /// <summary>
        /// Shows the default FrmAbout instance as a modal dialog, which blocks this window until it
        /// is closed.
        /// </summary>
        private void MenuItem_About_Click(object sender, EventArgs e)
        {
            Syvebex.My.MyProject.Forms.FrmAbout.ShowDialog();
        }

        /// <summary>
        /// Reached through the adapter each time the control raises Opened. It only enables items,
        /// and only when _ImgTempBitmap is set; nothing in this class disables them again, so a
        /// later open that leaves no bitmap keeps them enabled.
        /// </summary>
        private void PictureSingleViewerControl1_Opened()
        {
            if (this.PictureSingleViewerControl1._ImgTempBitmap != null)
            {
                this.MenuItem_Save.Enabled = true;
                this.MenuItem_Undo.Enabled = true;
                this.MenuItem_180.Enabled = true;
                this.MenuItem_TurnLeft.Enabled = true;
                this.MenuItem_TurnRight.Enabled = true;
                this.MenuItem_Resize.Enabled = true;
                this.MenuItem_Crop.Enabled = true;
                this.MenuItem_CropRect.Enabled = true;
                this.MenuItem_TM.Enabled = true;
                this.MenuItem_Spec.Enabled = true;
                this.MenuItem_topic.Enabled = true;
            }
        }

        /// <summary>
        /// Also attached to Opened by the control setter, but has no body, so that subscription
        /// does nothing.
        /// </summary>
        private void PictureSingleViewerControl1_Opened(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Subscribed on Load rather than in the constructor, so ToWord requests raised before the
        /// form first loads are not forwarded.
        /// </summary>
        private void DrawingHelper_Load(object sender, EventArgs e)
        {
            this.PictureSingleViewerControl1.ToWordEvent += new PictureSingleViewerControl.ToWordEventEventHandler(this.ToWordEventEventHandler);
        }

        /// <summary>
        /// Copies the delegate to a local first, so a handler removed on another thread between the
        /// null check and the call cannot cause a null call. Outside listeners see this form as the
        /// sender, not the control.
        /// </summary>
        private void ToWordEventEventHandler(object sender, ToWordEventArgs e)
        {
            ImageToWordEventEventHandler imageToWordEventEvent = this.ImageToWordEventEvent;
            if (imageToWordEventEvent != null)
            {
                imageToWordEventEvent(this, e);
            }
        }

        /// <summary>
        /// Runs the control's text-to-image handler, which does not depend on an opened image.
        /// </summary>
        private void MenuItem_topic_Click(object sender, EventArgs e)
        {
            this.PictureSingleViewerControl1.butWordToImage_Click(RuntimeHelpers.GetObjectValue(sender), e);
        }

        /// <summary>
        /// Matches the (object, EventArgs) signature that OpenedEventHandler needs and drops both
        /// arguments to call the parameterless handler that enables the menus.
        /// </summary>
        [DebuggerStepThrough]
        private void PictureSingleViewerControl1_OpenedAdapter(object sender, EventArgs e)
        {
            this.PictureSingleViewerControl1_Opened();
        }
    }
}
