/*
 * Declares native entry points into GDI, FreeImage, the C runtime, kernel32, user32, OLE
 * automation and ATL, and builds small managed helpers on top of them. ConvertToBitmap copies a
 * FreeImage bitmap's pixels into a System.Drawing.Bitmap through a GDI device context, then
 * flood-fills from the four corners and marks that color transparent. WinMain runs Form1 and then,
 * when showMainForm is nonzero, MainForm, and reports any exception through ShowError. The other
 * helpers read and write ATL-style structures at fixed byte offsets, treating each slot as a
 * 32-bit int. For handle, key, BSTR and COM pointer wrappers the first int is the wrapped value;
 * an atom array keeps its buffer pointer at offset 0 and its count at offset 4.
 */
using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;
using System.Windows.Forms;
using TQVault;
using static TQVault.Database;
using NickHod.Drawing;

internal partial class Module
{
    #region Externally defined functions

    // TQVault external P/invoke functions
    [DllImport( "gdi32.dll", EntryPoint = "SetDIBitsToDevice", CharSet = CharSet.Unicode )]
    public static extern unsafe int SetDIBitsToDevice(nint hdc, int x, int y, int dx, int dy, int SrcX, int SrcY, int Scan, int NumScans, byte* Bits, tagBITMAPINFO* BitsInfo, int wUsage);

    /// <summary>
    /// ConvertToBitmap passes the header returned here, together with the pixel pointer from
    /// FreeImage_GetBits, straight to SetDIBitsToDevice.
    /// </summary>
    [DllImport( "FreeImage.dll" )]
    [MethodImpl( MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig )]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe tagBITMAPINFO* FreeImage_GetInfo( FIBITMAP* p0 );

    [DllImport( "FreeImage.dll" )]
    [MethodImpl( MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig )]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe byte* FreeImage_GetBits( FIBITMAP* p0 );

    [DllImport( "FreeImage.dll" )]
    [MethodImpl( MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig )]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe uint FreeImage_GetWidth( FIBITMAP* p0 );

    [DllImport( "FreeImage.dll" )]
    [MethodImpl( MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig )]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe uint FreeImage_GetHeight( FIBITMAP* p0 );

    /// <summary>
    /// ConvertToBitmap never calls this on its input image, so the caller still owns that image and
    /// must unload it.
    /// </summary>
    [DllImport( "FreeImage.dll" )]
    [MethodImpl( MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig )]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void FreeImage_Unload( FIBITMAP* p0 );

    [DllImport( "FreeImage.dll" )]
    [MethodImpl( MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig )]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe FIBITMAP* FreeImage_Load( int p0, sbyte* p1, int p2 );

    [DllImport( "FreeImage.dll" )]
    [MethodImpl( MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig )]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void FreeImage_CloseMemory( FIMEMORY* p0 );

    /// <summary>
    /// A memory load takes three steps: FreeImage_OpenMemory wraps a byte buffer, this call decodes
    /// an image from it, and FreeImage_CloseMemory releases the wrapper.
    /// </summary>
    [DllImport( "FreeImage.dll" )]
    [MethodImpl( MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig )]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe FIBITMAP* FreeImage_LoadFromMemory( int p0, FIMEMORY* p1, int p2 );

    [DllImport( "FreeImage.dll" )]
    [MethodImpl( MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig )]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe FIMEMORY* FreeImage_OpenMemory( byte* p0, uint p1 );

    [MethodImpl( MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig )]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* calloc( uint p0, uint p1 );

    /// <summary>
    /// ClearAtomArray releases the atom buffer with this free, so that buffer must come from the
    /// same C runtime allocator.
    /// </summary>
    [DllImport( "msvcrt.dll", CallingConvention = CallingConvention.Cdecl )]
    [MethodImpl( MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig )]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void free( void* p0 );

    [MethodImpl( MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig )]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int GetVersionExA( _OSVERSIONINFOA* p0 );

