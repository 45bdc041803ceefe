/*
 * Tests the ATL helper routines in Module directly, building each object on the stack or in a
 * local int whose first word holds the handle, pointer or size. Each test checks both the value
 * returned and what the routine wrote back into that memory.
 */
using Xunit;

// The ATL helper routines keep pointers in 32 bits, so only null or small values are stored here.
public unsafe class AtlTests
{
	const int E_INVALIDARG = -2147024809;

	[Fact]
	public void WindowModuleTermsAfterInitAndRefusesNullOrWrongSize()
	{
		byte* module = stackalloc byte[44];
		ATL._ATL_WIN_MODULE70* winModule = (ATL._ATL_WIN_MODULE70*)module;
		*(int*)module = 44;
		Module.InitWinModule(winModule);
		Assert.Equal(0, Module.TermWinModule(winModule, null));
		Assert.Equal(0, *(int*)module);

		Assert.Equal(E_INVALIDARG, Module.TermWinModule(null, null));
		*(int*)module = 40;
		// A size of 40 instead of 44 is refused in the same way as a null module.
		Assert.Equal(E_INVALIDARG, Module.TermWinModule(winModule, null));
	}

	[Fact]
	public void HandleAndRegistryKeyMoveAndClearTheirSource()
	{
		int source = 42, target = 7;
		// CopyHandle moves 42 from source into target and zeroes source, so only target holds the
		// handle afterwards.
		Module.CopyHandle((ATL.CHandle*)&target, (ATL.CHandle*)&source);
		Assert.Equal(42, target);
		Assert.Equal(0, source);

		source = 43;
		Module.CopyRegKey((ATL.CRegKey*)&target, (ATL.CRegKey*)&source);
		Assert.Equal(43, target);
		Assert.Equal(0, source);
	}

	[Fact]
	public void CopiesOfANullBstrAndAnIntegerVariant()
	{
		int bstr = 0, copy = 5;
		Module.CopyBstr((ATL.CComBSTR*)&copy, (ATL.CComBSTR*)&bstr);
		Assert.Equal(0, copy);

		// A VARIANT: its type at offset 0 (VT_I4 is 3), its value at offset 8
		long* source = stackalloc long[3];
		long* target = stackalloc long[3];
		source[0] = 3;
		source[1] = 1234;
		target[0] = -1;
		Module.CopyVariant((ATL.CComVariant*)target, (ATL.CComVariant*)source);
		Assert.Equal(3, *(short*)target);
		Assert.Equal(1234, (int)target[1]);
	}

	[Fact]
	public void InterlockedExchangePointerSwapsTheValue()
	{
		void* slot = (void*)5;
		Assert.Equal(5, (long)Module.InterlockedExchangePointer(&slot, (void*)9));
		Assert.Equal(9, (long)slot);
	}
}
