/*
 * Declares the native calls the packer front end uses: MFEngine's allocator, engine lifetime, and
 * pak reading and writing, plus kernel32, user32 and msvcrt helpers. It also turns .NET strings
 * into 8-bit C strings for them. Memory handed out by @new goes back through delete. Main hands
 * straight to WinMain, which runs Form1's message loop, and Form1's handlers make every other call
 * here.
 */
using System.Runtime.InteropServices;

internal class Module {
    [DllImport("MFEngine", EntryPoint = "MFDelete")]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    public static extern unsafe void delete(void* p);
    
    /// <summary>
    /// Win32 conversion from UTF-16 to a multibyte code page. With length -1 it converts through
    /// the terminating null, size caps the bytes written, and it returns the byte count or 0 on
    /// failure.
    /// </summary>
    [DllImport("kernel32")]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    public static extern unsafe int WideCharToMultiByte(uint codePage, uint flags, ushort* text, int length, sbyte* bytes, int size, sbyte* defaultChar, int* usedDefault);
    
    /// <summary>
    /// Allocates size bytes through MFNew; StrToChar and Form1.NewString take their buffers from
    /// here and pair each one with delete.
    /// </summary>
    [DllImport("MFEngine", EntryPoint = "MFNew")]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    public static extern unsafe void* @new(uint size);
    
    /// <summary>
    /// Given a packer and a pak path, sets *names to the stored names, which ReadNames walks as
    /// null-terminated strings packed back to back and ended by an empty string.
    /// </summary>
    [DllImport("MFEngine")]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    public static extern unsafe void PackerQueryNames(MFPacker* packer, sbyte* pak, sbyte** names);
    
    /// <summary>
    /// Checks one stored file of the pak; Test counts a false result as a damaged file.
    /// </summary>
    [DllImport("MFEngine")]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static extern unsafe bool PackerCheckFile(MFPacker* packer, sbyte* name, int* size, int* packed, int* method);
    
    /// <summary>
    /// ANSI message box; Test passes no owner window and type 0, and the call blocks until the box
    /// is dismissed.
    /// </summary>
    [DllImport("user32")]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    public static extern unsafe int MessageBoxA(HWND__* window, sbyte* text, sbyte* caption, uint type);
    
    /// <summary>
    /// Moves the search handle to the next entry and returns 0 when none are left, which ends
    /// AddTree's loop.
    /// </summary>
    [DllImport("kernel32")]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    public static extern unsafe int FindNextFileA(void* find, _WIN32_FIND_DATAA* data);
    
    /// <summary>
    /// Starts a directory search for pattern and returns INVALID_HANDLE_VALUE, which AddTree tests
    /// as -1, when the search cannot start.
    /// </summary>
    [DllImport("kernel32")]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    public static extern unsafe void* FindFirstFileA(sbyte* pattern, _WIN32_FIND_DATAA* data);
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    public static extern unsafe sbyte* strcat(sbyte* dest, sbyte* src);
    
    /// <summary>
    /// Length without the terminator; ReadNames adds 1 to step past the null to the next name.
    /// </summary>
    [DllImport("msvcrt")]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    public static extern unsafe uint strlen(sbyte* str);
    
    /// <summary>
    /// Ratio passes the block size, method mask and speed by address, along with slots for method
    /// and packed, and shows the float result.
    /// </summary>
    [DllImport("MFEngine")]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    public static extern unsafe float PackerFileRatio(MFPacker* packer, sbyte* file, int* blockSize, int* methods, int* speed, int* method, int* packed);
    
    [DllImport("MFEngine")]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    public static extern unsafe void BlockPackerDestroy(CMMBlockPacker* packer);
    
    /// <summary>
    /// Opens a pak for writing with the given block size; Save adds each file with
    /// BlockPackerAddFile and then calls BlockPackerDestroy, so every addition must come between
    /// the two.
    /// </summary>
    [DllImport("MFEngine")]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    public static extern unsafe CMMBlockPacker* BlockPackerCreate(sbyte* pak, int blockSize);
    
    [DllImport("MFEngine")]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    public static extern unsafe void BlockPackerAddFile(CMMBlockPacker* packer, sbyte* file, sbyte* name, int methods, int speed);
    
    [DllImport("MFEngine")]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static extern unsafe bool PackerExtractFile(MFPacker* packer, sbyte* name, sbyte* dir);
    
    /// <summary>
    /// Initializes an MFEngine that the caller holds on its stack; each caller reads engine.packer
    /// and then passes the same address to EngineDestroy before returning.
    /// </summary>
    [DllImport("MFEngine")]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Runtime.CompilerServices.SpecialName()]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    public static extern unsafe MFEngine* EngineCreate(MFEngine* engine);
    
    [DllImport("MFEngine")]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    public static extern unsafe void EngineDestroy(MFEngine* engine);
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    public static extern void NativeCleanup();
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    public static extern uint _WinMainCRTStartup();
    
    /// <summary>
    /// Writes str into pchar as a null-terminated code page 1251 string of at most 256 bytes, so
    /// pchar must hold 256 bytes, as NewString's buffers do. The UTF-16 copy takes Length * 2 + 2
    /// bytes: "abc" takes 8, six for the letters and two for the null.
    /// </summary>
    public static unsafe void StrToChar(string str, sbyte* pchar) {
        int i;
        char* wide = ((char*) @new(((uint) ((str.Length * 2) + 2))));
        i = 0;
        // An empty string skips the copy and leaves only the terminator, so pchar becomes an empty
        // C string.
        if ((0 < str.Length)) {
            do {
                wide[i] = str[i];
                i++;
            }
            while ((i < str.Length));
        }
        // WideCharToMultiByte with length -1 reads up to this null, so it must be in place before
        // the call.
        wide[str.Length] = ((char) (0));
        Module.WideCharToMultiByte(1251, 0, ((ushort*) (wide)), -1, pchar, 256, null, null);
        Module.delete(wide);
    }
    
    [System.STAThread]
    public static unsafe int Main() {
        // WinMain reads none of its parameters, so null handles and 0 are enough.
        return Module.WinMain(null, null, null, 0);
    }
    
    public static unsafe int WinMain(HINSTANCE__* hInstance, HINSTANCE__* hPrevInstance, sbyte* lpCmdLine, int nCmdShow) {
        // Main is [STAThread], so the thread is single-threaded before any form exists, as Windows
        // Forms dialogs such as the file and folder browsers need.
        // Blocks until Form1 closes.
        System.Windows.Forms.Application.Run(new PackerNET.Form1());
        return 0;
    }
}
