// The native types that Module.cs reaches only through pointers and byte offsets: each is opaque.

public struct FIBITMAP { }
public struct FIMEMORY { }
public struct tagBITMAPINFO { }
public struct tagVARIANT { }
public struct HINSTANCE__ { }
public struct HKEY__ { }
public struct _RTL_CRITICAL_SECTION { }
public struct _GUID { }
/// <summary>
/// InitComPtrBaseB passes this pointer on to InitComPtrA, which stores it and AddRefs it.
/// </summary>
public struct IUnknown { }
public struct IShellLinkA { }
public struct _OSVERSIONINFOA { }
public struct _s__ThrowInfo { }

namespace ATL
{
    /// <summary>
    /// GetAtom reads the data pointer from offset 0 and steps 4 bytes per element, so element 2
    /// lies 8 bytes past it.
    /// </summary>
    public struct AtomArray { }
    public struct CAtlBaseModule { }
    public struct CAtlException { }
    public struct CComBSTR { }
    public struct CComCriticalSection { }
    public struct CComVariant { }
    public struct CHandle { }
    public struct CRegKey { }
    public struct CTrace { }
    public struct CTraceCategory { }
    public struct CTraceFileAndLineInfo { }
    public struct ComPtrA { }
    public struct ComPtrB { }
    /// <summary>
    /// ShellLinkPtrBase and ComPtrBaseC are destroyed by casting them to this type, so all three
    /// keep the interface pointer at offset 0.
    /// </summary>
    public struct ComPtrBaseB { }
    public struct ComPtrBaseC { }
    public struct ComPtrC { }
    public struct ComQIPtrA { }
    public struct ComQIPtrB { }
    public struct ComQIPtrC { }
    public struct ShellLinkPtr { }
    public struct ShellLinkPtrBase { }
    public struct _ATL_WIN_MODULE70 { }
}
