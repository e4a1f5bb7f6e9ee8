/*
 * A Windows Forms control that shows a transfer's progress: callers set Max, UnitsText and Value,
 * from any thread, and each setter hops to the UI thread to refresh the labels and the bar. Start
 * runs a 100 ms System.Timers.Timer whose pool-thread ticks invoke UpdateEstimatedTime, which
 * works out time left from the rate since Start. If Max is still zero after more than seven
 * seconds, that tick stops the timer, shows a message box and raises UserClickedCancel, the same
 * event the cancel button raises. Set Max before Value so the bar's Maximum already admits the
 * value, and call Stop to end the ticks.
 */
using System;
using System.Windows.Forms;

namespace XRC_9000_Launcher.FormUtil
{
    public class TransferIndicator : UserControl
    {
        /// <summary>
        /// Raised by the cancel button and also by the seven-second no-total timeout in
        /// UpdateEstimatedTime.
        /// </summary>
        public event EventHandler UserClickedCancel;
        protected bool isCancelTransfer = false;

        protected System.Windows.Forms.Label lblStatus;
        protected System.Windows.Forms.GroupBox grpCurrentStatus;
        protected System.Windows.Forms.Panel panelStatHolder;
        protected System.Windows.Forms.Label lblTotalToComplete;
        protected System.Windows.Forms.Label lblSlash;
        protected System.Windows.Forms.Label lblUnitsCompleted;
        protected System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.Label lblPercentage;
        private System.Windows.Forms.Label lblETR;
        private System.Windows.Forms.Label lblETRLbl;
        private System.Windows.Forms.Button btnCancel;
        private System.ComponentModel.IContainer components = null;

        public TransferIndicator()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Storing the value and then calling UpdateProgress refreshes the percentage, units and
        /// bar together; hidden from the designer's property grid.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public int Value
        {
            get { return this.value; }
            set
            {
                this.value = value;
                UpdateProgress();
            }
        }

        int value = 0;

        /// <summary>
        /// Zero means no total has arrived yet, which is what the timeout in UpdateEstimatedTime
        /// checks for.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public UInt64 Max
        {
            get { return _max; }
            set
            {
                _max = value;
                UpdateMax();
            }
        }

        UInt64 _max = 0;

        [System.ComponentModel.Browsable(false)]
        public string Status
        {
            get { return lblStatus.Text; }
            set
            {
                SetStatusDisplay(value);
            }
        }

        /// <summary>
        /// Does nothing in design mode; off the UI thread it calls itself again through a
        /// synchronous Invoke, so the caller waits until the label has changed.
        /// </summary>
        protected void SetStatusDisplay(string text)
        {
            if (!DesignMode)
            {
                if (!this.InvokeRequired)
                {
                    lblStatus.Text = text;
                }
                else
                {
                    this.Invoke((MethodInvoker)(() =>
                    {
                        SetStatusDisplay(text);
                    }));
                }
            }
            else
            {

            }
        }

        #region Updating Methods
        /// <summary>
        /// Unlike the other updaters this marshals with BeginInvoke, so a worker thread reporting
        /// progress does not wait for the UI; if the control is already disposed the post is
        /// dropped.
        /// </summary>
        protected void UpdateProgress()
        {
            if (!DesignMode)
            {

                if (!this.InvokeRequired)
                {
                    //Update percent
                    if (value > 0 && _max != 0)
                    {
                        // Convert.ToInt16 rounds half to even: value 37 of 200 gives 18.5, shown
                        // as 18; value 3 of 8 gives 37.5, shown as 38.
                        int percentage = Convert.ToInt16(((double)value / (double)_max) * 100);
                        lblPercentage.Text = string.Format(Translator.Lang.GetString("@TransferIndicator_Percent"), percentage.ToString());
                        lblUnitsCompleted.Text = value.ToString();

                        //Update progress bar
                        UpdateProgressBar(value);
                        lastPercentage = percentage;
                    }
                    else
                    {
                        // Taken when value is zero or Max is still unknown; the percentage reads 0 and
                        // the units label shows the value, while the bar keeps its last contents.
                        lblPercentage.Text = string.Format(Translator.Lang.GetString("@TransferIndicator_Percent"), 0);
                        lblUnitsCompleted.Text = value.ToString();
                    }
                }
                else
                {
                    try
                    {
                        this.BeginInvoke(new Action(UpdateProgress));
                    }
                    catch (ObjectDisposedException)
                    {
                        //ignore b/c it has been closed
                    }
                }
            }
        }

