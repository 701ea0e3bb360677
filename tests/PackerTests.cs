/*
 * Tests Form1's private handlers by reflection and the native Module entry points directly, with
 * every file written under one temporary folder shared by all tests. Words makes a fixed text
 * file, SaveAndOpen writes it into a pak through the block packer and reopens it, and Open reads
 * back the stored names. The native tests then check, extract, damage or rate files through the
 * packer pointer that Open returns.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PackerNET;
using Xunit;

public unsafe class PackerTests {
    /// <summary>
    /// Created once for the class under a random name, so runs don't collide; tests add distinct
    /// file names inside it.
    /// </summary>
    static readonly string Dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
    /// <summary>
    /// xUnit builds a new class instance for each test, so each test starts from a fresh form.
    /// </summary>
    readonly Form1 form = new Form1();

    /// <summary>
    /// Finds only non-public instance methods; the handlers are called with a null sender.
    /// </summary>
    object Call(string method, params object[] args) {
        return typeof(Form1).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, args);
    }

    T Get<T>(string field) {
        return (T)typeof(Form1).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
    }

    // Numbers in a random order, so that each method packs the file to another size.
    static string Words(string name) {
        // Seed 1 fixes the content, so packed sizes and ratios repeat across runs.
        Random random = new Random(1);
        string path = Path.Combine(Dir, name);
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllText(path, string.Join(" ", Enumerable.Range(0, 60000).Select(i => random.Next(400))));
        return path;
    }

    // As Form1.Save, then Form1.Open, call the packer.
    static MFPacker* SaveAndOpen(string pak, string file, int methods, out string names) {
        // 65536 is the same value the FileRatio test passes as blockSize.
        CMMBlockPacker* writer = Module.BlockPackerCreate(Form1.NewString(pak), 65536);
        // The file is stored as "sub/a.txt", which later checks and extractions look up by that
        // name.
        Module.BlockPackerAddFile(writer, Form1.NewString(file), Form1.NewString("sub/a.txt"), methods, 0);
        // The pak is read back only after the writer is destroyed.
        Module.BlockPackerDestroy(writer);
        return Open(pak, out names);
    }

    static MFPacker* Open(string pak, out string names) {
        MFEngine engine;
        Module.EngineCreate(&engine);
        sbyte* list;
        Module.PackerQueryNames(engine.packer, Form1.NewString(pak), &list);
        // The list holds zero-terminated names back to back, so this joins the first name with the
        // one after it. With one stored file the second is empty, giving "sub/a.txt|". A first
        // byte of zero means no names, giving "".
        names = *list == 0 ? "" : new string(list) + "|" + new string(list + Module.strlen(list) + 1);
        // The engine is local; only its packer pointer leaves the method.
        return engine.packer;
    }

    [Fact]
    public void Start_PutsProgramFolderUpperCasedInRootLabel() {
        Call("Form1_Load", null, EventArgs.Empty);
        Assert.Equal(Path.GetDirectoryName(Application.ExecutablePath).ToUpper(), Get<Label>("lblRootDir").Text);
    }

    [Fact]
    public void New_ClearsListAndTurnsBuildControlsOn() {
        Get<ListView>("lvFiles").Items.Add("x");
        Get<Button>("btnSave").Enabled = false;
        Get<Button>("btnExtract").Enabled = true;
        Call("New", null, EventArgs.Empty);
        Assert.Empty(Get<ListView>("lvFiles").Items);
        Assert.True(Get<Button>("btnSave").Enabled);
        Assert.False(Get<Button>("btnExtract").Enabled);
    }

    [Fact]
    public void Remove_DropsSelectedRows() {
        ListView list = Get<ListView>("lvFiles");
        list.Items.AddRange(new[] { new ListViewItem("a"), new ListViewItem("b"), new ListViewItem("c") });
        list.Items[0].Selected = list.Items[2].Selected = true;
        Call("Remove", null, EventArgs.Empty);
        Assert.Equal("b", list.Items.Cast<ListViewItem>().Single().Text);
    }

    [Fact]
    public void StrToChar_WritesCodePage1251Bytes() {
        sbyte* bytes = Form1.NewString("Ёж!");
        // Three bytes, then a terminating zero.
        Assert.Equal(new sbyte[] { -88, -26, 33, 0 }, new[] { bytes[0], bytes[1], bytes[2], bytes[3] });
    }

    [Fact]
    public void AddFolder_ListsEveryFileBelowItWithRatio() {
        string[] files = { Words("tree/a.txt"), Words("tree/sub/b.txt"), Words("tree/sub/deeper/c.txt") };
        // The folder is walked down through sub and sub/deeper, and rows are sorted to match the
        // files array's order.
        Call("AddTree", Path.Combine(Dir, "tree"));
        ListViewItem[] rows = Get<ListView>("lvFiles").Items.Cast<ListViewItem>().OrderBy(i => i.Text).ToArray();
        Assert.Equal(files, rows.Select(i => i.Text));
        Assert.All(rows, i => Assert.InRange(float.Parse(i.SubItems[1].Text), 0.1f, 0.9f));
    }

    [Fact]
    public void BlockSizeLabel_FollowsBar() {
        Get<TrackBar>("trbBlockSize").Value = 6;
        Call("trbBlockSize_ValueChanged", null, EventArgs.Empty);
        // Expected label for bar position 6.
        Assert.Equal("256 KB", Get<Label>("lblBlockSize").Text);
    }

    [Fact]
    public void RatioColumn_FollowsMethods() {
        // An empty second cell gives the ratio column something to overwrite.
        Get<ListView>("lvFiles").Items.Add(new ListViewItem(new[] { Words("ratio.txt"), "" }));
        Func<string, float> ratio = box => {
            // All three are cleared first, so each call measures exactly one method.
            Get<CheckBox>("chkLZ").Checked = Get<CheckBox>("chkLZO").Checked = Get<CheckBox>("chkLZMA").Checked = false;
            Get<CheckBox>(box).Checked = true;
            Call("Checkers_Click", null, EventArgs.Empty);
            return float.Parse(Get<ListView>("lvFiles").Items[0].SubItems[1].Text);
        };
        // LZMA must pack this text smaller than LZO.
        Assert.True(ratio("chkLZMA") < ratio("chkLZO"));
    }

    [Fact]
    public void Save_StoresNamesRelativeToRootFolder() {
        // Upper case, as Form1_Load writes it.
        Get<Label>("lblRootDir").Text = Dir.ToUpper();
        Assert.Equal(Path.Combine("sub", "b.txt"), Call("StoredName", Path.Combine(Dir, "sub", "b.txt")));
        // A path outside the root keeps only its file name.
        Assert.Equal("c.txt", Call("StoredName", "/elsewhere/c.txt"));
    }

    // Save, Open, Test and Extract through the entry points that Form1 calls, in its order.
    [Fact]
    public void Pak_SavedWithEachMethod_OpensTestsAndExtracts() {
        string file = Words("packed.txt"), names;
        // Method 0 is included beside 1, 2 and 4; each round uses its own pak and extraction
        // folder.
        foreach (int method in new[] { 0, 1, 2, 4 }) {
            MFPacker* packer = SaveAndOpen(Path.Combine(Dir, method + ".pak"), file, method, out names);
            Assert.Equal("sub/a.txt|", names);
            int size, packed, used;
            Assert.True(Module.PackerCheckFile(packer, Form1.NewString("sub/a.txt"), &size, &packed, &used));
            // The reported method must equal the one requested, and the size must equal the source
            // length.
            Assert.Equal(new[] { (int)new FileInfo(file).Length, method }, new[] { size, used });
            Assert.True(Module.PackerExtractFile(packer, Form1.NewString("sub/a.txt"), Form1.NewString(Dir + method)));
            Assert.Equal(File.ReadAllBytes(file), File.ReadAllBytes(Path.Combine(Dir + method, "sub", "a.txt")));
        }
    }

    [Fact]
    public void Test_FailsFileWithChangedByte() {
        string pak = Path.Combine(Dir, "damaged.pak"), names;
        SaveAndOpen(pak, Words("damaged.txt"), 1, out names);
        byte[] bytes = File.ReadAllBytes(pak);
        // Flipping every bit of one byte inside the pak must make the check fail.
        bytes[40] ^= 0xFF;
        File.WriteAllBytes(pak, bytes);
        int size, packed, method;
        Assert.False(Module.PackerCheckFile(Open(pak, out names), Form1.NewString("sub/a.txt"), &size, &packed, &method));
    }

    [Fact]
    public void Open_ListsNothingForFileNotPak() {
        string names;
        // A plain text file opens with no names.
        Open(Words("notpak.txt"), out names);
        Assert.Equal("", names);
    }

    [Fact]
    public void FileRatio_PicksSmallestForSizeAndAnotherForFastDrive() {
        string names;
        MFPacker* packer = Open(Words("rule.txt"), out names);
        Func<int, int, int[]> rule = (methods, speed) => {
            int blockSize = 65536, method, packed;
            Module.PackerFileRatio(packer, Form1.NewString(Path.Combine(Dir, "rule.txt")), &blockSize, &methods, &speed, &method, &packed);
            return new[] { method, packed };
        };
        // 7 offers methods 1, 2 and 4 at speed 0, so the packed size must equal the smallest
        // single-method result.
        int[] bySize = rule(7, 0);
        Assert.Equal(new[] { 1, 2, 4 }.Min(m => rule(m, 0)[1]), bySize[1]);
        // At speed 100 a different method must win.
        Assert.NotEqual(bySize[0], rule(7, 100)[0]);
    }
}
