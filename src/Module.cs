using System.Runtime.InteropServices;

/// <summary>
/// Entry points implemented in native code and called directly through unmanaged signatures.
/// Pointer arguments follow the native conventions: strings are null-terminated byte buffers.
/// </summary>
internal class Module {
    [DllImport("MFEngine", EntryPoint = "MFDelete")]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    public static extern unsafe void delete(void* p0);
    
    [DllImport("kernel32")]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    public static extern unsafe int WideCharToMultiByte(uint p0, uint p1, ushort* p2, int p3, sbyte* p4, int p5, sbyte* p6, int* p7);
    
    [DllImport("MFEngine", EntryPoint = "MFNew")]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    public static extern unsafe void* @new(uint p0);
    
    [DllImport("MFEngine")]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    public static extern unsafe void PackerQueryNames(MFPacker* p0, sbyte* p1, sbyte** p2);
    
    [DllImport("MFEngine")]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static extern unsafe bool PackerCheckFile(MFPacker* p0, sbyte* p1, int* p2, int* p3, int* p4);
    
    [DllImport("user32")]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    public static extern unsafe int MessageBoxA(HWND__* p0, sbyte* p1, sbyte* p2, uint p3);
    
    [DllImport("kernel32")]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    public static extern unsafe int FindNextFileA(void* p0, _WIN32_FIND_DATAA* p1);
    
    [DllImport("kernel32")]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    public static extern unsafe void* FindFirstFileA(sbyte* p0, _WIN32_FIND_DATAA* p1);
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    public static extern unsafe sbyte* strcat(sbyte* p0, sbyte* p1);
    
    [DllImport("msvcrt")]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    public static extern unsafe uint strlen(sbyte* p0);
    
    [DllImport("MFEngine")]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    public static extern unsafe float PackerFileRatio(MFPacker* p0, sbyte* p1, int* p2, int* p3, int* p4, int* p5, int* p6);
    
    [DllImport("MFEngine")]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    public static extern unsafe void BlockPackerDestroy(CMMBlockPacker* p0);
    
    [DllImport("MFEngine")]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    public static extern unsafe CMMBlockPacker* BlockPackerCreate(sbyte* p0, int p1);
    
    [DllImport("MFEngine")]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    public static extern unsafe void BlockPackerAddFile(CMMBlockPacker* p0, sbyte* p1, sbyte* p2, int p3, int p4);
    
    [DllImport("MFEngine")]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static extern unsafe bool PackerExtractFile(MFPacker* p0, sbyte* p1, sbyte* p2);
    
    [DllImport("MFEngine")]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Runtime.CompilerServices.SpecialName()]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    public static extern unsafe MFEngine* EngineCreate(MFEngine* p0);
    
    [DllImport("MFEngine")]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    public static extern unsafe void EngineDestroy(MFEngine* p0);
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    public static extern void NativeCleanup();
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurityAttribute()]
    public static extern uint _WinMainCRTStartup();
    
    public static unsafe void StrToChar(string str, sbyte* pchar) {
        int num;
        // Two bytes per UTF-16 unit plus two for the terminator, so "abc" takes 8 bytes.
        char* chPtr = ((char*) @new(((uint) ((str.Length * 2) + 2))));
        num = 0;
        // An empty string skips the copy and leaves only the terminator in the buffer.
        if ((0 < str.Length)) {
            do {
                chPtr[num] = str[num];
                num++;
            }
            while ((num < str.Length));
        }
        // The terminator is required because the length of -1 below makes the conversion read up
        // to it and write it into the output as well.
        chPtr[str.Length] = ((char) (0));
        // Converts into code page 1251 (Windows Cyrillic). pchar must point to at least 256 bytes,
        // and the converted text, terminator included, must fit within them.
        Module.WideCharToMultiByte(((uint) (1251)), ((uint) (0)), ((ushort*) (chPtr)), -1, pchar, 256, ((sbyte*) (0)), ((int*) (0)));
        // The buffer came from @new, so it is released with the matching delete.
        Module.delete(((void*) (chPtr)));
    }
    
    [System.STAThread]
    public static unsafe int Main() {
        return Module.WinMain(null, null, null, 0);
    }
    
    /// <summary>
    /// Process entry point. The return value is always 0, whatever happens in the form.
    /// </summary>
    public static unsafe int WinMain(HINSTANCE__* hInstance, HINSTANCE__* hPrevInstance, sbyte* lpCmdLine, int nCmdShow) {
        // Main is [STAThread], so the thread is single-threaded before any form exists, as Windows
        // Forms dialogs such as the file and folder browsers need.
        // Blocks until Form1 closes.
        System.Windows.Forms.Application.Run(((System.Windows.Forms.Form) (new PackerNET.Form1())));
        return 0;
    }
}