    /// <summary>
    /// InterlockedExchangePointer is built on this 32-bit atomic swap.
    /// </summary>
    [DllImport( "kernel32.dll" )]
    [MethodImpl( MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig )]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int InterlockedExchange( int* p0, int p1 );

    [MethodImpl( MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig )]
    [SuppressUnmanagedCodeSecurity]
    public static extern uint GetACP();

    [MethodImpl( MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig )]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int GetLocaleInfoA( uint p0, uint p1, sbyte* p2, int p3 );

    [MethodImpl( MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig )]
    [SuppressUnmanagedCodeSecurity]
    public static extern uint GetThreadLocale();

    [MethodImpl( MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig )]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void _CxxThrowException( void* p0, _s__ThrowInfo* p1 );

    [DllImport( "atl80.dll" )]
    [MethodImpl( MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig )]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void AtlTraceVA( uint p0, sbyte* p1, int p2, uint p3, uint p4, sbyte* p5, sbyte* p6 );

    [DllImport( "oleaut32.dll" )]
    [MethodImpl( MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig )]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe uint SysStringByteLen( ushort* p0 );

    [DllImport( "oleaut32.dll" )]
    [MethodImpl( MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig )]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe ushort* SysAllocStringByteLen( sbyte* p0, uint p1 );

    [DllImport( "oleaut32.dll" )]
    [MethodImpl( MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig )]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int VariantCopy( tagVARIANT* p0, tagVARIANT* p1 );

    [MethodImpl( MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig )]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int WinModuleInit( ATL._ATL_WIN_MODULE70* p0 );

    /// <summary>
    /// InitCriticalSection uses this to zero its structure.
    /// </summary>
    [DllImport( "msvcrt.dll", CallingConvention = CallingConvention.Cdecl )]
    [MethodImpl( MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig )]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* memset( void* p0, int p1, uint p2 );

    [MethodImpl( MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig )]
    [SuppressUnmanagedCodeSecurity]
    public static extern void RunNativeRoutine();

    [DllImport( "user32.dll" )]
    [MethodImpl( MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig )]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int UnregisterClassA( sbyte* p0, HINSTANCE__* p1 );

    [DllImport( "kernel32.dll" )]
    [MethodImpl( MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig )]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void DeleteCriticalSection( _RTL_CRITICAL_SECTION* p0 );

    [MethodImpl( MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig )]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe sbyte* lstrcpynA( sbyte* p0, sbyte* p1, int p2 );

    [MethodImpl( MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig )]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe ushort* wcsncpy( ushort* p0, ushort* p1, uint p2 );

    [MethodImpl( MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig )]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int CoCreateInstance( _GUID* p0, IUnknown* p1, uint p2, _GUID* p3, void** p4 );

    [MethodImpl( MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig )]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int CoInitialize( void* p0 );

    [DllImport( "kernel32.dll" )]
    [MethodImpl( MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig )]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void RaiseException( uint p0, uint p1, uint p2, uint* p3 );

    #endregion // Externally defined functions

    #region Globally defined .NET functions

