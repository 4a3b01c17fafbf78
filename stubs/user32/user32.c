/*
 * Stand-in for Windows' user32.dll, which Linux does not have. Built as libuser32.so next to the
 * program, where Mono finds it for [DllImport("user32.dll")]. Every entry point that
 * PopupPlatform.Win32.WindowsAPI declares answers as a desktop with no other windows would:
 * calls succeed, there is no window, texts are empty, no key is down. Messages sent or posted
 * through it are not delivered, and the mouse hook is never called.
 */
#include <stdint.h>
#include <stddef.h>

typedef intptr_t HANDLE;
typedef struct { int32_t x; int32_t y; } POINT;

int ReleaseCapture(void) { return 1; }
intptr_t SendMessage(HANDLE wnd, int msg, intptr_t wparam, intptr_t lparam) { return 0; }
int PostMessage(HANDLE wnd, int msg, intptr_t wparam, intptr_t lparam) { return 1; }
int SetForegroundWindow(HANDLE wnd) { return 1; }
HANDLE GetForegroundWindow(void) { return 0; }
int BringWindowToTop(HANDLE wnd) { return 1; }
HANDLE GetParent(HANDLE wnd) { return 0; }
HANDLE WindowFromPoint(POINT point) { return 0; }

static int empty_text(uint16_t *text, int max_count)
{
    if (text != NULL && max_count > 0)
        text[0] = 0;
    return 0;
}
int GetWindowText(HANDLE wnd, uint16_t *text, int max_count) { return empty_text(text, max_count); }
int GetWindowTextW(HANDLE wnd, uint16_t *text, int max_count) { return empty_text(text, max_count); }
int GetClassName(HANDLE wnd, uint16_t *name, int max_count) { return empty_text(name, max_count); }
int GetClassNameW(HANDLE wnd, uint16_t *name, int max_count) { return empty_text(name, max_count); }

int RegisterHotKey(HANDLE wnd, int id, int modifiers, int vk) { return 1; }
int UnregisterHotKey(HANDLE wnd, int id) { return 1; }

/* A hook handle that is never called: no other application sends mouse input here. */
static int hook_handle;
HANDLE SetWindowsHookEx(int id, void *proc, HANDLE module, uint32_t thread) { return (HANDLE)&hook_handle; }
int UnhookWindowsHookEx(HANDLE hook) { return 1; }
intptr_t CallNextHookEx(HANDLE hook, int code, intptr_t wparam, intptr_t lparam) { return 0; }

short GetAsyncKeyState(int vk) { return 0; }
void keybd_event(uint8_t vk, uint8_t scan, uint32_t flags, uintptr_t extra) { }
