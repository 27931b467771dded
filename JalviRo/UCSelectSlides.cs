/*
 * Shows a grid of slide thumbnails beside a read-only guide, with a progress panel and a "please
 * wait" panel laid over the grid. init must run in order: it removes the old tiles, exports every
 * slide to a PNG in the temp directory under a new name prefix, builds one SelectSlideControl per
 * slide from those files, then loads the selection guide. The grid is laid out again on paint
 * whenever the control's size has changed. ProcessUpdate stores progress values and posts the bar
 * and message update to the control's thread, and the enhance button runs the action given to the
 * constructor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ClientUtilities;
using Microsoft.Office.Interop.PowerPoint;
using JalviRo;
using Application = System.Windows.Forms.Application;
using Font = System.Drawing.Font;

namespace JalviRo
{
    public class UCSelectSlides : UserControl
    {
        // Top Margin
        const int TOP_MARGIN = 8;
        // Padding
        const int PAD = 15;
        // Width & Height
        int _w;
        /// <summary>
        /// Size at which the grid was last laid out; both start at 0, so the first paint always
        /// builds the grid.
        /// </summary>
        int _h;
        delegate void updater();
        readonly Presentation _presentation;
        readonly string _tempDir;
        /// <summary>
        /// Written by ProcessUpdate and read later by UpdateForm, so a queued update shows the
        /// newest values, not the ones current when it was posted.
        /// </summary>
        int _percent = 0;
        string _message;
        /// <summary>
        /// Set by saveThumbnails and reused by loadThumbnails to rebuild the same file names, so
        /// the two must run in that order.
        /// </summary>
        private string _thumbPrefix = "";
        /// <summary>
        /// Tiles in slide order: list index i holds slide i + 1.
        /// </summary>
        List<SelectSlideControl> _slides = new List<SelectSlideControl>();
        string _guidePath;
        Action _reEnhanceFunc;

        private IContainer components;
        private Panel panelOfSlides;
        private Panel leftPanel;
        private Panel panelGuide;
        private RichTextBox richTextBoxGuide;
        private Panel generalPanel;
        private Label label1;
        private Label labelProcessing;
        private ProgressBar progressBar;
        private Label labelMessage;
        public Panel panelProcess;
        private Panel panelPleaseWait;
        private TextBox textBoxMessage;
        private PictureBox pictureBoxDownload;
        private Timer timerGIF;
        private Label labelButtonEnhance;
        private Panel panelEnhanceButton;
        private ToolTip toolTip;

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="pres"></param>
        /// <param name="tempDirectory"></param>
        public UCSelectSlides(Presentation pres, string tempDirectory, string guidePath, Action reEnhanceFunc )
        {
            InitializeComponent();
            _guidePath = guidePath;
            _presentation = pres;
            _tempDir = tempDirectory;
            _reEnhanceFunc = reEnhanceFunc;
            // The designer enables this timer; it stays off until MessageBox shows the wait panel.
            timerGIF.Enabled = false;
            setToolTips();
        }

        private void setToolTips()
        {
            toolTip.SetToolTip(labelButtonEnhance, JalviRo.Properties.Resources.ToolTipReEnhanceEnhance);
        }

        /// <summary>
        /// Please wait...
        /// </summary>
        /// <param name="visible"></param>
        public void MessageBox(bool visible, string text)
        {
            // Text is replaced only when showing; hiding keeps the last text.
            if (visible)
            {
                textBoxMessage.Text = text;
            }
            panelPleaseWait.Visible = visible;
            timerGIF.Enabled = visible;
            textBoxMessage.Refresh();
        }

        public void ProcessUpdate(int percent, string message)
        {
            _percent = percent;
            _message = message;
            try
            {
                Application.DoEvents();
                // BeginInvoke queues UpdateForm and returns at once; any exception from posting is
                // logged and that update is dropped.
                this.BeginInvoke(new updater(UpdateForm));
            }
            catch (Exception e)
            {
                Log.WriteLine(Log.MsgType.ERROR, "Exception in ProcessUpdate - BeginInvoke! Error = " + e.Message);
            }
        }

        private void UpdateForm()
        {
            // The bar keeps its default 0..100 range, so percent must lie in it or setting Value
            // throws.
            progressBar.Value = _percent;
            progressBar.Refresh();
            labelMessage.Text = _message;
            labelMessage.Refresh();
        }

        /// <summary>
        /// load thumbnail
        /// </summary>
        private void loadThumbnails()
        {
            // Disposed once the message being handled ends: under Mono a tile's transparent
            // background paints this panel, so the paint that rebuilds may run within a tile's.
            foreach (var old in _slides)
            {
                BeginInvoke(new Action(old.Dispose));
            }
            _slides = new List<SelectSlideControl>();
            panelOfSlides.SuspendLayout();
            panelOfSlides.Controls.Clear();
            for (int i = 1; i <= _presentation.Slides.Count; i++)
            {
                SelectSlideControl s = new SelectSlideControl();
                // The file name must match the one saveThumbnails wrote for slide i with the same
                // prefix.
                s.setParams(_tempDir + "origSlide" + _thumbPrefix + i + ".PNG", i);
                // Tiles per row. For a tile 150 wide and a panel 798 wide: 798 / 165 = 4 columns,
                // and left = (798 - 660) / 2 = 69 centres the rows.
                int cnt = (panelOfSlides.Width / (s.Width + PAD));
                // At least one column, so a panel narrower than a tile does not divide by zero in
                // the modulo below.
                if (cnt < 1)
                {
                    cnt = 1;
                }
                int left = (panelOfSlides.Width - (s.Width + PAD) * cnt) / 2;
                // Column is (i - 1) % cnt and row is (i - 1) / cnt; with 4 columns, slide 6 lands
                // in column 1, row 1, at x = 69 + 165 = 234.
                s.Location = new Point(left + (i - 1) % cnt * (s.Width + PAD), TOP_MARGIN + (i - 1) / cnt * (s.Height + PAD));
                panelOfSlides.Controls.Add(s);
                _slides.Add(s);
            }
            panelOfSlides.ResumeLayout();
        }

        public List<int> getSelectedSlides()
        {
            List<int> slides = new List<int>();
            for (int i = 0; i < _slides.Count; i++)
            {
                if (_slides[i].isSelected()) {
                    // Zero-based: slide i + 1 is listed as i, as the designer reads it.
                    slides.Add(i);
                }
            }
            return slides;
        }

        /// <summary>
        /// save thumbnails as PNG
        /// </summary>
        /// <returns></returns>
        private bool saveThumbnails()
        {
            // A new prefix on each call gives new file names, so images from an earlier export are
            // never picked up again.
            _thumbPrefix = DateTime.Now.Ticks + "_";
            // This tile is created only to read its picture box size, which sets the export size.
            SelectSlideControl s = new SelectSlideControl();
            for (int slideIndex = 1; slideIndex <= _presentation.Slides.Count; slideIndex++)
            {
                try
                {
                    _presentation.Slides[slideIndex].Export(_tempDir + "origSlide" + _thumbPrefix + slideIndex + ".PNG", "PNG", s.pictureBox1.Width, s.pictureBox1.Height);
                }
                catch (Exception e)
                {
                    string str = "Cannot save Thumbnail: " + N_EngineGlobals.EngineSettings.TempDirectory + "origSlide" + _thumbPrefix + slideIndex + ".PNG \nError=" + e.Message;
                    Log.WriteLine(Log.MsgType.ERROR, str);
                    // The first failure stops the export, so later slides get no file;
                    // loadThumbnails still runs for every slide.
                    s.Dispose();
                    return false;
                }
            }
            s.Dispose();
            return true;
        }

        public void cleanSlides()
        {
            foreach (var s in _slides)
            {
                panelOfSlides.Controls.Remove(s);
            }
            this.Refresh();
            GC.Collect();
        }

        public void init()
        {
            cleanSlides();
            saveThumbnails();
            loadThumbnails();
            loadGuide("SelectSlidesGuide.rtf");
        }

        private void loadGuide(string filename)
        {
            try
            {
                // The name is appended directly, so _guidePath must end with a path separator.
                richTextBoxGuide.LoadFile(_guidePath + filename);
                richTextBoxGuide.Refresh();
            }
            catch (Exception)
            {
                // Any load error shows a resource message followed by the file name.
                richTextBoxGuide.Text = JalviRo.Properties.Resources.GuideFileNotFound + filename;
            }
        }

        /// <summary>
        /// switch to process page
        /// </summary>
        public void enableProcessPanel()
        {
            panelProcess.Visible = true;
            panelProcess.Refresh();
            loadGuide("ProcessGuide.rtf");
        }

        private void timerGIF_Tick(object sender, EventArgs e)
        {
            if (panelPleaseWait.Visible)
            {
                pictureBoxDownload.Refresh();
            }
        }

        private void UCSelectSlides_Resize(object sender, EventArgs e)
        {
        }

        private void panelOfSlides_Paint(object sender, PaintEventArgs e)
        {
            // Paint fires often, so the grid is rebuilt only when the control's own size differs
            // from the last layout.
            if (_w != Width || _h != Height)
            {
                loadThumbnails();
                _w = Width;
                _h = Height;
            }
            panelOfSlides.Focus();
        }

        private void reEnhance_Click(object sender, EventArgs e)
        {
            // The label fills the button panel; this handler and the panel's MouseClick run the
            // same action, so a click on either works.
            _reEnhanceFunc();
        }

        private void panelOfSlides_Click(object sender, EventArgs e)
        {
            panelOfSlides.Focus();
        }

        private void panel1_MouseClick(object sender, MouseEventArgs e)
        {
            _reEnhanceFunc();
        }

        public void enableControls(bool enable)
        {
            // Disabling turns off both the enhance button and picking slides in the grid.
            panelEnhanceButton.Enabled = enable;
            panelOfSlides.Enabled = enable;
        }
        private void labelButtonEnhance_MouseEnter(object sender, EventArgs e)
        {
            // Stretching the background marks the hover; MouseLeave restores the Zoom layout set
            // in the designer.
            panelEnhanceButton.BackgroundImageLayout = ImageLayout.Stretch;
        }

        private void labelButtonEnhance_MouseLeave(object sender, EventArgs e)
        {
            panelEnhanceButton.BackgroundImageLayout = ImageLayout.Zoom;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            panelOfSlides = new Panel();
            panelPleaseWait = new Panel();
            textBoxMessage = new TextBox();
            pictureBoxDownload = new PictureBox();
            panelProcess = new Panel();
            labelProcessing = new Label();
            progressBar = new ProgressBar();
            labelMessage = new Label();
            leftPanel = new Panel();
            label1 = new Label();
            richTextBoxGuide = new RichTextBox();
            panelGuide = new Panel();
            panelEnhanceButton = new Panel();
            labelButtonEnhance = new Label();
            generalPanel = new Panel();
            timerGIF = new Timer(components);
            toolTip = new ToolTip(components);
            panelPleaseWait.SuspendLayout();
            ((ISupportInitialize)pictureBoxDownload).BeginInit();
            panelProcess.SuspendLayout();
            leftPanel.SuspendLayout();
            panelGuide.SuspendLayout();
            panelEnhanceButton.SuspendLayout();
            generalPanel.SuspendLayout();
            SuspendLayout();
            // panelOfSlides
            panelOfSlides.AutoScroll = true;
            panelOfSlides.AutoSize = true;
            panelOfSlides.BackColor = SystemColors.ControlLightLight;
            panelOfSlides.Dock = DockStyle.Fill;
            panelOfSlides.Location = new Point(0, 20);
            panelOfSlides.Name = "panelOfSlides";
            panelOfSlides.Size = new Size(798, 523);
            panelOfSlides.TabIndex = 0;
            panelOfSlides.Paint += new PaintEventHandler(panelOfSlides_Paint);
            panelOfSlides.Click += new EventHandler(panelOfSlides_Click);
            // panelPleaseWait
            panelPleaseWait.BackColor = SystemColors.Window;
            panelPleaseWait.BorderStyle = BorderStyle.FixedSingle;
            panelPleaseWait.Controls.Add(textBoxMessage);
            panelPleaseWait.Controls.Add(pictureBoxDownload);
            panelPleaseWait.ForeColor = SystemColors.Window;
            panelPleaseWait.Location = new Point(295, 240);
            panelPleaseWait.Name = "panelPleaseWait";
            panelPleaseWait.Size = new Size(209, 62);
            panelPleaseWait.TabIndex = 63;
            panelPleaseWait.Visible = false;
            // textBoxMessage
            textBoxMessage.BackColor = SystemColors.Window;
            textBoxMessage.BorderStyle = BorderStyle.None;
            textBoxMessage.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            textBoxMessage.ForeColor = Color.Black;
            textBoxMessage.Location = new Point(50, 5);
            textBoxMessage.Multiline = true;
            textBoxMessage.Name = "textBoxMessage";
            textBoxMessage.Size = new Size(154, 52);
            textBoxMessage.TabIndex = 0;
            textBoxMessage.TabStop = false;
            textBoxMessage.Text = "Updating Database";
            // pictureBoxDownload
            pictureBoxDownload.Image = JalviRo.Properties.Resources.loading;
            pictureBoxDownload.Location = new Point(5, 5);
            pictureBoxDownload.Name = "pictureBoxDownload";
            pictureBoxDownload.Size = new Size(40, 40);
            pictureBoxDownload.SizeMode = PictureBoxSizeMode.StretchImage;
            pictureBoxDownload.TabIndex = 60;
            pictureBoxDownload.TabStop = false;
            // panelProcess
            panelProcess.BackColor = Color.White;
            panelProcess.BorderStyle = BorderStyle.FixedSingle;
            panelProcess.Controls.Add(labelProcessing);
            panelProcess.Controls.Add(progressBar);
            panelProcess.Controls.Add(labelMessage);
            panelProcess.Location = new Point(236, 233);
            panelProcess.Name = "panelProcess";
            panelProcess.Size = new Size(327, 77);
            panelProcess.TabIndex = 4;
            panelProcess.Visible = false;
            // labelProcessing
            labelProcessing.BackColor = Color.FromArgb(64, 64, 64);
            labelProcessing.FlatStyle = FlatStyle.Popup;
            labelProcessing.Font = new Font("Arial", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            labelProcessing.ForeColor = Color.FromArgb(224, 224, 224);
            labelProcessing.Location = new Point(1, 1);
            labelProcessing.Margin = new Padding(0);
            labelProcessing.Name = "labelProcessing";
            labelProcessing.Size = new Size(323, 20);
            labelProcessing.TabIndex = 0;
            labelProcessing.Text = "  Processing";
            labelProcessing.TextAlign = ContentAlignment.MiddleLeft;
            // progressBar
            progressBar.Location = new Point(14, 30);
            progressBar.Name = "progressBar";
            progressBar.Size = new Size(297, 15);
            progressBar.TabIndex = 0;
            // labelMessage
            labelMessage.AutoSize = true;
            labelMessage.Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(177)));
            labelMessage.ForeColor = Color.Black;
            labelMessage.Location = new Point(15, 52);
            labelMessage.Name = "labelMessage";
            labelMessage.Size = new Size(33, 14);
            labelMessage.TabIndex = 0;
            labelMessage.Text = "Label";
            // leftPanel
            leftPanel.BorderStyle = BorderStyle.FixedSingle;
            leftPanel.Controls.Add(panelPleaseWait);
            leftPanel.Controls.Add(panelProcess);
            leftPanel.Controls.Add(panelOfSlides);
            leftPanel.Controls.Add(label1);
            leftPanel.Dock = DockStyle.Fill;
            leftPanel.Location = new Point(0, 0);
            leftPanel.Name = "leftPanel";
            leftPanel.Size = new Size(800, 545);
            leftPanel.TabIndex = 2;
            // label1
            label1.BackColor = Color.White;
            label1.Dock = DockStyle.Top;
            label1.Font = new Font("MS Reference Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            label1.ForeColor = SystemColors.ActiveCaptionText;
            label1.Location = new Point(0, 0);
            label1.Margin = new Padding(0);
            label1.Name = "label1";
            label1.Size = new Size(798, 20);
            label1.TabIndex = 1;
            label1.Text = "  Select Slides to Enhance";
            label1.TextAlign = ContentAlignment.MiddleLeft;
            // richTextBoxGuide
            richTextBoxGuide.BackColor = SystemColors.Window;
            richTextBoxGuide.BorderStyle = BorderStyle.None;
            richTextBoxGuide.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(177)));
            richTextBoxGuide.Location = new Point(10, 28);
            richTextBoxGuide.Name = "richTextBoxGuide";
            richTextBoxGuide.ReadOnly = true;
            richTextBoxGuide.Size = new Size(173, 450);
            richTextBoxGuide.TabIndex = 0;
            richTextBoxGuide.TabStop = false;
            richTextBoxGuide.Text = "Guide";
            // panelGuide
            panelGuide.BackColor = Color.White;
            panelGuide.BorderStyle = BorderStyle.FixedSingle;
            panelGuide.Controls.Add(panelEnhanceButton);
            panelGuide.Controls.Add(richTextBoxGuide);
            panelGuide.Dock = DockStyle.Right;
            panelGuide.Location = new Point(800, 0);
            panelGuide.Name = "panelGuide";
            panelGuide.Size = new Size(194, 545);
            panelGuide.TabIndex = 68;
            // panelEnhanceButton
            panelEnhanceButton.BackColor = Color.Transparent;
            panelEnhanceButton.BackgroundImage = JalviRo.Properties.Resources.button_orange_bg;
            panelEnhanceButton.BackgroundImageLayout = ImageLayout.Zoom;
            panelEnhanceButton.Controls.Add(labelButtonEnhance);
            panelEnhanceButton.Location = new Point(44, 496);
            panelEnhanceButton.Name = "panelEnhanceButton";
            panelEnhanceButton.Size = new Size(108, 33);
            panelEnhanceButton.TabIndex = 3;
            panelEnhanceButton.MouseClick += new MouseEventHandler(panel1_MouseClick);
            // labelButtonEnhance
            labelButtonEnhance.BackColor = Color.Transparent;
            labelButtonEnhance.Dock = DockStyle.Fill;
            labelButtonEnhance.FlatStyle = FlatStyle.Flat;
            labelButtonEnhance.Font = new Font("Arial", 11F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            labelButtonEnhance.Location = new Point(0, 0);
            labelButtonEnhance.Name = "labelButtonEnhance";
            labelButtonEnhance.Size = new Size(108, 33);
            labelButtonEnhance.TabIndex = 2;
            labelButtonEnhance.Text = "enhance";
            labelButtonEnhance.TextAlign = ContentAlignment.MiddleCenter;
            labelButtonEnhance.MouseLeave += new EventHandler(labelButtonEnhance_MouseLeave);
            labelButtonEnhance.Click += new EventHandler(reEnhance_Click);
            labelButtonEnhance.MouseEnter += new EventHandler(labelButtonEnhance_MouseEnter);
            // generalPanel
            generalPanel.Controls.Add(leftPanel);
            generalPanel.Controls.Add(panelGuide);
            generalPanel.Dock = DockStyle.Fill;
            generalPanel.Location = new Point(0, 0);
            generalPanel.Name = "generalPanel";
            generalPanel.Size = new Size(994, 545);
            generalPanel.TabIndex = 3;
            // timerGIF
            timerGIF.Enabled = true;
            timerGIF.Interval = 1000;
            timerGIF.Tick += new EventHandler(timerGIF_Tick);
            // toolTip
            toolTip.AutoPopDelay = 10000;
            toolTip.InitialDelay = 700;
            toolTip.IsBalloon = true;
            toolTip.ReshowDelay = 700;
            toolTip.ShowAlways = true;
            // UCSelectSlides
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(generalPanel);
            Name = "UCSelectSlides";
            Size = new Size(994, 545);
            Resize += new EventHandler(UCSelectSlides_Resize);
            panelPleaseWait.ResumeLayout(false);
            panelPleaseWait.PerformLayout();
            ((ISupportInitialize)pictureBoxDownload).EndInit();
            panelProcess.ResumeLayout(false);
            panelProcess.PerformLayout();
            leftPanel.ResumeLayout(false);
            leftPanel.PerformLayout();
            panelGuide.ResumeLayout(false);
            panelEnhanceButton.ResumeLayout(false);
            generalPanel.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
