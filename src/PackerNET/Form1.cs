namespace PackerNET {
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    
    
    public partial class Form1 : System.Windows.Forms.Form {
        
        private System.Windows.Forms.MainMenu mainMenu1;
        
        private System.Windows.Forms.MenuItem menuItem1;
        
        private System.Windows.Forms.MenuItem menuItem2;
        
        private System.Windows.Forms.MenuItem menuItem3;
        
        private System.Windows.Forms.MenuItem menuItem4;
        
        private System.Windows.Forms.MenuItem menuItem5;
        
        private System.Windows.Forms.MenuItem menuItem6;
        
        private System.Windows.Forms.MenuItem menuItem11;
        
        private System.Windows.Forms.GroupBox groupBox1;
        
        private System.Windows.Forms.ImageList Icons;
        
        private System.Windows.Forms.GroupBox groupBox2;
        
        private System.Windows.Forms.TrackBar trbBlockSize;
        
        private System.Windows.Forms.Label lblBlockSize;
        
        private System.Windows.Forms.Button btnAddFiles;
        
        private System.Windows.Forms.Button btnAddDirs;
        
        private System.Windows.Forms.Button btnRemove;
        
        private System.Windows.Forms.Button btnNew;
        
        private System.Windows.Forms.Button btnOpen;
        
        private System.Windows.Forms.Button btnSave;
        
        private System.Windows.Forms.CheckBox chkLZ;
        
        private System.Windows.Forms.CheckBox chkLZMA;
        
        private System.Windows.Forms.OpenFileDialog dlgOpenArchive;
        
        private System.Windows.Forms.SaveFileDialog dlgSaveArchive;
        
        private System.Windows.Forms.OpenFileDialog dlgAddFiles;
        
        private System.Windows.Forms.FolderBrowserDialog dlgAddDir;
        
        private System.Windows.Forms.ListView lvFiles;
        
        private System.Windows.Forms.Button btnTest;
        
        private System.Windows.Forms.Button btnExtract;
        
        private System.Windows.Forms.FolderBrowserDialog dlgSelectDir;
        
        private System.Windows.Forms.CheckBox chkLZO;
        
        private System.Windows.Forms.GroupBox groupBox3;
        
        private System.Windows.Forms.Label lblDriveSpeed;
        
        private System.Windows.Forms.TrackBar trbDriveSpeed;
        
        private System.Windows.Forms.Label lblDriveType;
        
        private System.Windows.Forms.RadioButton rbtSpeed;
        
        private System.Windows.Forms.RadioButton rbtSize;
        
        private System.Windows.Forms.Timer timer1;
        
        private System.Windows.Forms.ColumnHeader columnHeader1;
        
        private System.Windows.Forms.ColumnHeader columnHeader2;
        
        private System.Windows.Forms.Label lblDriveCap;
        
        private System.Windows.Forms.GroupBox groupBox4;
        
        private System.Windows.Forms.Label lblRootDir;
        
        private System.Windows.Forms.Button btnSetRootDir;
        
        private System.ComponentModel.IContainer components;
        
        private string pakName;
        
        private Progress ProgressForm;
        
        public Form1() {
            this.InitializeComponent();
        }
        
        protected override void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing) {
            if ((disposing && (this.components != null))) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        /// <summary>
        /// Starts a fresh list. Every control needed to build an archive is enabled, but Extract
        /// stays off.
        /// </summary>
        private void New(object sender, System.EventArgs e) {
            this.lvFiles.Items.Clear();
            this.btnExtract.Enabled = false;
            this.btnAddDirs.Enabled = true;
            this.btnAddFiles.Enabled = true;
            this.btnRemove.Enabled = true;
            this.btnSave.Enabled = true;
            this.menuItem5.Enabled = true;
            this.groupBox1.Enabled = true;
            this.groupBox2.Enabled = true;
            this.groupBox3.Enabled = true;
        }
        
        private void Remove(object sender, System.EventArgs e) {
            // Walks backwards so RemoveAt never shifts the index of an item still to be visited.
            // With no selection, nothing is removed.
            for (int i = (this.lvFiles.Items.Count - 1); (0 <= i); i = (i - 1)) {
                if (this.lvFiles.Items[i].Selected) {
                    this.lvFiles.Items.RemoveAt(i);
                }
            }
        }
        
        /// <summary>
        /// Closing the main form ends Application.Run and with it the program.
        /// </summary>
        private void menuItem11_Click(object sender, System.EventArgs e) {
            this.Close();
        }
        
        /// <summary>
        /// Buttons and menu items route to the same methods, so both paths behave the same.
        /// </summary>
        private void btnNew_Click(object sender, System.EventArgs e) {
            this.New(sender, e);
        }
        
        private void menuItem3_Click(object sender, System.EventArgs e) {
            this.New(sender, e);
        }
        
        private void menuItem4_Click(object sender, System.EventArgs e) {
            this.Open(sender, e);
        }
        
        private void menuItem5_Click(object sender, System.EventArgs e) {
            this.Save(sender, e);
        }
        
        private void btnOpen_Click(object sender, System.EventArgs e) {
            this.Open(sender, e);
        }
        
        private void btnSave_Click(object sender, System.EventArgs e) {
            this.Save(sender, e);
        }
        
        private void btnAddFiles_Click(object sender, System.EventArgs e) {
            this.AddFiles(sender, e);
        }
        
        private void btnAddDirs_Click(object sender, System.EventArgs e) {
            this.AddDir(sender, e);
        }
        
        private void btnRemove_Click(object sender, System.EventArgs e) {
            this.Remove(sender, e);
        }
        
        /// <summary>
        /// Reruns the block-size and checkbox handlers on every activation, so whatever they derive
        /// is recomputed each time the window regains focus, including after any dialog closes.
        /// </summary>
        private void Form1_Activated(object sender, System.EventArgs e) {
            this.trbBlockSize_ValueChanged(sender, e);
            this.Checkers_Click(sender, e);
        }
        
        private void btnExtract_Click(object sender, System.EventArgs e) {
            this.Extract(sender, e);
        }
        
        private void btnTest_Click(object sender, System.EventArgs e) {
            this.Test(sender, e);
        }
        
        /// <summary>
        /// Cuts the file name off the executable path to get its folder. This relies on the path
        /// containing a backslash.
        /// </summary>
        private void Form1_Load(object sender, System.EventArgs e) {
            string text1 = System.Windows.Forms.Application.ExecutablePath;
            int num3 = text1.Length;
            int num2 = (num3 - 1);
            // Scans back from the end until the character before num3 is the last backslash.
            if ((text1[num2] != '\\')) {
                do {
                    int num1 = num2;
                    num2 = (num1 - 1);
                    num3 = num1;
                } while ((text1[num2] != '\\'));
            }
            // For "C:\Tools\PackerNET.exe" (22 chars) the scan stops with num3 = 9, so Remove(8,
            // 14) leaves "C:\Tools" without a trailing backslash.
            text1 = text1.Remove((num3 - 1), (text1.Length + (1 - num3)));
            this.dlgOpenArchive.InitialDirectory = text1;
            this.dlgSaveArchive.InitialDirectory = text1;
            this.dlgAddFiles.InitialDirectory = text1;
            this.dlgAddDir.SelectedPath = text1;
            this.dlgSelectDir.SelectedPath = text1;
            // Upper-casing only affects display. The same text is later reused as a path, which
            // works because Windows paths are case-insensitive.
            this.lblRootDir.Text = text1.ToUpper();
        }
        
        private void btnSetRootDir_Click(object sender, System.EventArgs e) {
            if ((this.dlgAddDir.ShowDialog() == System.Windows.Forms.DialogResult.OK)) {
                this.lblRootDir.Text = this.dlgAddDir.SelectedPath.ToUpper();
                // Cleared so a previous selection does not carry over into the next Add Files
                // dialog.
                this.dlgAddFiles.FileName = "";
                this.dlgAddFiles.InitialDirectory = this.lblRootDir.Text;
                // dlgAddDir is shared by Add Folder and Set Root, so both now start from the
                // chosen root.
                this.dlgAddDir.SelectedPath = this.lblRootDir.Text;
            }
        }
    }
}
