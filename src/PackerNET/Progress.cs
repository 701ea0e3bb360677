namespace PackerNET {
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    
    
    public partial class Progress : System.Windows.Forms.Form {
        
        private System.Windows.Forms.Button btnCancel;
        
        /// <summary>
        /// Public so the form that opens this dialog can move the bar directly.
        /// </summary>
        public System.Windows.Forms.ProgressBar prbProgress;
        
        /// <summary>
        /// Public so the owner can show the file currently being processed.
        /// </summary>
        public System.Windows.Forms.Label lblFileName;
        
        private System.Windows.Forms.Label label1;
        
        private System.ComponentModel.IContainer components;
        
        public Progress() {
            this.InitializeComponent();
        }
        
        protected override void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing) {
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
            System.Drawing.Point point1 = new System.Drawing.Point(304, 88);
            this.btnCancel.Location = point1;
            this.btnCancel.Name = "btnCancel";
            System.Drawing.Size size1 = new System.Drawing.Size(64, 23);
            this.btnCancel.Size = size1;
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // prbProgress
            // 
            System.Drawing.Point point2 = new System.Drawing.Point(8, 56);
            this.prbProgress.Location = point2;
            this.prbProgress.Name = "prbProgress";
            System.Drawing.Size size2 = new System.Drawing.Size(360, 23);
            this.prbProgress.Size = size2;
            this.prbProgress.TabIndex = 6;
            // 
            // lblFileName
            // 
            System.Drawing.Point point3 = new System.Drawing.Point(8, 24);
            this.lblFileName.Location = point3;
            this.lblFileName.Name = "lblFileName";
            System.Drawing.Size size3 = new System.Drawing.Size(360, 24);
            this.lblFileName.Size = size3;
            this.lblFileName.TabIndex = 8;
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            System.Drawing.Point point4 = new System.Drawing.Point(8, 5);
            this.label1.Location = point4;
            this.label1.Name = "label1";
            System.Drawing.Size size4 = new System.Drawing.Size(100, 12);
            this.label1.Size = size4;
            this.label1.TabIndex = 9;
            this.label1.Text = "Current file:";
            // 
            // Progress
            // 
            System.Drawing.Size size5 = new System.Drawing.Size(5, 13);
            this.AutoScaleBaseSize = size5;
            System.Drawing.Size size6 = new System.Drawing.Size(378, 114);
            this.ClientSize = size6;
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
        
        /// <summary>
        /// Cancel only closes the dialog. The Closed handler wired in InitializeComponent runs as a
        /// result.
        /// </summary>
        private void btnCancel_Click(object sender, System.EventArgs e) {
            this.Close();
        }
        
        /// <summary>
        /// Tells the job behind the dialog to stop between files.
        /// </summary>
        private void Progress_Closed(object sender, System.EventArgs e) {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }
    }
}
