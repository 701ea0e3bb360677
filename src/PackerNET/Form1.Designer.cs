namespace PackerNET {
    using System.Drawing;
    using System.Windows.Forms;
    
    public partial class Form1 {
        
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.Icons = new ImageList(this.components);
            this.timer1 = new Timer(this.components);
            this.SuspendLayout();
            // mainMenu1
            this.mnuFile = new MenuItem("File");
            this.mnuSeparator1 = new MenuItem("-");
            this.mnuNew = new MenuItem("New", this.mnuNew_Click);
            this.mnuOpen = new MenuItem("Open...", this.mnuOpen_Click);
            this.mnuSave = new MenuItem("Save...", this.mnuSave_Click);
            this.mnuSeparator2 = new MenuItem("-");
            this.mnuExit = new MenuItem("Exit", this.mnuExit_Click);
            this.mnuFile.MenuItems.AddRange(new MenuItem[] { this.mnuNew, this.mnuSeparator1, this.mnuOpen, this.mnuSave, this.mnuSeparator2, this.mnuExit });
            this.mainMenu1 = new MainMenu(new MenuItem[] { this.mnuFile });
            // lvFiles
            this.lvFiles = new ListView { Bounds = new Rectangle(8, 8, 392, 392), View = View.Details };
            this.colFile = new ColumnHeader { Text = "File", Width = 310 };
            this.colRatio = new ColumnHeader { Text = "Ratio" };
            this.lvFiles.Columns.AddRange(new ColumnHeader[] { this.colFile, this.colRatio });
            // buttons
            this.btnAddFiles = new Button { Bounds = new Rectangle(8, 408, 72, 23), Text = "Add files" };
            this.btnAddFiles.Click += this.btnAddFiles_Click;
            this.btnAddDirs = new Button { Bounds = new Rectangle(88, 408, 72, 23), Text = "Add folder" };
            this.btnAddDirs.Click += this.btnAddDirs_Click;
            this.btnRemove = new Button { Bounds = new Rectangle(168, 408, 72, 23), Text = "Remove" };
            this.btnRemove.Click += this.btnRemove_Click;
            this.btnTest = new Button { Bounds = new Rectangle(248, 408, 72, 23), Text = "Test", Enabled = false };
            this.btnTest.Click += this.btnTest_Click;
            this.btnExtract = new Button { Bounds = new Rectangle(328, 408, 72, 23), Text = "Extract", Enabled = false };
            this.btnExtract.Click += this.btnExtract_Click;
            this.btnNew = new Button { Bounds = new Rectangle(408, 8, 56, 23), Text = "New" };
            this.btnNew.Click += this.btnNew_Click;
            this.btnOpen = new Button { Bounds = new Rectangle(472, 8, 56, 23), Text = "Open" };
            this.btnOpen.Click += this.btnOpen_Click;
            this.btnSave = new Button { Bounds = new Rectangle(536, 8, 56, 23), Text = "Save" };
            this.btnSave.Click += this.btnSave_Click;
            // grpMethods
            this.grpMethods = new GroupBox { Bounds = new Rectangle(408, 40, 184, 48), Text = "Methods" };
            this.chkLZ = new CheckBox { Bounds = new Rectangle(8, 20, 48, 20), Text = "LZ", Checked = true };
            this.chkLZO = new CheckBox { Bounds = new Rectangle(60, 20, 56, 20), Text = "LZO", Checked = true };
            this.chkLZMA = new CheckBox { Bounds = new Rectangle(120, 20, 60, 20), Text = "LZMA", Checked = true };
            this.chkLZ.Click += this.Checkers_Click;
            this.chkLZO.Click += this.Checkers_Click;
            this.chkLZMA.Click += this.Checkers_Click;
            this.grpMethods.Controls.AddRange(new Control[] { this.chkLZ, this.chkLZO, this.chkLZMA });
            // grpBlockSize
            this.grpBlockSize = new GroupBox { Bounds = new Rectangle(408, 96, 184, 84), Text = "Block size" };
            this.lblBlockSize = new Label { Bounds = new Rectangle(8, 58, 168, 20) };
            this.trbBlockSize = new TrackBar { Bounds = new Rectangle(8, 16, 168, 40), Maximum = 8 };
            this.trbBlockSize.ValueChanged += this.trbBlockSize_ValueChanged;
            this.trbBlockSize.ValueChanged += this.Checkers_Click;
            this.grpBlockSize.Controls.AddRange(new Control[] { this.trbBlockSize, this.lblBlockSize });
            // grpDrive
            this.grpDrive = new GroupBox { Bounds = new Rectangle(408, 188, 184, 132), Text = "Drive" };
            this.lblDriveCap = new Label { Bounds = new Rectangle(8, 20, 80, 16), Text = "Drive speed:" };
            this.lblDriveSpeed = new Label { Bounds = new Rectangle(96, 20, 80, 16) };
            this.trbDriveSpeed = new TrackBar { Bounds = new Rectangle(8, 40, 168, 40), Minimum = 1, Maximum = 100, TickFrequency = 10 };
            this.trbDriveSpeed.ValueChanged += this.Checkers_Click;
            this.lblDriveType = new Label { Bounds = new Rectangle(8, 84, 168, 16), Text = "Optimize for:" };
            this.rbtSpeed = new RadioButton { Bounds = new Rectangle(8, 104, 80, 20), Text = "speed" };
            this.rbtSpeed.Click += this.Checkers_Click;
            this.rbtSize = new RadioButton { Bounds = new Rectangle(96, 104, 80, 20), Text = "size", Checked = true };
            this.rbtSize.Click += this.Checkers_Click;
            this.grpDrive.Controls.AddRange(new Control[] { this.lblDriveCap, this.lblDriveSpeed, this.trbDriveSpeed, this.lblDriveType, this.rbtSpeed, this.rbtSize });
            // grpRootDir
            this.grpRootDir = new GroupBox { Bounds = new Rectangle(408, 328, 184, 103), Text = "Root folder" };
            this.lblRootDir = new Label { Bounds = new Rectangle(8, 16, 168, 52) };
            this.btnSetRootDir = new Button { Bounds = new Rectangle(8, 72, 168, 23), Text = "Set root folder" };
            this.btnSetRootDir.Click += this.btnSetRootDir_Click;
            this.grpRootDir.Controls.AddRange(new Control[] { this.lblRootDir, this.btnSetRootDir });
            // dialogs
            this.dlgOpenArchive = new OpenFileDialog { Filter = "Pak files (*.pak)|*.pak|All files (*.*)|*.*" };
            this.dlgSaveArchive = new SaveFileDialog { Filter = this.dlgOpenArchive.Filter };
            this.dlgAddFiles = new OpenFileDialog { Multiselect = true };
            this.dlgAddDir = new FolderBrowserDialog();
            this.dlgSelectDir = new FolderBrowserDialog();
            // Form1
            this.trbBlockSize.Value = 4;
            this.trbDriveSpeed.Value = 10;
            this.ClientSize = new Size(600, 440);
            this.Controls.AddRange(new Control[] { this.lvFiles, this.btnAddFiles, this.btnAddDirs, this.btnRemove, this.btnTest, this.btnExtract, this.btnNew, this.btnOpen, this.btnSave, this.grpMethods, this.grpBlockSize, this.grpDrive, this.grpRootDir });
            this.Menu = this.mainMenu1;
            this.Text = "PackerNET";
            this.Load += this.Form1_Load;
            this.Activated += this.Form1_Activated;
            this.ResumeLayout(false);
        }
    }
}