        protected void UpdateMax()
        {
            if (!DesignMode)
            {
                if (!this.InvokeRequired)
                {
                    // For Max 200 and units text "KB" the label reads "200 KB"; the bar's Maximum
                    // follows Max, capped at int.MaxValue.
                    lblTotalToComplete.Text = _max + " " + unitsText;
                    progressBar.Maximum = (int)Math.Min(_max, int.MaxValue);
                }
                else
                {
                    this.Invoke((MethodInvoker)(() => this.UpdateMax()));
                }
            }
        }

        protected string unitsText;

        /// <summary>
        /// Setting the units text calls UpdateMax so the total label picks up the new wording at
        /// once.
        /// </summary>
        public string UnitsText
        {
            get { return unitsText; }
            set
            {
                unitsText = value;
                UpdateMax();
            }
        }

        /// <summary>
        /// Writes the group box caption directly with no thread marshalling, so it must be set on
        /// the UI thread.
        /// </summary>
        public string Title
        {
            get { return grpCurrentStatus.Text; }
            set { grpCurrentStatus.Text = value; }
        }

        bool isTimeReamainingVissible = true;
        /// <summary>
        /// Shows or hides only the time-remaining value label; its caption label stays visible.
        /// </summary>
        public bool TimeReamainingVissible
        {
            get { return isTimeReamainingVissible; }
            set
            {
                isTimeReamainingVissible = value;
                UpdateTimeRemainingVisible();
            }
        }

        public bool CancelButtonVisible
        {
            get { return btnCancel.Visible; }
            set { btnCancel.Visible = value; }

        }

        /// <summary>
        /// Values outside the bar's Minimum..Maximum range are skipped and any exception from the
        /// bar is swallowed, so the bar can lag the text labels.
        /// </summary>
        protected void UpdateProgressBar(int iValue)
        {
            if (!this.InvokeRequired)
            {
                try
                {
                    if (iValue >= progressBar.Minimum && iValue <= progressBar.Maximum)
                    {
                        progressBar.Value = iValue;
                    }
                }
                catch (Exception)
                {
                }



            }
            else
            {
                this.Invoke((MethodInvoker)(() => UpdateProgressBar(iValue)));
            }
        }

        /// <summary>
        /// Resets Max before Value, so the total label and the bar's Maximum drop to zero before
        /// Value 0 sends UpdateProgress down its zero branch. The timer is left running.
        /// </summary>
        public virtual void Clear()
        {
            if (!this.InvokeRequired)
            {
                lblStatus.Text = "";
                Max = 0;
                Value = 0;
            }
            else
            {
                this.Invoke((MethodInvoker)(() => this.Clear()));
            }
        }
        #endregion

        #region estimated time

        /// <summary>
        /// Elapsed fires on a thread-pool thread, which is why UpdateEstimatedTime marshals onto
        /// the UI thread.
        /// </summary>
        protected System.Timers.Timer estTimer;
        System.DateTime transferStartDT;

        /// <summary>
        /// Each call stops the previous timer and resets the moment that both the estimate and the
        /// seven-second timeout are measured from, then ticks every 100 ms until Stop.
        /// </summary>
        public void Start()
        {
            Stop();
            transferStartDT = System.DateTime.Now;
            estTimer = new System.Timers.Timer(100);
            estTimer.AutoReset = true;
            estTimer.Elapsed += new System.Timers.ElapsedEventHandler(estTimer_Elapsed);
            estTimer.Start();
        }

