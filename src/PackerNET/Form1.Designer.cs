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
            this.menuItem1 = new MenuItem("File");
            this.menuItem2 = new MenuItem("-");
            this.menuItem3 = new MenuItem("New", this.menuItem3_Click);
            this.menuItem4 = new MenuItem("Open...", this.menuItem4_Click);
            this.menuItem5 = new MenuItem("Save...", this.menuItem5_Click);
            this.menuItem6 = new MenuItem("-");
            this.menuItem11 = new MenuItem("Exit", this.menuItem11_Click);
            this.menuItem1.MenuItems.AddRange(new MenuItem[] { this.menuItem3, this.menuItem2, this.menuItem4, this.menuItem5, this.menuItem6, this.menuItem11 });
            this.mainMenu1 = new MainMenu(new MenuItem[] { this.menuItem1 });
            // lvFiles
            this.lvFiles = new ListView { Bounds = new Rectangle(8, 8, 392, 392), View = View.Details };
            this.columnHeader1 = new ColumnHeader { Text = "File", Width = 310 };
            this.columnHeader2 = new ColumnHeader { Text = "Ratio" };
            this.lvFiles.Columns.AddRange(new ColumnHeader[] { this.columnHeader1, this.columnHeader2 });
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
            // groupBox1
            this.groupBox1 = new GroupBox { Bounds = new Rectangle(408, 40, 184, 48), Text = "Methods" };
            this.chkLZ = new CheckBox { Bounds = new Rectangle(8, 20, 48, 20), Text = "LZ", Checked = true };
            this.chkLZO = new CheckBox { Bounds = new Rectangle(60, 20, 56, 20), Text = "LZO", Checked = true };
            this.chkLZMA = new CheckBox { Bounds = new Rectangle(120, 20, 60, 20), Text = "LZMA", Checked = true };
            this.chkLZ.Click += this.Checkers_Click;
            this.chkLZO.Click += this.Checkers_Click;
            this.chkLZMA.Click += this.Checkers_Click;
            this.groupBox1.Controls.AddRange(new Control[] { this.chkLZ, this.chkLZO, this.chkLZMA });
            // groupBox2
            this.groupBox2 = new GroupBox { Bounds = new Rectangle(408, 96, 184, 84), Text = "Block size" };
            this.lblBlockSize = new Label { Bounds = new Rectangle(8, 58, 168, 20) };
            this.trbBlockSize = new TrackBar { Bounds = new Rectangle(8, 16, 168, 40), Maximum = 8 };
            this.trbBlockSize.ValueChanged += this.trbBlockSize_ValueChanged;
            this.trbBlockSize.ValueChanged += this.Checkers_Click;
            this.groupBox2.Controls.AddRange(new Control[] { this.trbBlockSize, this.lblBlockSize });
            // groupBox3
            this.groupBox3 = new GroupBox { Bounds = new Rectangle(408, 188, 184, 132), Text = "Drive" };
            this.lblDriveCap = new Label { Bounds = new Rectangle(8, 20, 80, 16), Text = "Drive speed:" };
            this.lblDriveSpeed = new Label { Bounds = new Rectangle(96, 20, 80, 16) };
            this.trbDriveSpeed = new TrackBar { Bounds = new Rectangle(8, 40, 168, 40), Minimum = 1, Maximum = 100, TickFrequency = 10 };
            this.trbDriveSpeed.ValueChanged += this.Checkers_Click;
            this.lblDriveType = new Label { Bounds = new Rectangle(8, 84, 168, 16), Text = "Optimize for:" };
            this.rbtSpeed = new RadioButton { Bounds = new Rectangle(8, 104, 80, 20), Text = "speed" };
            this.rbtSpeed.Click += this.Checkers_Click;
            this.rbtSize = new RadioButton { Bounds = new Rectangle(96, 104, 80, 20), Text = "size", Checked = true };
            this.rbtSize.Click += this.Checkers_Click;
            this.groupBox3.Controls.AddRange(new Control[] { this.lblDriveCap, this.lblDriveSpeed, this.trbDriveSpeed, this.lblDriveType, this.rbtSpeed, this.rbtSize });
            // groupBox4
            this.groupBox4 = new GroupBox { Bounds = new Rectangle(408, 328, 184, 103), Text = "Root folder" };
            this.lblRootDir = new Label { Bounds = new Rectangle(8, 16, 168, 52) };
            this.btnSetRootDir = new Button { Bounds = new Rectangle(8, 72, 168, 23), Text = "Set root folder" };
            this.btnSetRootDir.Click += this.btnSetRootDir_Click;
            this.groupBox4.Controls.AddRange(new Control[] { this.lblRootDir, this.btnSetRootDir });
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
            this.Controls.AddRange(new Control[] { this.lvFiles, this.btnAddFiles, this.btnAddDirs, this.btnRemove, this.btnTest, this.btnExtract, this.btnNew, this.btnOpen, this.btnSave, this.groupBox1, this.groupBox2, this.groupBox3, this.groupBox4 });
            this.Menu = this.mainMenu1;
            this.Text = "PackerNET";
            this.Load += this.Form1_Load;
            this.Activated += this.Form1_Activated;
            this.ResumeLayout(false);
        }
    }
}