    //Bitmap image requires FreeImage
    public static unsafe Bitmap ConvertToBitmap(FIBITMAP* image, Color transparentColor)
    {
        // The result has the same width and height as the FreeImage input and is owned by the
        // caller.
        global::System.Drawing.Bitmap nonTransparent = null;
        global::System.Drawing.Graphics nonTransparentGraphics = null;
        tagBITMAPINFO* bi;
        byte* bits;
        int wide;
        int height = (int)FreeImage_GetHeight( image );
        wide = (int)FreeImage_GetWidth( image );
        sDb.DebugWriteLine( string.Format( "Bitmap::Convert(): converting freeimage {0}x{1}", wide, height ) );

        nonTransparent = new global::System.Drawing.Bitmap( (int)FreeImage_GetWidth( image ), (int)FreeImage_GetHeight( image ) );
        nonTransparentGraphics = global::System.Drawing.Graphics.FromImage( nonTransparent );
        // GetHdc locks the Graphics object, so the HDC must be released before the bitmap is
        // touched again; the finally block ensures that even when the copy throws.
        IntPtr hdc = nonTransparentGraphics.GetHdc();
        try
        {
            bits = FreeImage_GetBits( image );
            bi = FreeImage_GetInfo( image );
            // This copies every scan line, starting at scan 0, into the full bitmap area, and the
            // last argument of 0 selects an RGB color table.
            SetDIBitsToDevice( hdc, 0, 0, nonTransparent.Width, nonTransparent.Height, 0, 0, 0, nonTransparent.Height, bits, bi, 0 );
        }
        finally
        {
            nonTransparentGraphics.ReleaseHdc( hdc );
            nonTransparentGraphics.Dispose();
        }


        // Each corner fill replaces the region connected to that corner with transparentColor. All
        // four corners are filled because the background need not be one connected area; for a
        // 64x48 image the seeds are (0,0), (63,0), (0,47) and (63,47).
        QuickFill.Fill( nonTransparent, 0, 0, transparentColor );


        QuickFill.Fill( nonTransparent, nonTransparent.Width - 1, 0, transparentColor );


        QuickFill.Fill( nonTransparent, 0, nonTransparent.Height - 1, transparentColor );


        QuickFill.Fill( nonTransparent, nonTransparent.Width - 1, nonTransparent.Height - 1, transparentColor );

        // MakeTransparent clears every pixel of exactly this color, including interior pixels that
        // already had it and were never reached by a fill.
        nonTransparent.MakeTransparent( transparentColor );
        return nonTransparent;
    }
    public static void ShowError( System.Exception err ) { MessageBox.Show( err.ToString(), "An error occurred." ); }
    /// <summary>
    /// Returns 0 both after normal exit and after an exception has been shown.
    /// </summary>
    public static unsafe int WinMain( HINSTANCE__* hInstance, HINSTANCE__* hPrevInstance, sbyte* lpCmdLine, int nCmdShow )
    {
        try
        {
            // Application.Run blocks until Form1 closes, and only then is showMainForm read, so
            // its value at that moment decides whether MainForm opens.
            Application.Run( new Form1() );

            if ( showMainForm != 0 ) Application.Run( new MainForm() );
        }
        catch ( Exception ex ) { ShowError( ex ); }
        return 0;

    }
    #endregion // Globally defined .NET functions

    #region Globally defined native functions
    /// <summary>
    /// Exchanges the slot through the 32-bit InterlockedExchange by casting both pointers to int,
    /// and returns the previous value as a pointer.
    /// </summary>
    public static unsafe void* InterlockedExchangePointer( void** pp, void* pNew ) { return (void*)InterlockedExchange( (int*)pp, (int)pNew ); }


    /// <summary>
    /// Always returns 3, whatever the caller's context.
    /// </summary>
    public static uint GetDefaultLevel() { return 3; }


    /// <summary>
    /// Reads the int at offset 4 of the trace object and passes it as AtlTraceVA's first argument;
    /// every other argument is forwarded unchanged.
    /// </summary>
    public static unsafe void TraceV( ATL.CTrace* c, sbyte* pszFileName, int nLine, uint dwCategory, uint nLevel, sbyte* pszFmt, sbyte* args ) { AtlTraceVA( (uint)(*(int*)((byte*)c + 4)), pszFileName, nLine, dwCategory, nLevel, pszFmt, args ); }


    /// <summary>
    /// Stores the file name pointer at offset 0 and the line number at offset 4, and returns c so
    /// it can be used like a constructor.
    /// </summary>
    [SpecialName]
    public static unsafe ATL.CTraceFileAndLineInfo* InitTraceFileAndLineInfo( ATL.CTraceFileAndLineInfo* c, sbyte* pszFileName, int nLineNo )
    {
        *(int*)(c) = (int)pszFileName;
        *(int*)((byte*)c + 4) = nLineNo;
        return c;
    }


    /// <summary>
    /// The category value is the first int of the structure.
    /// </summary>
    public static unsafe uint GetCategoryValue( ATL.CTraceCategory* c ) { return (uint)*(int*)(c); }


