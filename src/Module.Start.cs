using System;
using System.Runtime.InteropServices;

internal partial class Module
{
    // Set by the splash screen when the main window is to follow it
    public static int showMainForm;

    [STAThread]
    public static unsafe int Main() { return WinMain( null, null, null, 0 ); }

    #region ATL members that the native functions call
    // Each ATL object keeps its pointer or handle in the word at offset 0, read and written as an int.

    // CComPtr's constructor: store the pointer, AddRef it when it isn't null
    public static unsafe void InitComPtrA( ATL.ComPtrA* c, void* p ) { *(int*)(c) = (int)p; if ( p != null ) Marshal.AddRef( (IntPtr)p ); }

    public static unsafe void InitComPtrBaseB( ATL.ComPtrBaseB* c, IUnknown* p ) { InitComPtrA( (ATL.ComPtrA*)(c), p ); }

    // CComPtrBase's destructor: Release the pointer when there is one
    public static unsafe void DestroyComPtrBaseB( ATL.ComPtrBaseB* c ) { if ( *(int*)(c) != 0 ) Marshal.Release( (IntPtr)(*(int*)(c)) ); }

    public static unsafe void DestroyShellLinkPtrBase( ATL.ShellLinkPtrBase* c ) { DestroyComPtrBaseB( (ATL.ComPtrBaseB*)(c) ); }

    public static unsafe void DestroyComPtrBaseC( ATL.ComPtrBaseC* c ) { DestroyComPtrBaseB( (ATL.ComPtrBaseB*)(c) ); }

    // CComBSTR::Copy: a new BSTR of the same bytes, null for a null BSTR
    public static unsafe ushort* DuplicateBstr( ATL.CComBSTR* c )
    {
        ushort* bstr = (ushort*)(*(int*)(c));
        if ( bstr == null ) return null;
        return SysAllocStringByteLen( (sbyte*)bstr, SysStringByteLen( bstr ) );
    }

    // Raises hr as an exception
    public static void AtlThrow( int hr ) { Marshal.ThrowExceptionForHR( hr ); }

    // CHandle::Attach and CRegKey::Attach: store the handle or key
    public static unsafe void AttachHandle( ATL.CHandle* c, void* h ) { *(int*)(c) = (int)h; }

    public static unsafe void AttachRegKey( ATL.CRegKey* c, HKEY__* hKey ) { *(int*)(c) = (int)hKey; }

    // The atom array's element i; its data pointer is at offset 0
    public static unsafe sbyte** GetAtom( ATL.AtomArray* c, int i ) { return (sbyte**)((byte*)(*(int*)(c)) + i * 4); }
    #endregion
}
