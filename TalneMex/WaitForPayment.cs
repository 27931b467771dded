/*
 * Modal dialog that polls the communication service for payment confirmation on a background
 * thread. Showing the form puts it in the waiting state and starts the thread. The thread checks
 * up to 21 times, 3 seconds apart, then posts either the premium result or the no-payment result
 * to the UI thread with BeginInvoke, where the screen and the stored status are updated. CHECK
 * AGAIN restarts the same cycle, and closing the form stops the loop and interrupts the thread.
 * The caller reads GetResult after ShowDialog returns.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using N_MessageForm;

namespace TalneMex
{
    public class WaitForPayment : Form
    {
        public enum PaymentRcvStatus {NoPayment = 0, PremiumUser = 1};   

        /// <summary>
        /// Pause between checks in milliseconds; together with NumOfTries the wait is about 20 × 3
        /// s = 60 s, plus the time of the service calls.
        /// </summary>
        private const int SleepTime = 3000;
        /// <summary>
        /// Number of sleeps before giving up; the service is asked one more time than this.
        /// </summary>
        private const int NumOfTries = 20;
        private IContainer components;
        private TextBox textBoxMsg;
        private PictureBox pictureBoxLoading;
        private System.Windows.Forms.Timer timerGif;
        private Panel panelBottom;
        private Button buttonCheckAgain;
        private Button buttonOKExit;
        private PictureBox pictureBox1;
        private PictureBox pictureBox2;
        private ClientComServices.ClientComService _comService;
        /// <summary>
        /// Read by the worker thread and cleared both by the thread itself and by FormClosing;
        /// polling ends the next time the worker tests it.
        /// </summary>
        private bool _threadLoop = false;
        /// <summary>
        /// Written only on the UI thread by the _Done methods. If the form closes before any result
        /// arrives, it keeps its constructor value.
        /// </summary>
        private PaymentRcvStatus _paymentRcvStatus;

        /// <summary>
        /// Kept so FormClosing can interrupt it; each start replaces it with a new thread.
        /// </summary>
        private Thread _thread;

        private delegate void GotPaymentDelegate();

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                // The container owns the GIF timer, so disposing it stops and releases the timer.
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(WaitForPayment));
            this.textBoxMsg = new TextBox();
            this.pictureBoxLoading = new PictureBox();
            this.timerGif = new System.Windows.Forms.Timer(this.components);
            this.panelBottom = new Panel();
            this.buttonCheckAgain = new Button();
            this.buttonOKExit = new Button();
            this.pictureBox1 = new PictureBox();
            this.pictureBox2 = new PictureBox();
            ((ISupportInitialize)(this.pictureBoxLoading)).BeginInit();
            this.panelBottom.SuspendLayout();
            ((ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.SuspendLayout();
            // 
            // textBoxMsg
            // 
            this.textBoxMsg.BackColor = SystemColors.Window;
            this.textBoxMsg.BorderStyle = BorderStyle.None;
            this.textBoxMsg.Enabled = false;
            this.textBoxMsg.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.textBoxMsg.ForeColor = Color.FromArgb(12, 12, 12);
            this.textBoxMsg.Location = new Point(146, 12);
            this.textBoxMsg.Multiline = true;
            this.textBoxMsg.Name = "textBoxMsg";
            this.textBoxMsg.ReadOnly = true;
            this.textBoxMsg.Size = new Size(269, 172);
            this.textBoxMsg.TabIndex = 7;
            this.textBoxMsg.Text = "Msg";
            // 
            // pictureBoxLoading
            // 
            this.pictureBoxLoading.Image = TalneMex.Properties.Resources.anim_Bee;
            this.pictureBoxLoading.Location = new Point(10, 6);
            this.pictureBoxLoading.Name = "pictureBoxLoading";
            this.pictureBoxLoading.Size = new Size(120, 120);
            this.pictureBoxLoading.SizeMode = PictureBoxSizeMode.AutoSize;
            this.pictureBoxLoading.TabIndex = 6;
            this.pictureBoxLoading.TabStop = false;
            // 
            // timerGif
            // 
            this.timerGif.Enabled = true;
            this.timerGif.Interval = 1000;
            this.timerGif.Tick += new EventHandler(this.timerGif_Tick);
            // 
            // panelBottom
            // 
            this.panelBottom.BackgroundImage = TalneMex.Properties.Resources.bg_buttom_bar;
            this.panelBottom.Controls.Add(this.buttonCheckAgain);
            this.panelBottom.Controls.Add(this.buttonOKExit);
            this.panelBottom.Controls.Add(this.pictureBox1);
            this.panelBottom.Dock = DockStyle.Bottom;
            this.panelBottom.Location = new Point(0, 190);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.Size = new Size(427, 30);
            this.panelBottom.TabIndex = 11;
            // 
            // buttonCheckAgain
            // 
            this.buttonCheckAgain.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonCheckAgain.BackColor = Color.FromArgb(222, 226, 232);
            this.buttonCheckAgain.BackgroundImage = TalneMex.Properties.Resources.btn_graybar;
            this.buttonCheckAgain.BackgroundImageLayout = ImageLayout.Stretch;
            this.buttonCheckAgain.FlatAppearance.BorderSize = 0;
            this.buttonCheckAgain.FlatStyle = FlatStyle.Flat;
            this.buttonCheckAgain.Font = new Font("Arial", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.buttonCheckAgain.ForeColor = Color.FromArgb(20, 20, 20);
            this.buttonCheckAgain.Location = new Point(242, 0);
            this.buttonCheckAgain.Name = "buttonCheckAgain";
            this.buttonCheckAgain.Padding = new Padding(0, 2, 0, 0);
            this.buttonCheckAgain.Size = new Size(97, 30);
            this.buttonCheckAgain.TabIndex = 3;
            this.buttonCheckAgain.Text = "CHECK AGAIN";
            this.buttonCheckAgain.UseVisualStyleBackColor = false;
            this.buttonCheckAgain.MouseLeave += new EventHandler(this.buttonCheckAgain_MouseLeave);
            this.buttonCheckAgain.Click += new EventHandler(this.buttonCheckAgain_Click);
            this.buttonCheckAgain.MouseEnter += new EventHandler(this.buttonCheckAgain_MouseEnter);
            // 
            // buttonOKExit
            // 
            this.buttonOKExit.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonOKExit.BackColor = Color.FromArgb(222, 226, 232);
            this.buttonOKExit.BackgroundImage = TalneMex.Properties.Resources.btn_graybar;
            this.buttonOKExit.BackgroundImageLayout = ImageLayout.None;
            this.buttonOKExit.FlatAppearance.BorderSize = 0;
            this.buttonOKExit.FlatStyle = FlatStyle.Flat;
            this.buttonOKExit.Font = new Font("Arial", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.buttonOKExit.ForeColor = Color.FromArgb(20, 20, 20);
            this.buttonOKExit.Location = new Point(345, 0);
            this.buttonOKExit.Name = "buttonOKExit";
            this.buttonOKExit.Padding = new Padding(0, 2, 0, 0);
            this.buttonOKExit.Size = new Size(70, 30);
            this.buttonOKExit.TabIndex = 2;
            this.buttonOKExit.Text = "EXIT";
            this.buttonOKExit.UseVisualStyleBackColor = false;
            this.buttonOKExit.MouseLeave += new EventHandler(this.buttonOKExit_MouseLeave);
            this.buttonOKExit.Click += new EventHandler(this.buttonOKExit_Click);
            this.buttonOKExit.MouseEnter += new EventHandler(this.buttonOKExit_MouseEnter);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = Color.Transparent;
            this.pictureBox1.Image = TalneMex.Properties.Resources.logo4UI1;
            this.pictureBox1.Location = new Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(125, 30);
            this.pictureBox1.SizeMode = PictureBoxSizeMode.CenterImage;
            this.pictureBox1.TabIndex = 2;
            this.pictureBox1.TabStop = false;
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = TalneMex.Properties.Resources.paypal;
            this.pictureBox2.Location = new Point(10, 131);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new Size(118, 53);
            this.pictureBox2.SizeMode = PictureBoxSizeMode.AutoSize;
            this.pictureBox2.TabIndex = 12;
            this.pictureBox2.TabStop = false;
            // 
            // WaitForPayment
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.Window;
            this.ClientSize = new Size(427, 220);
            this.ControlBox = false;
            this.Controls.Add(this.pictureBox2);
            this.Controls.Add(this.panelBottom);
            this.Controls.Add(this.textBoxMsg);
            this.Controls.Add(this.pictureBoxLoading);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Name = "WaitForPayment";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Waiting For Payment Confirmation";
            this.Shown += new EventHandler(this.WaitForPayment_Shown);
            this.FormClosing += new FormClosingEventHandler(this.WaitForPayment_FormClosing);
            ((ISupportInitialize)(this.pictureBoxLoading)).EndInit();
            this.panelBottom.ResumeLayout(false);
            ((ISupportInitialize)(this.pictureBox1)).EndInit();
            ((ISupportInitialize)(this.pictureBox2)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
         
        public WaitForPayment(ClientComServices.ClientComService comService)
        {
            InitializeComponent();

            this._comService = comService;
            // A dialog closed before any result is posted reports NoPayment.
            _paymentRcvStatus = PaymentRcvStatus.NoPayment;

            //Thread
            _thread = null;
        }

        //############################################################## Form function ##############################################################
        private void WaitForPayment_Shown(object sender, System.EventArgs e)
        {
            // Shown fires after the form is first displayed, so its window handle exists before
            // the worker tries BeginInvoke.
            setWaitForPayment();
            StartThread();
        }

        public PaymentRcvStatus GetResult()
        {
            return _paymentRcvStatus;
        }

        //############################################################## Thread ##############################################################
        private void StartThread()
        {
            this._thread = new Thread(CheckUserPrimumThread);
            this._thread.Name = "CheckUserSubscriptionThread";
            this._thread.Start();
        }

        private void CheckUserPrimumThread()
        {
            this._threadLoop = true;
            int checkCount = 0;
            bool gotPremiumPayment = false;

            ClientUtilities.Log.WriteLine(ClientUtilities.Log.MsgType.INFO, "Check user primum thread started");

            try
            {
                while (this._threadLoop == true)
                {
                    // The service is asked before the counter is tested. checkCount 0 to 19 each
                    // lead to a sleep, and at 20 one last check is made before stopping, for 21
                    // calls and 20 sleeps in all.
                    if (_comService.isPaymentDone() == true)
                    {
                        this._threadLoop = false;
                        gotPremiumPayment = true;
                    }

                    if (this._threadLoop == true)
                    {
                        if (checkCount == NumOfTries)
                        {
                            this._threadLoop = false;
                        }
                        else
                        {
                            checkCount++;
                            // An Interrupt from FormClosing takes effect in this sleep and raises
                            // ThreadInterruptedException.
                            Thread.Sleep(SleepTime);
                        }
                    }
                } //End while

                // Reached when polling ends without an interrupt; exactly one of the two results
                // is posted.
                if (gotPremiumPayment == true)
                {
                    GotPremiumPayment();
                    ClientUtilities.Log.WriteLine(ClientUtilities.Log.MsgType.INFO, "Got premium payment");
                }
                else
                {
                    NoPayment();
                    ClientUtilities.Log.WriteLine(ClientUtilities.Log.MsgType.INFO, "No premium payment received");
                }

            }
            catch (ThreadInterruptedException)
            {
                // No result is posted, so the status keeps its last value.
                ClientUtilities.Log.WriteLine(ClientUtilities.Log.MsgType.WARN, "Thread was interrupted");
                return;
            }
            catch (Exception ex)
            {
                // Other failures, such as one from the service call, end polling without posting a
                // result, so the form stays in the waiting state until the user cancels.
                ClientUtilities.Log.WriteLine(ClientUtilities.Log.MsgType.ERR, "Exception at thread. error = " + ex.Message);
            }

        } //End thread

        private void NoPayment()
        {
            try
            {
                // BeginInvoke queues the handler without waiting. It can throw if the form is gone
                // by then, which is caught and logged here.
                this.BeginInvoke(new GotPaymentDelegate(NoPayment_Done));
            }
            catch (Exception ex)
            {
                ClientUtilities.Log.WriteLine(ClientUtilities.Log.MsgType.ERR, "Exception in NoPayment - BeginInvoke! Error = " + ex.Message);
            }
        }

        private void NoPayment_Done()
        {
            setNoPaymentRecived();
            // The screen and the status are both updated on the UI thread, so GetResult never sees
            // a partly finished update.
            _paymentRcvStatus = PaymentRcvStatus.NoPayment;
        }

        private void GotPremiumPayment()
        {
            try
            {
                this.BeginInvoke(new GotPaymentDelegate(GotPrimumPayment_Done));
            }
            catch (Exception ex)
            {
                ClientUtilities.Log.WriteLine(ClientUtilities.Log.MsgType.ERR, "Exception in GotSubPayment - BeginInvoke! Error = " + ex.Message);
            }
        }

        private void GotPrimumPayment_Done()
        {
            setPrimumPaymentRcv();
            _paymentRcvStatus = PaymentRcvStatus.PremiumUser;
        }

        //############################################################## UI OPERATIONS ############################################################## 

        private void setWaitForPayment()
        {       
            buttonOKExit.Text = "CANCEL";
            // CHECK AGAIN is hidden while polling, so a restart is offered only after a result is
            // shown.
            buttonCheckAgain.Visible = false;
            textBoxMsg.Text = TalneMex.Properties.Resources.WaitingToPayment;
            pictureBoxLoading.Image = TalneMex.Properties.Resources.anim_Bee;
            // The timer repaints the animated image once a second until a result stops it.
            timerGif.Enabled = true;
            this.Refresh();
        }
 
        private void setPrimumPaymentRcv()
        {
            buttonOKExit.Text = "Ok";          
            buttonCheckAgain.Visible = false;
            textBoxMsg.Text = TalneMex.Properties.Resources.PaymentPrimumRcv;
            pictureBoxLoading.Image = TalneMex.Properties.Resources.loadingFailed;
            timerGif.Enabled = false;
            this.Refresh();
        }

        private void setNoPaymentRecived()
        {
            buttonOKExit.Text = "Ok";     
            // Only the no-payment outcome offers another round of polling.
            buttonCheckAgain.Visible = true;
            textBoxMsg.Text = TalneMex.Properties.Resources.NoPaymentRcv;
            pictureBoxLoading.Image = TalneMex.Properties.Resources.loadingFailed;
            timerGif.Enabled = false; 
            this.Refresh();
        }

        private void timerGif_Tick(object sender, System.EventArgs e)
        {
            pictureBoxLoading.Refresh();
        }


        //#############################################################
        	private void buttonCheckAgain_Click(object sender, EventArgs e)
		{
            // Resets the waiting screen and starts a fresh thread, which replaces the stored
            // reference.
            setWaitForPayment();
            StartThread();
        }

        private void ShowMessageBox(string mainMessage, string detailMessage)
        {
            // Logs the message through the service, then shows it in a modal message form that is
            // disposed once closed.
            _comService.LogUpdate(mainMessage, detailMessage);
            MessageForm mf = new MessageForm(_comService, null);
            mf.Message(mainMessage, detailMessage);
            mf.ShowDialog();
            mf.Dispose();
        }

        //############################################
        private void WaitForPayment_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // The flag is cleared first, so a worker inside a service call exits at its next
                // flag test. The interrupt then breaks a worker out of its sleep at once.
                this._threadLoop = false;
                if (this._thread != null)
                    this._thread.Interrupt();
                this._thread = null;
            }
            catch (Exception ex)
            {
                ClientUtilities.Log.WriteLine(ClientUtilities.Log.MsgType.ERR, "Exception while closing WFP form! error= " + ex.Message);
            }
        }

        private void buttonOKExit_Click(object sender, EventArgs e)
        {
            timerGif.Enabled = false;
            // Close raises FormClosing, which stops the worker, and then the caller's ShowDialog
            // returns.
            this.Close();
        }

        private void buttonOKExit_MouseEnter(object sender, EventArgs e)
        {
            // Hover image; MouseLeave restores the normal bar image.
            buttonOKExit.BackgroundImage = TalneMex.Properties.Resources.btn_graybar_hov;
        }

        private void buttonOKExit_MouseLeave(object sender, EventArgs e)
        {
            buttonOKExit.BackgroundImage = TalneMex.Properties.Resources.btn_graybar;
        }

        private void buttonCheckAgain_MouseEnter(object sender, EventArgs e)
        {
            buttonCheckAgain.BackgroundImage = TalneMex.Properties.Resources.btn_graybar_hov;
        }

        private void buttonCheckAgain_MouseLeave(object sender, EventArgs e)
        {
            buttonCheckAgain.BackgroundImage = TalneMex.Properties.Resources.btn_graybar;
        }
    } //End class
} //End namespace