    public static unsafe void RaiseNativeException( uint dwExceptionCode, uint dwExceptionFlags )
    {
        // Raises the exception with no argument array: the count is 0 and the pointer is null.
        RaiseException( dwExceptionCode, dwExceptionFlags, 0, null );
    }


    /// <summary>
    /// Stores the HRESULT as the structure's first int.
    /// </summary>
    [SpecialName]
    public static unsafe ATL.CAtlException* InitAtlException( ATL.CAtlException* c, int hr )
    {
        *(int*)(c) = (int)(hr);
        return c;
    }


    /// <summary>
    /// Only zeroes 24 bytes and does not initialise a Windows critical section, so the zeroed state
    /// is what TermCriticalSection later deletes.
    /// </summary>
    [SpecialName]
    public static unsafe ATL.CComCriticalSection* InitCriticalSection( ATL.CComCriticalSection* c ) { memset( c, 0, 24 ); return c; }


    /// <summary>
    /// Always returns 0.
    /// </summary>
    public static unsafe int TermCriticalSection( ATL.CComCriticalSection* c )
    {
        DeleteCriticalSection( (_RTL_CRITICAL_SECTION*)(c) );
        return (int)(0);
    }


    public static unsafe HINSTANCE__* GetModuleInstance( ATL.CAtlBaseModule* c )
    {
        // The module's instance handle is read from offset 4.
        HINSTANCE__* instance = (HINSTANCE__*)(*(int*)((byte*)c + 4));
        return instance;
    }


    /// <summary>
    /// Copies the raw interface pointer held by lp into c through InitComPtrA, so both wrappers
    /// refer to the same interface; lp is not changed.
    /// </summary>
    [SpecialName]
    public static unsafe ATL.ComQIPtrA* CopyComQIPtrA( ATL.ComQIPtrA* c, ATL.ComQIPtrA* lp )
    {
        void* pointer = (void*)(*(int*)(lp));
        InitComPtrA( (ATL.ComPtrA*)(c), pointer );
        return c;
    }


    /// <summary>
    /// Same as CopyComQIPtrA, but the pointer is typed as IUnknown and goes through InitComPtrB.
    /// </summary>
    [SpecialName]
    public static unsafe ATL.ComQIPtrB* CopyComQIPtrB( ATL.ComQIPtrB* c, ATL.ComQIPtrB* lp )
    {
        IUnknown* pointer = (IUnknown*)(*(int*)(lp));
        InitComPtrB( (ATL.ComPtrB*)(c), pointer );
        return c;
    }


    public static unsafe void DestroyComPtrB( ATL.ComPtrB* c )
    {
        DestroyComPtrBaseB( (ATL.ComPtrBaseB*)(c) );
    }


    /// <summary>
    /// Duplicates src's string into c. If src held a string but the duplicate comes back as 0, the
    /// allocation failed and AtlThrow raises a failing HRESULT. A null src that yields a null copy
    /// is not an error.
    /// </summary>
    [SpecialName]
    public static unsafe ATL.CComBSTR* CopyBstr( ATL.CComBSTR* c, ATL.CComBSTR* src )
    {
        *(int*)(c) = (int)DuplicateBstr( src );

        if ( !(IsBstrNull( (ATL.CComBSTR*)(src) )) && *(int*)(c) == 0 )
        {
            AtlThrow( -2147024882 );
        }

        return c;
    }


    /// <summary>
    /// True when the first int is zero; the return value is marshalled as a single byte.
    /// </summary>
    [return: MarshalAs( UnmanagedType.U1 )]
    public static unsafe bool IsBstrNull( ATL.CComBSTR* c ) { return *(int*)(c) == 0; }


    /// <summary>
    /// Sets the variant type to 0 (empty) before copying, because VariantCopy clears the
    /// destination first and must find a valid variant there.
    /// </summary>
    [SpecialName]
    public static unsafe ATL.CComVariant* CopyVariant( ATL.CComVariant* c, ATL.CComVariant* varSrc )
    {
        *(short*)(c) = (short)(0);
        InternalCopyVariant( (ATL.CComVariant*)(c), (tagVARIANT*)(varSrc) );
        return c;
    }