        public void Stop()
        {
            if (estTimer != null)
            {
                estTimer.Stop();
            }
        }

        /// <summary>
        /// Exceptions from a tick are swallowed so that a tick arriving after the control has gone
        /// does not fault the pool thread.
        /// </summary>
        void estTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                UpdateEstimatedTime();
            }
            catch (Exception)
            {
                //Ignore - ANR 64102
            }
        }


        private void UpdateTimeRemainingVisible()
        {
            if (!this.DesignMode)
            {
                if (!this.InvokeRequired)
                {
                    lblETR.Visible = isTimeReamainingVissible;
                }
                else
                {
                    this.Invoke((MethodInvoker)(() => this.UpdateTimeRemainingVisible()));
                }
            }
        }

        private void UpdateEstimatedTime()
        {
            if (!this.InvokeRequired)
            {
                try
                {
                    if (_max != 0)
                    {
                        //Estimated Time
                        System.TimeSpan DateDifference = System.DateTime.Now - transferStartDT;
                        double secondsElapsed = DateDifference.TotalSeconds;
                        double estSec = 0;
                        double unitsPerSec = 0;

                        //This if statement prevents a div 0 error reported in ANR 64102
                        if (value > 0 && secondsElapsed > 0)
                        {
                            unitsPerSec = value / secondsElapsed;
                            estSec = ((double)_max - value) / unitsPerSec;
                        }

                        // Convert.ToInt32 rounds the estimate to whole seconds; whole minutes and
                        // the Seconds part are shown below, so 3725 seconds reads as 62 minutes 5
                        // seconds.
                        System.TimeSpan ts = new System.TimeSpan(0, 0, 0, System.Convert.ToInt32(estSec));

                        System.Text.StringBuilder sb = new System.Text.StringBuilder();

                        // The minutes part is left out when it is zero, so a short estimate shows
                        // seconds only.
                        if ((int)ts.TotalMinutes > 0)
                        {
                            sb.Append(((int)ts.TotalMinutes).ToString());
                            sb.Append(Translator.Lang.GetString("@TransferIndicator_KEY_1"));
                        }

                        sb.Append(ts.Seconds.ToString());
                        sb.Append(Translator.Lang.GetString("@TransferIndicator_KEY_2"));
                        lblETR.Text = sb.ToString();
                    }
                    else
                    {
                        //Estimated Time
                        System.TimeSpan DateDifference = System.DateTime.Now - transferStartDT;
                        double secondsElapsed = DateDifference.TotalSeconds;

                        // No total has been set more than seven seconds after Start, so the
                        // transfer is treated as not having started.
                        if (secondsElapsed > 7)
                        {
                            lock ("")
                            {
                                // Stopping before the modal box keeps further ticks from queuing
                                // Invoke calls while it is open.
                                Stop();
                                MessageBox.Show(this, Translator.Lang.GetString("@GroupLauncher_KEY_16"),
                                    Translator.Lang.GetString("@GroupLauncher_KEY_17"), MessageBoxButtons.OK,
                                    MessageBoxIcon.Exclamation);

                                // Raised with this control as sender, where the button path passes
                                // the button.
                                UserClickedCancel(this, new EventArgs());
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    //Ignore because it is a wierd error we ran into when moving around zones, the timer elapsed
                    //Evented after the estTimer had been killed
                }
            }
            else
            {
                // A synchronous Invoke, so the timer thread waits for the UI thread to finish the
                // update.
                this.Invoke((MethodInvoker)(() => this.UpdateEstimatedTime()));
            }
        }
        #endregion
        /// <summary>
        /// Subscribers run before the timer is stopped, and nothing happens beyond Stop when none
        /// are attached.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            if (UserClickedCancel != null)
            {
                UserClickedCancel(sender, e);
            }

            Stop();
        }

        int lastPercentage = 0;

        /// <summary>
        /// Stops the timer and disposes the designer's component container only when disposing is
        /// true, then the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Stop();
            }
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sizes, positions and captions come from the control's resource file through
        /// ApplyResources. Layout is suspended until every child has been added.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TransferIndicator));
            this.lblStatus = new System.Windows.Forms.Label();
            this.grpCurrentStatus = new System.Windows.Forms.GroupBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.panelStatHolder = new System.Windows.Forms.Panel();
            this.lblETRLbl = new System.Windows.Forms.Label();
            this.lblETR = new System.Windows.Forms.Label();
            this.lblPercentage = new System.Windows.Forms.Label();
            this.lblTotalToComplete = new System.Windows.Forms.Label();
            this.lblSlash = new System.Windows.Forms.Label();
            this.lblUnitsCompleted = new System.Windows.Forms.Label();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.grpCurrentStatus.SuspendLayout();
            this.panelStatHolder.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblStatus
            // 
            resources.ApplyResources(this.lblStatus, "lblStatus");
            this.lblStatus.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblStatus.Name = "lblStatus";
            // 
            // grpCurrentStatus
            // 
            this.grpCurrentStatus.Controls.Add(this.btnCancel);
            this.grpCurrentStatus.Controls.Add(this.panelStatHolder);
            this.grpCurrentStatus.Controls.Add(this.progressBar);
            this.grpCurrentStatus.Controls.Add(this.lblStatus);
            resources.ApplyResources(this.grpCurrentStatus, "grpCurrentStatus");
            this.grpCurrentStatus.Name = "grpCurrentStatus";
            this.grpCurrentStatus.TabStop = false;
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // panelStatHolder
            // 
            resources.ApplyResources(this.panelStatHolder, "panelStatHolder");
            this.panelStatHolder.Controls.Add(this.lblETRLbl);
            this.panelStatHolder.Controls.Add(this.lblETR);
            this.panelStatHolder.Controls.Add(this.lblPercentage);
            this.panelStatHolder.Controls.Add(this.lblTotalToComplete);
            this.panelStatHolder.Controls.Add(this.lblSlash);
            this.panelStatHolder.Controls.Add(this.lblUnitsCompleted);
            this.panelStatHolder.Name = "panelStatHolder";
            // 
            // lblETRLbl
            // 
            resources.ApplyResources(this.lblETRLbl, "lblETRLbl");
            this.lblETRLbl.Name = "lblETRLbl";
            // 
            // lblETR
            // 
            resources.ApplyResources(this.lblETR, "lblETR");
            this.lblETR.Name = "lblETR";
            // 
            // lblPercentage
            // 
            resources.ApplyResources(this.lblPercentage, "lblPercentage");
            this.lblPercentage.Name = "lblPercentage";
            // 
            // lblTotalToComplete
            // 
            resources.ApplyResources(this.lblTotalToComplete, "lblTotalToComplete");
            this.lblTotalToComplete.Name = "lblTotalToComplete";
            // 
            // lblSlash
            // 
            resources.ApplyResources(this.lblSlash, "lblSlash");
            this.lblSlash.Name = "lblSlash";
            // 
            // lblUnitsCompleted
            // 
            resources.ApplyResources(this.lblUnitsCompleted, "lblUnitsCompleted");
            this.lblUnitsCompleted.Name = "lblUnitsCompleted";
            // 
            // progressBar
            // 
            resources.ApplyResources(this.progressBar, "progressBar");
            this.progressBar.Name = "progressBar";
            // 
            // TransferIndicator
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grpCurrentStatus);
            this.Name = "TransferIndicator";
            this.grpCurrentStatus.ResumeLayout(false);
            this.panelStatHolder.ResumeLayout(false);
            this.panelStatHolder.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
