// The native types that Module's signatures use. MFEngine is laid out as in src/MFEngine/MFEngine.cpp,
// _WIN32_FIND_DATAA as in Win32 (320 bytes); the others are opaque.
using System.Runtime.InteropServices;

internal unsafe struct MFEngine {
    public MFPacker* packer;
}

internal struct MFPacker { }

internal struct CMMBlockPacker { }

internal struct HWND__ { }

internal struct HINSTANCE__ { }

[StructLayout(LayoutKind.Explicit, Size = 320)]
internal unsafe struct _WIN32_FIND_DATAA {
    [FieldOffset(0)] public uint dwFileAttributes;
    [FieldOffset(44)] public fixed sbyte cFileName[260];
}