    public static unsafe int CopyVariantRaw( ATL.CComVariant* c, tagVARIANT* pSrc )
    {
        return VariantCopy( (tagVARIANT*)(c), pSrc );
    }


    public static unsafe void InternalCopyVariant( ATL.CComVariant* c, tagVARIANT* pSrc )
    {
        int hr = CopyVariantRaw( (ATL.CComVariant*)(c), (tagVARIANT*)(pSrc) );
        // On a negative HRESULT the destination becomes type 10, with the HRESULT stored at offset
        // 8. The failure is kept in the variant and is not thrown.
        if ( hr < 0 )
        {
            *(short*)(c) = (short)(10);
            *(int*)((byte*)c + 8) = hr;
        }
    }


    /// <summary>
    /// Moves ownership: c is zeroed, then takes the handle detached from h, which leaves h at 0.
    /// </summary>
    [SpecialName]
    public static unsafe ATL.CHandle* CopyHandle( ATL.CHandle* c, ATL.CHandle* h )
    {
        *(int*)(c) = 0;
        AttachHandle( c, DetachHandle( h ) );
        return c;
    }


    public static unsafe void* DetachHandle( ATL.CHandle* c )
    {
        // Returns the stored handle and zeroes the slot, so the wrapper no longer owns the handle.
        void* handle = (void*)(*(int*)(c));
        *(int*)(c) = 0;
        void* result = (void*)(handle);
        return result;
    }


    [SpecialName]
    public static unsafe ATL._ATL_WIN_MODULE70* InitWinModule( ATL._ATL_WIN_MODULE70* c )
    {
        // The critical section sits at offset 4 and the atom array at offset 32. TermWinModule and
        // DestroyWinModule use the same offsets.
        InitCriticalSection( (ATL.CComCriticalSection*)((byte*)c + 4) );
        InitAtomArray( (ATL.AtomArray*)((byte*)c + 32) );
        return c;
    }


    public static unsafe void DestroyWinModule( ATL._ATL_WIN_MODULE70* c )
    {
        // Only the atom array is cleared here; the critical section is deleted in TermWinModule.
        DestroyAtomArray( (ATL.AtomArray*)((byte*)c + 32) );
    }


    /// <summary>
    /// Moves the registry key from key into c the same way CopyHandle moves a handle.
    /// </summary>
    [SpecialName]
    public static unsafe ATL.CRegKey* CopyRegKey( ATL.CRegKey* c, ATL.CRegKey* key )
    {
        *(int*)(c) = 0;
        AttachRegKey( c, DetachRegKey( key ) );
        return c;
    }


    public static unsafe HKEY__* DetachRegKey( ATL.CRegKey* c )
    {
        HKEY__* key = (HKEY__*)(*(int*)(c));
        *(int*)(c) = 0;
        HKEY__* result = (HKEY__*)(key);
        return result;
    }


    public static unsafe int TermWinModule( ATL._ATL_WIN_MODULE70* pWinModule, HINSTANCE__* hInst )
    {
        int Result;
        // A null module, or a first int that is neither 0 nor 44, is rejected with a failing
        // HRESULT. A first int of 0 means the module is already terminated, so 0 is returned
        // without doing anything.
        if ( pWinModule == null ) Result = -2147024809;
        else if ( *(int*)(pWinModule) == 0 ) Result = 0;
        else if ( *(int*)(pWinModule) != 44 ) Result = -2147024809;
        else
        {
            // For example, with two stored atoms this loop makes two UnregisterClassA calls, each
            // with hInst.
            for ( int i = 0; i < GetAtomCount( (ATL.AtomArray*)((byte*)pWinModule + 32) ); i++ )
            {
                // GetAtom returns a pointer to the slot; its dereferenced value is passed as the
                // class name.
                UnregisterClassA( *GetAtom( (ATL.AtomArray*)((byte*)pWinModule + 32), i ), hInst );
            }
            ClearAtomArray( (ATL.AtomArray*)((byte*)pWinModule + 32) );
            TermCriticalSection( (ATL.CComCriticalSection*)((byte*)pWinModule + 4) );
            *(int*)(pWinModule) = 0;
            Result = (int)(0);
        }
        return Result;
    }


