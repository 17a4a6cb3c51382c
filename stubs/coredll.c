/* Stand-in for coredll.dll, the Windows CE system library, which is not here.
 * It holds only the calls LockSystem makes: one taskbar window ("HHTaskBar") whose shown and
 * enabled state is kept and printed on stderr, blank icons from the shell, and
 * SetForegroundWindow, which prints the handle it was given.
 * Under Mono's System.Drawing on Linux an HICON is a libgdiplus bitmap pointer. */
#include <stdio.h>
#include <stdint.h>
#include <string.h>

#define TASKBAR ((void *)0x7A5C)
#define SHGFI_SMALLICON 0x1

typedef struct {
	uint32_t GdiplusVersion;
	void *DebugEventCallback;
	int SuppressBackgroundThread;
	int SuppressExternalCodecs;
} GdiplusStartupInput;

typedef struct {
	void *hIcon;
} SHFILEINFO;

int GdiplusStartup(uintptr_t *token, const GdiplusStartupInput *input, void *output);
int GdipCreateBitmapFromScan0(int width, int height, int stride, int format, void *scan0, void **bitmap);
int GdipDisposeImage(void *image);

static int taskbar_shown = 1;
static int taskbar_enabled = 1;

void *FindWindow(const char *class_name, const char *window_name)
{
	return class_name && strcmp(class_name, "HHTaskBar") == 0 ? TASKBAR : 0;
}

int ShowWindow(void *hwnd, int cmd)
{
	int was = taskbar_shown;
	if (hwnd != TASKBAR)
		return 0;
	taskbar_shown = cmd != 0;
	fprintf(stderr, "HHTaskBar %s\n", taskbar_shown ? "shown" : "hidden");
	return was;
}

int EnableWindow(void *hwnd, int enabled)
{
	int was_disabled = !taskbar_enabled;
	if (hwnd != TASKBAR)
		return 0;
	taskbar_enabled = enabled != 0;
	fprintf(stderr, "HHTaskBar %s\n", taskbar_enabled ? "enabled" : "disabled");
	return was_disabled;
}

void *SHGetFileInfo(const char *path, uint32_t attributes, SHFILEINFO *info, uint32_t size, uint32_t flags)
{
	static uintptr_t token;
	GdiplusStartupInput input = { 1, 0, 0, 0 };
	int px = flags & SHGFI_SMALLICON ? 16 : 32;
	void *bitmap = 0;
	if (!token)
		GdiplusStartup(&token, &input, 0);
	/* 0x26200A is PixelFormat32bppARGB; a null scan0 gives a cleared bitmap. */
	if (GdipCreateBitmapFromScan0(px, px, 0, 0x26200A, 0, &bitmap) != 0)
		return 0;
	info->hIcon = bitmap;
	return (void *)1;
}

int DestroyIcon(void *icon)
{
	return GdipDisposeImage(icon) == 0;
}

int SetForegroundWindow(void *hwnd)
{
	fprintf(stderr, "SetForegroundWindow %p\n", hwnd);
	return 1;
}
