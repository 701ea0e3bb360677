/*
 * Main window of a pak builder and reader that drives the native engine through Module. After New,
 * the list holds disk paths with a predicted ratio that follows the block size, method and speed
 * controls, and Save writes those files into a pak through a block packer. After Open, the list
 * holds the pak's stored names, editing is switched off, and Test and Extract work on that pak.
 * pakName, set by Save or Open, is the pak that ReadNames reads. Every string sent to native code
 * comes from NewString and is freed with Module.delete after the call, and each MFEngine lives on
 * the stack between EngineCreate and EngineDestroy within one method.
 */
namespace PackerNET {
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.IO;
    using System.Windows.Forms;
    
    
    public partial class Form1 : System.Windows.Forms.Form {
        
        private System.Windows.Forms.MainMenu mainMenu1;
        
        private System.Windows.Forms.MenuItem mnuFile;
        
        private System.Windows.Forms.MenuItem mnuSeparator1;
        
        private System.Windows.Forms.MenuItem mnuNew;
        
        private System.Windows.Forms.MenuItem mnuOpen;
        
        private System.Windows.Forms.MenuItem mnuSave;
        
        private System.Windows.Forms.MenuItem mnuSeparator2;
        
        private System.Windows.Forms.MenuItem mnuExit;
        
        private System.Windows.Forms.GroupBox grpMethods;
        
        private System.Windows.Forms.ImageList Icons;
        
        private System.Windows.Forms.GroupBox grpBlockSize;
        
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
        
        private System.Windows.Forms.GroupBox grpDrive;
        
        private System.Windows.Forms.Label lblDriveSpeed;
        
        private System.Windows.Forms.TrackBar trbDriveSpeed;
        
        private System.Windows.Forms.Label lblDriveType;
        
        private System.Windows.Forms.RadioButton rbtSpeed;
        
        private System.Windows.Forms.RadioButton rbtSize;
        
        private System.Windows.Forms.Timer timer1;
        
        private System.Windows.Forms.ColumnHeader colFile;
        
        private System.Windows.Forms.ColumnHeader colRatio;
        
        private System.Windows.Forms.Label lblDriveCap;
        
        private System.Windows.Forms.GroupBox grpRootDir;
        
        private System.Windows.Forms.Label lblRootDir;
        
        private System.Windows.Forms.Button btnSetRootDir;
        
        private System.ComponentModel.IContainer components;
        
        /// <summary>
        /// Path of the pak last saved or opened; ReadNames reads it, and it stays null until Save
        /// or Open sets it.
        /// </summary>
        private string pakName;
        
        /// <summary>
        /// Progress dialog of the running Save or Extract; ShowProgress replaces it for each job,
        /// and Step polls it for Cancel.
        /// </summary>
        private Progress ProgressForm;
        
        public Form1() {
            this.InitializeComponent();
        }
        