    public static unsafe void DestroyShellLinkPtr( ATL.ShellLinkPtr* c )
    {
        DestroyShellLinkPtrBase( (ATL.ShellLinkPtrBase*)(c) );
    }


    public static unsafe void DestroyComQIPtrC( ATL.ComQIPtrC* c )
    {
        DestroyComPtrC( (ATL.ComPtrC*)(c) );
    }


    public static unsafe void DestroyComPtrC( ATL.ComPtrC* c )
    {
        DestroyComPtrBaseC( (ATL.ComPtrBaseC*)(c) );
    }


    [SpecialName]
    public static unsafe ATL.ComPtrB* InitComPtrB( ATL.ComPtrB* c, IUnknown* lp )
    {
        InitComPtrBaseB( (ATL.ComPtrBaseB*)(c), lp );
        return c;
    }


    /// <summary>
    /// Layout: buffer pointer at offset 0, count at offset 4, and a third int at offset 8, all
    /// starting at zero.
    /// </summary>
    [SpecialName]
    public static unsafe ATL.AtomArray* InitAtomArray( ATL.AtomArray* c )
    {
        *(int*)(c) = 0;
        *(int*)((byte*)c + 4) = (int)(0);
        *(int*)((byte*)c + 8) = (int)(0);
        return c;
    }


    public static unsafe void DestroyAtomArray( ATL.AtomArray* c )
    {
        ClearAtomArray( (ATL.AtomArray*)(c) );
    }


    /// <summary>
    /// The atom count is the int at offset 4.
    /// </summary>
    public static unsafe int GetAtomCount( ATL.AtomArray* c ) { return *(int*)((byte*)c + 4); }


    public static unsafe void ClearAtomArray( ATL.AtomArray* c )
    {
        // The buffer is freed only when its pointer is nonzero. The count and the int at offset 8
        // are reset either way, so a repeated call finds a null buffer and frees nothing.
        if ( *(int*)(c) != 0 )
        {
            free( *(void**)(c) );
            *(int*)(c) = 0;
        }
        *(int*)((byte*)c + 4) = (int)(0);
        *(int*)((byte*)c + 8) = (int)(0);
    }


    [SpecialName]
    public static unsafe ATL.ShellLinkPtr* InitShellLinkPtr( ATL.ShellLinkPtr* c )
    {
        InitShellLinkPtrBase( (ATL.ShellLinkPtrBase*)(c) );
        return c;
    }


    /// <summary>
    /// The IShellLinkA pointer is the wrapper's first int.
    /// </summary>
    public static unsafe IShellLinkA* GetShellLink( ATL.ShellLinkPtrBase* c ) { return (IShellLinkA*)(*(int*)(c)); }


    /// <summary>
    /// A zero first int means the wrapper holds no shell link.
    /// </summary>
    [SpecialName]
    public static unsafe ATL.ShellLinkPtrBase* InitShellLinkPtrBase( ATL.ShellLinkPtrBase* c )
    {
        *(int*)(c) = 0;
        return c;
    }


    [SpecialName]
    public static unsafe ATL.ComPtrC* InitComPtrC( ATL.ComPtrC* c )
    {
        InitComPtrBaseC( (ATL.ComPtrBaseC*)(c) );
        return c;
    }


    /// <summary>
    /// A zero first int means no interface is held.
    /// </summary>
    [SpecialName]
    public static unsafe ATL.ComPtrBaseC* InitComPtrBaseC( ATL.ComPtrBaseC* c )
    {
        *(int*)(c) = 0;
        return c;
    }

    #endregion // Globally defined native functions


}
