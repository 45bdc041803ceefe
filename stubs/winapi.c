/* Stand-ins for the Windows DLLs that Module.cs calls (gdi32, kernel32, user32, oleaut32 and ATL's),
   which don't exist off Windows. App.config maps those DLLs to this library for non-Windows. */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

/* gdi32: SetDIBitsToDevice. libgdiplus hands out the graphics itself as the device context and marks
   it busy until it is released, so the stand-in releases it, draws the DIB and takes it back. */
typedef struct {
	uint32_t biSize; int32_t biWidth, biHeight; uint16_t biPlanes, biBitCount;
	uint32_t biCompression, biSizeImage; int32_t biXPelsPerMeter, biYPelsPerMeter;
	uint32_t biClrUsed, biClrImportant;
} BITMAPINFOHEADER;

int GdipGetDC(void *graphics, void **hdc);
int GdipReleaseDC(void *graphics, void *hdc);
int GdipCreateBitmapFromScan0(int width, int height, int stride, int format, uint8_t *scan0, void **bitmap);
int GdipDrawImageRectI(void *graphics, void *image, int x, int y, int width, int height);
int GdipDisposeImage(void *image);

int SetDIBitsToDevice(void *hdc, int x, int y, int dx, int dy, int srcX, int srcY, int scan, int numScans,
	const uint8_t *bits, const BITMAPINFOHEADER *info, int usage)
{
	int width = info->biWidth, height = abs(info->biHeight), bytes = info->biBitCount / 8, drawn = 0;
	int stride = (width * info->biBitCount + 31) / 32 * 4;
	uint8_t *pixels, *to;
	void *bitmap = NULL;
	if (bytes != 3 && bytes != 4)
		return 0;
	/* libgdiplus draws 32-bit pixels, top-down; a DIB with a positive height is bottom-up */
	to = pixels = malloc((size_t)width * height * 4);
	for (int row = 0; row < height; row++) {
		const uint8_t *from = bits + (size_t)(info->biHeight > 0 ? height - 1 - row : row) * stride;
		for (int column = 0; column < width; column++, from += bytes, to += 4) {
			memcpy(to, from, 3);
			to[3] = 0xFF;
		}
	}
	GdipReleaseDC(hdc, hdc);
	if (GdipCreateBitmapFromScan0(width, height, width * 4, 0x26200A, pixels, &bitmap) == 0) {
		if (GdipDrawImageRectI(hdc, bitmap, x - srcX, y - srcY, width, height) == 0)
			drawn = numScans;
		GdipDisposeImage(bitmap);
	}
	GdipGetDC(hdc, &hdc);
	free(pixels);
	return drawn;
}

/* kernel32 */
int InterlockedExchange(int *target, int value)
{
	return __atomic_exchange_n(target, value, __ATOMIC_SEQ_CST);
}

/* There is no structured exception handling here: the code is reported and the call returns. */
void RaiseException(uint32_t code, uint32_t flags, uint32_t argc, const uintptr_t *args)
{
	fprintf(stderr, "RaiseException: code 0x%08X, flags 0x%X\n", code, flags);
}

/* Critical sections and window classes hold nothing here to release. */
void DeleteCriticalSection(void *section)
{
}

/* user32 */
int UnregisterClassA(const char *className, void *instance)
{
	return 1;
}

/* oleaut32: a BSTR is its byte length in 4 bytes, then the bytes, then a wide NUL; it points at the bytes. */
uint16_t *SysAllocStringByteLen(const char *source, uint32_t length)
{
	uint8_t *block = malloc(4 + (size_t)length + 2);
	if (block == NULL)
		return NULL;
	memcpy(block, &length, 4);
	if (source != NULL)
		memcpy(block + 4, source, length);
	memset(block + 4 + length, 0, 2);
	return (uint16_t *)(block + 4);
}

uint32_t SysStringByteLen(const uint16_t *bstr)
{
	return bstr == NULL ? 0 : ((const uint32_t *)bstr)[-1];
}

typedef struct {
	uint16_t vt, reserved1, reserved2, reserved3;
	union { int64_t value; uint16_t *bstr; void *record[2]; };
} VARIANT;

enum { VT_EMPTY = 0, VT_BSTR = 8, E_OUTOFMEMORY = (int)0x8007000E };

/* Copies the VARIANT; a BSTR in it gets its own copy. */
int VariantCopy(VARIANT *dest, const VARIANT *src)
{
	if (dest == src)
		return 0;
	*dest = *src;
	if (src->vt == VT_BSTR && src->bstr != NULL) {
		dest->bstr = SysAllocStringByteLen((const char *)src->bstr, SysStringByteLen(src->bstr));
		if (dest->bstr == NULL) {
			dest->vt = VT_EMPTY;
			return E_OUTOFMEMORY;
		}
	}
	return 0;
}

/* ATL: AtlTraceVA writes the file, line and format to standard error. */
void AtlTraceVA(uint32_t module, const char *file, int line, uint32_t category, uint32_t level, const char *format, void *args)
{
	fprintf(stderr, "%s(%d): %s\n", file ? file : "", line, format ? format : "");
}
