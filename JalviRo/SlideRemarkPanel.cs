/*
 * Shows one advisor message as a 491x40 row, with an icon on the left and wrapped text on the
 * right. setRemark fills the label, stores a link in _link, and picks the icon and its visibility
 * by message type. Clicking the icon logs and opens the stored link, and hovering switches how the
 * icon is sized.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ClientUtilities;
using N_Presentation;
using JalviRo.Properties;

namespace JalviRo
{
    public class SlideRemarkPanel : UserControl
    {
        private System.ComponentModel.IContainer components;
        private Panel panel1;
        private Label label;
        private PictureBox iconPicture;
        private ToolTip toolTip;
        /// <summary>
        /// Starts empty, so a click before the first setRemark call only logs.
        /// </summary>
        private string _link = "";

        public SlideRemarkPanel()
        {
            InitializeComponent();
            // Must follow InitializeComponent, which creates toolTip and iconPicture.
            setToolTips();
        }

        private void setToolTips()
        {
            toolTip.SetToolTip(iconPicture, Resources.ToolTipAdvisorMore);
        }

        /// <summary>
        /// Each call replaces the label text and link, even when the type leaves the icon
        /// unchanged.
        /// </summary>
        public void setRemark(MESSAGE_TYPE type, string message, string link)
        {
            label.Text = message;
            // May be null or empty, in which case the click handler logs and then does nothing.
            this._link = link;

            // Types not listed keep the previous icon. Listed types set Visible here, and
            // other types leave it unchanged.
            switch (type)
            {
                case MESSAGE_TYPE.REMARK:
                    iconPicture.Image = Resources.advisor_attention2;
                    iconPicture.Visible = true;
                    break;
                case MESSAGE_TYPE.INFO:
                    iconPicture.Image = Resources.advisor_info2;
                    iconPicture.Visible = true;
                    break;
                case MESSAGE_TYPE.COPY_SLIDE:      // Copy slide from other presentation
                    iconPicture.Image = Resources.advisor_copy2;
                    iconPicture.Visible = true;
                    break;
                // These two types load an image but hide the icon, and a hidden control gets no
                // mouse events, so their link cannot be opened by clicking and hover does nothing.
                case MESSAGE_TYPE.NEW_AND_REPEAT:
                    iconPicture.Image = Resources.advisor_attention;
                    iconPicture.Visible=false;
                    break;
                case MESSAGE_TYPE.REPEAT_SLIDE:    // Repeat same slide
                    iconPicture.Image = Resources.advisor_vSign2;
                    iconPicture.Visible = false;
                    break;
            }
        }

        private void iconPicture_MouseClick(object sender, MouseEventArgs e)
        {
            // Logged before the empty check, so clicks with no link are logged too.
            Log.WriteLine("\nPREVIEW: Advisor click on - " + _link);

            if (string.IsNullOrEmpty(_link))
                return;

            // Process.Start hands the link to the shell, which opens it with its default handler.
            System.Diagnostics.Process.Start(_link);
        }

        private void iconPicture_MouseEnter(object sender, EventArgs e)
        {
            // Stretching fills the 42x40 box, so the icon scales while hovered, and MouseLeave
            // restores CenterImage.
            iconPicture.SizeMode = PictureBoxSizeMode.StretchImage;
        }

        private void iconPicture_MouseLeave(object sender, EventArgs e)
        {
            iconPicture.SizeMode = PictureBoxSizeMode.CenterImage;
        }

        /// <summary>
        /// components owns toolTip, which was built with this container, so disposing it also
        /// releases the tooltip; base.Dispose handles the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The label starts at x=46, just right of the 42-pixel icon, and setRemark replaces its
        /// design-time text.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panel1 = new Panel();
            this.iconPicture = new PictureBox();
            this.label = new Label();
            this.toolTip = new ToolTip(this.components);
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.iconPicture)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = Color.Transparent;
            this.panel1.Controls.Add(this.label);
            this.panel1.Controls.Add(this.iconPicture);
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(491, 40);
            this.panel1.TabIndex = 0;
            // 
            // iconPicture
            // 
            this.iconPicture.Image = Resources.advisor_attention2;
            this.iconPicture.Location = new Point(0, 0);
            this.iconPicture.Name = "iconPicture";
            this.iconPicture.Size = new Size(42, 40);
            this.iconPicture.SizeMode = PictureBoxSizeMode.CenterImage;
            this.iconPicture.TabIndex = 0;
            this.iconPicture.TabStop = false;
            this.iconPicture.MouseLeave += new EventHandler(this.iconPicture_MouseLeave);
            this.iconPicture.MouseClick += new MouseEventHandler(this.iconPicture_MouseClick);
            this.iconPicture.MouseEnter += new EventHandler(this.iconPicture_MouseEnter);
            // 
            // label
            // 
            this.label.BackColor = Color.Transparent;
            this.label.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.label.ForeColor = Color.FromArgb(224, 224, 224);
            this.label.Location = new Point(46, 3);
            this.label.Name = "label";
            this.label.Size = new Size(442, 37);
            this.label.TabIndex = 0;
            this.label.Text = "This is a test messagesddddddddddddddddddddddddddddddddddddddddddddddddddddddddddddddddddddddddddddddddddddddddddddddddddddddddddddddd";
            // 
            // toolTip
            // 
            this.toolTip.AutoPopDelay = 10000;
            this.toolTip.InitialDelay = 400;
            this.toolTip.IsBalloon = true;
            this.toolTip.ReshowDelay = 400;
            this.toolTip.ShowAlways = true;
            // 
            // SlideRemarkPanel
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Transparent;
            this.Controls.Add(this.panel1);
            this.Name = "SlideRemarkPanel";
            this.Size = new Size(491, 40);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.iconPicture)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
