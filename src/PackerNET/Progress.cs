/*
 * A small modeless dialog where Form1 shows the current file and advances the bar. Form1 sets the
 * bar and the label directly, so both are public, and it stops its job once this form's
 * DialogResult becomes Cancel.
 */
namespace PackerNET {
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    
    
    public partial class Progress : System.Windows.Forms.Form {
        
        private System.Windows.Forms.Button btnCancel;
        
        public System.Windows.Forms.ProgressBar prbProgress;
        
        public System.Windows.Forms.Label lblFileName;
        
        private System.Windows.Forms.Label label1;
        
        private System.ComponentModel.IContainer components;
        
        public Progress() {
            this.InitializeComponent();
        }
        
        protected override void Dispose(bool disposing) {
            if ((disposing && (this.components != null))) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        private void InitializeComponent() {
            this.btnCancel = new System.Windows.Forms.Button();
            this.prbProgress = new System.Windows.Forms.ProgressBar();
            this.lblFileName = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(304, 88);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(64, 23);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // prbProgress
            // 
            this.prbProgress.Location = new System.Drawing.Point(8, 56);
            this.prbProgress.Name = "prbProgress";
            this.prbProgress.Size = new System.Drawing.Size(360, 23);
            this.prbProgress.TabIndex = 6;
            // 
            // lblFileName
            // 
            this.lblFileName.Location = new System.Drawing.Point(8, 24);
            this.lblFileName.Name = "lblFileName";
            this.lblFileName.Size = new System.Drawing.Size(360, 24);
            this.lblFileName.TabIndex = 8;
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label1.Location = new System.Drawing.Point(8, 5);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(100, 12);
            this.label1.TabIndex = 9;
            this.label1.Text = "Current file:";
            // 
            // Progress
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(378, 114);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.prbProgress);
            this.Controls.Add(this.lblFileName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Progress";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Progress";
            this.Closed += new System.EventHandler(this.Progress_Closed);
            this.ResumeLayout(false);
        }
        
        private void btnCancel_Click(object sender, System.EventArgs e) {
            this.Close();
        }
        
        /// <summary>
        /// Tells the job behind the dialog to stop between files.
        /// </summary>
        private void Progress_Closed(object sender, System.EventArgs e) {
            // Closed fires for the Cancel button and for the title bar's close box alike, so
            // either one stops the job at the next Step.
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }
    }
}