        protected override void Dispose(bool disposing) {
            if ((disposing && (this.components != null))) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        /// <summary>
        /// Switches to editing mode, the exact reverse of Open's switches. Extract stays off until
        /// a pak is opened, and the Test button is left as it was.
        /// </summary>
        private void New(object sender, System.EventArgs e) {
            this.lvFiles.Items.Clear();
            this.btnExtract.Enabled = false;
            this.btnAddDirs.Enabled = true;
            this.btnAddFiles.Enabled = true;
            this.btnRemove.Enabled = true;
            this.btnSave.Enabled = true;
            this.mnuSave.Enabled = true;
            this.grpMethods.Enabled = true;
            this.grpBlockSize.Enabled = true;
            this.grpDrive.Enabled = true;
        }
        
        private void Remove(object sender, System.EventArgs e) {
            // Walks from the end so RemoveAt never shifts an item not yet visited; a forward loop
            // would skip the item after each removed one.
            for (int i = (this.lvFiles.Items.Count - 1); (0 <= i); i = (i - 1)) {
                if (this.lvFiles.Items[i].Selected) {
                    this.lvFiles.Items.RemoveAt(i);
                }
            }
        }
        
        private void mnuExit_Click(object sender, System.EventArgs e) {
            this.Close();
        }
        
        private void btnNew_Click(object sender, System.EventArgs e) {
            this.New(sender, e);
        }
        
        private void mnuNew_Click(object sender, System.EventArgs e) {
            this.New(sender, e);
        }
        
        private void mnuOpen_Click(object sender, System.EventArgs e) {
            this.Open(sender, e);
        }
        
        private void mnuSave_Click(object sender, System.EventArgs e) {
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
        /// Each time the window is activated, for example after a dialog closes, the block size
        /// label, the speed label and, in editing mode, every row's ratio are recomputed, at the
        /// cost of one native engine per row.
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
        /// containing the system's directory separator.
        /// </summary>
        private void Form1_Load(object sender, System.EventArgs e) {
            string dir = System.Windows.Forms.Application.ExecutablePath;
            int end = dir.Length;
            int separator = (end - 1);
            // Scans back from the end until the character before end is the last separator.
            if ((dir[separator] != System.IO.Path.DirectorySeparatorChar)) {
                do {
                    int previous = separator;
                    separator = (previous - 1);
                    end = previous;
                } while ((dir[separator] != System.IO.Path.DirectorySeparatorChar));
            }
            // For "C:\Tools\PackerNET.exe" (22 chars) the scan stops with end = 9, so Remove(8,
            // 14) leaves "C:\Tools" without a trailing backslash.
            dir = dir.Remove((end - 1), (dir.Length + (1 - end)));
            // Every file and folder dialog starts in the executable's folder, and the root label
            // holds it upper-cased because StoredName compares upper-cased paths.
            this.dlgOpenArchive.InitialDirectory = dir;
            this.dlgSaveArchive.InitialDirectory = dir;
            this.dlgAddFiles.InitialDirectory = dir;
            this.dlgAddDir.SelectedPath = dir;
            this.dlgSelectDir.SelectedPath = dir;
            this.lblRootDir.Text = dir.ToUpper();
        }
        
        private void btnSetRootDir_Click(object sender, System.EventArgs e) {
            // The add-folder dialog doubles as the root picker; after a choice, later file and
            // folder additions start from the new root.
            if ((this.dlgAddDir.ShowDialog() == System.Windows.Forms.DialogResult.OK)) {
                this.lblRootDir.Text = this.dlgAddDir.SelectedPath.ToUpper();
                this.dlgAddFiles.FileName = "";
                this.dlgAddFiles.InitialDirectory = this.lblRootDir.Text;
                this.dlgAddDir.SelectedPath = this.lblRootDir.Text;
            }
        }
        
        private int BlockSize() {
            // Each trackbar step doubles the size from 4096 bytes: value 0 gives 4 KB, and value 3
            // gives 32768 bytes, which is 32 KB.
            return (4096 << this.trbBlockSize.Value);
        }
        
        private int Methods() {
            // Bit mask of allowed methods, with LZ 1, LZO 2 and LZMA 4: LZ with LZMA gives 5, and
            // no boxes give 0.
            return ((this.chkLZ.Checked ? 1 : 0) | (this.chkLZO.Checked ? 2 : 0) | (this.chkLZMA.Checked ? 4 : 0));
        }
        
        /// <summary>
        /// The drive speed in MB/s, or 0 when the pak is to be smallest.
        /// </summary>
        private int Speed() {
            return (this.rbtSpeed.Checked ? this.trbDriveSpeed.Value : 0);
        }
        
        /// <summary>
        /// Returns a 256-byte buffer from Module.@new that holds str as a C string; the caller
        /// frees it with Module.delete after the native call.
        /// </summary>
        internal static unsafe sbyte* NewString(string str) {
            sbyte* pchar = ((sbyte*) (Module.@new(256)));
            Module.StrToChar(str, pchar);
            return pchar;
        }
        
        /// <summary>
        /// The ratio column's text for a file on disk: packed size / size with the current settings.
        /// </summary>
        private unsafe string Ratio(string file) {
            MFEngine engine;
            // A fresh engine for this one query, destroyed before returning, so no native state
            // carries over between rows.
            Module.EngineCreate(&engine);
            sbyte* name = NewString(file);
            int blockSize = this.BlockSize(), methods = this.Methods(), speed = this.Speed(), method, packed;
            float ratio = Module.PackerFileRatio(engine.packer, name, &blockSize, &methods, &speed, &method, &packed);
            Module.delete(name);
            Module.EngineDestroy(&engine);
            // Rounded to three decimals, so 0.4567 shows as 0.457, with the current culture's
            // decimal separator.
            return ratio.ToString("0.000");
        }
        
        private void AddRow(string file) {
            // The first column keeps the full disk path, which Checkers_Click, Save and StoredName
            // read back as the item's Text.
            this.lvFiles.Items.Add(new ListViewItem(new string[] { file, this.Ratio(file) }));
        }
        
        private void AddFiles(object sender, EventArgs e) {
            if ((this.dlgAddFiles.ShowDialog() == DialogResult.OK)) {
                // Each selected file becomes one row; a file already listed is added again as a
                // second row.
                foreach (string file in this.dlgAddFiles.FileNames) {
                    this.AddRow(file);
                }
            }
        }
        
        private void AddDir(object sender, EventArgs e) {
            if ((this.dlgAddDir.ShowDialog() == DialogResult.OK)) {
                this.AddTree(this.dlgAddDir.SelectedPath);
            }
        }
        
        /// <summary>
        /// Adds a row for every file below dir, going into its folders.
        /// </summary>
        private unsafe void AddTree(string dir) {
            _WIN32_FIND_DATAA data;
            // For dir C:\Data the pattern is C:\Data\*.*, which matches every entry, subfolders
            // included.
            sbyte* pattern = NewString(dir + Path.DirectorySeparatorChar + "*.*");
            void* find = Module.FindFirstFileA(pattern, &data);
            Module.delete(pattern);
            // A folder that cannot be searched adds nothing.
            if ((find != ((void*) (-1)))) {
                do {
                    string name = new string(data.cFileName);
                    // The . and .. entries name this folder and its parent, so following them
                    // would recurse without end. Inside a do-while, continue still runs the
                    // FindNextFileA condition, so the loop moves on.
                    if (((name == ".") || (name == ".."))) {
                        continue;
                    }
                    // Folders are walked depth first as they are met, so a folder's files appear
                    // where its entry came in the listing.
                    if (((data.dwFileAttributes & (uint) FileAttributes.Directory) != 0)) {
                        this.AddTree(Path.Combine(dir, name));
                    } else {
                        this.AddRow(Path.Combine(dir, name));
                    }
                } while ((Module.FindNextFileA(find, &data) != 0));
            }
        }
        
        private void trbBlockSize_ValueChanged(object sender, EventArgs e) {
            // For value 2, 16384 / 1024 shows "16 KB".
            this.lblBlockSize.Text = ((this.BlockSize() / 1024) + " KB");
        }
        
        /// <summary>
        /// The method boxes, the speed/size buttons and the bars: the drive speed's label and the
        /// ratio column follow them. A list that Open filled names files in a pak and is left as it is.
        /// </summary>
        private void Checkers_Click(object sender, EventArgs e) {
            this.lblDriveSpeed.Text = (this.trbDriveSpeed.Value + " MB/s");
            // btnSave's Enabled state serves as the mode flag: New sets it and Open clears it.
            // Rows that Open added have no second column and hold no disk path, so they must not
            // reach Ratio or SubItems[1].
            if (this.btnSave.Enabled) {
                foreach (ListViewItem item in this.lvFiles.Items) {
                    item.SubItems[1].Text = this.Ratio(item.Text);
                }
            }
        }
        
        /// <summary>
        /// The name a file is stored under: its path relative to the root folder, which the label
        /// holds upper-cased, or its file name alone when it lies outside the root.
        /// </summary>
        private string StoredName(string file) {
            string root = (this.lblRootDir.Text + Path.DirectorySeparatorChar);
            // The label is already upper-case, so upper-casing the file makes the match ignore
            // case, while Substring keeps the file's own case. With root C:\DATA, file
            // C:\Data\Sub\a.txt is stored as Sub\a.txt, and D:\x\b.bin is stored as b.bin.
            if (file.ToUpper().StartsWith(root)) {
                return file.Substring(root.Length);
            }
            return Path.GetFileName(file);
        }
        
        private void ShowProgress(int count) {
            // A new dialog for each job, shown modeless so the loop on this thread keeps running;
            // Maximum equals the item count, so each Step advances it by one.
            this.ProgressForm = new Progress();
            this.ProgressForm.prbProgress.Maximum = count;
            this.ProgressForm.Show();
        }
        
        /// <summary>
        /// Shows the next file in the Progress dialog; false once its Cancel has closed it.
        /// </summary>
        private bool Step(string file) {
            // The work runs on the UI thread, so this lets the dialog handle a pending Cancel
            // click before the check.
            Application.DoEvents();
            if ((this.ProgressForm.DialogResult == DialogResult.Cancel)) {
                return false;
            }
            this.ProgressForm.lblFileName.Text = file;
            // The bar advances before the file is processed, so it is full while the last file is
            // still being handled; the next DoEvents repaints the label and the bar.
            this.ProgressForm.prbProgress.Value++;
            Application.DoEvents();
            return true;
        }
        
        private unsafe void Save(object sender, EventArgs e) {
            if ((this.dlgSaveArchive.ShowDialog() != DialogResult.OK)) {
                return;
            }
            this.pakName = this.dlgSaveArchive.FileName;
            sbyte* pak = NewString(this.pakName);
            // The block size is fixed for the whole pak, while methods and speed are read again
            // for each file.
            CMMBlockPacker* packer = Module.BlockPackerCreate(pak, this.BlockSize());
            this.ShowProgress(this.lvFiles.Items.Count);
            foreach (ListViewItem item in this.lvFiles.Items) {
                // A cancel breaks out of the loop but still reaches BlockPackerDestroy and the
                // frees below, so the pak ends with the files added so far.
                if (!this.Step(item.Text)) {
                    break;
                }
                sbyte* file = NewString(item.Text);
                sbyte* name = NewString(this.StoredName(item.Text));
                Module.BlockPackerAddFile(packer, file, name, this.Methods(), this.Speed());
                Module.delete(file);
                Module.delete(name);
            }
            Module.BlockPackerDestroy(packer);
            Module.delete(pak);
            this.ProgressForm.Close();
            // pakName now names the saved pak, so Test can read it.
            this.btnTest.Enabled = true;
        }
        
        /// <summary>
        /// Reads pakName's directory into the packer and returns the names of its files.
        /// </summary>
        private unsafe List<string> ReadNames(MFPacker* packer) {
            List<string> names = new List<string>();
            sbyte* pak = NewString(this.pakName);
            sbyte* list;
            Module.PackerQueryNames(packer, pak, &list);
            Module.delete(pak);
            // Each name ends at its null, and the next begins one byte later; a zero byte where a
            // name would start ends the list. For a.txt, null, b.bin, null, null, the loop yields
            // a.txt and b.bin.
            for (; (*list != 0); list += (Module.strlen(list) + 1)) {
                names.Add(new string(list));
            }
            return names;
        }
        
        private unsafe void Open(object sender, EventArgs e) {
            if ((this.dlgOpenArchive.ShowDialog() != DialogResult.OK)) {
                return;
            }
            this.pakName = this.dlgOpenArchive.FileName;
            MFEngine engine;
            // The engine lives only while the names are read; each row holds a stored name alone,
            // without a ratio column.
            Module.EngineCreate(&engine);
            this.lvFiles.Items.Clear();
            foreach (string name in this.ReadNames(engine.packer)) {
                this.lvFiles.Items.Add(name);
            }
            Module.EngineDestroy(&engine);
            // Read mode: Extract and Test act on the opened pak, and every control that changes
            // the list or the packing settings is turned off.
            this.btnExtract.Enabled = true;
            this.btnTest.Enabled = true;
            this.btnAddDirs.Enabled = false;
            this.btnAddFiles.Enabled = false;
            this.btnRemove.Enabled = false;
            this.btnSave.Enabled = false;
            this.mnuSave.Enabled = false;
            this.grpMethods.Enabled = false;
            this.grpBlockSize.Enabled = false;
            this.grpDrive.Enabled = false;
        }
        
        private unsafe void Test(object sender, EventArgs e) {
            MFEngine engine;
            // Reads pakName, which Save or Open set before enabling the Test button.
            Module.EngineCreate(&engine);
            string damaged = "";
            foreach (string name in this.ReadNames(engine.packer)) {
                sbyte* file = NewString(name);
                int size, packed, method;
                if (!Module.PackerCheckFile(engine.packer, file, &size, &packed, &method)) {
                    // Damaged names gather one per line after the heading.
                    damaged += ("\n" + name);
                }
                Module.delete(file);
            }
            Module.EngineDestroy(&engine);
            sbyte* text = NewString(((damaged == "") ? "All files passed." : ("Damaged files:" + damaged)));
            // A text longer than the buffer is cut off there.
            text[255] = 0;
            sbyte* caption = NewString("Test");
            // Blocks until the box is closed; both buffers are freed after it.
            Module.MessageBoxA(null, text, caption, 0);
            Module.delete(text);
            Module.delete(caption);
        }
        
        private unsafe void Extract(object sender, EventArgs e) {
            if ((this.dlgSelectDir.ShowDialog() != DialogResult.OK)) {
                return;
            }
            MFEngine engine;
            Module.EngineCreate(&engine);
            // Names are read first so the progress bar's maximum is the count of stored files.
            List<string> names = this.ReadNames(engine.packer);
            sbyte* dir = NewString(this.dlgSelectDir.SelectedPath);
            this.ShowProgress(names.Count);
            foreach (string name in names) {
                if (!this.Step(name)) {
                    break;
                }
                sbyte* file = NewString(name);
                Module.PackerExtractFile(engine.packer, file, dir);
                Module.delete(file);
            }
            // Reached after a cancel too, so the folder buffer, the engine and the dialog are
            // released on both paths.
            Module.delete(dir);
            Module.EngineDestroy(&engine);
            this.ProgressForm.Close();
        }
    }
}
