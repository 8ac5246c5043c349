/*
 * Stand-in for Windows' user32.dll, for running Friendeye where there is no Windows (Mono on
 * Linux). It is not the Windows window manager: it only keeps the bookkeeping of the calls that
 * Friendeye makes (extended window styles, layered-window attributes, low-level keyboard hooks)
 * and lets keybd_event hand keystrokes to the installed hooks. Nothing is drawn or made
 * transparent. Built into libuser32.so, which Mono loads for [DllImport("user32.dll")] when it
 * is on LD_LIBRARY_PATH. On Windows the real user32.dll is used and this file plays no part.
 */
#include <stdint.h>
#include <stddef.h>

#define GWL_EXSTYLE (-20)
#define WS_EX_LAYERED 0x00080000
#define WH_KEYBOARD_LL 13
#define WM_KEYDOWN 0x0100
#define WM_KEYUP 0x0101
#define KEYEVENTF_KEYUP 0x0002
#define LLKHF_UP 0x80
#define MAX_WINDOWS 256
#define MAX_HOOKS 16

typedef intptr_t (*HookProc)(int nCode, uintptr_t wParam, intptr_t lParam);

typedef struct {
    uint32_t vkCode, scanCode, flags, time;
    uintptr_t dwExtraInfo;
} KbdLLHookStruct;

typedef struct {
    void *hwnd;
    int32_t exStyle;
    int layered; /* SetLayeredWindowAttributes has succeeded on this window */
    uint32_t crKey, flags;
    uint8_t alpha;
} Window;

static Window windows[MAX_WINDOWS];
static int windowCount;

/* Installed hooks, newest first, as Windows calls them. A hook's handle is its slot + 1. */
static HookProc hookSlots[MAX_HOOKS];
static int chain[MAX_HOOKS], chainLength;

static uint8_t keysDown[256];

static Window *find_window(void *hwnd, int create)
{
    for (int i = 0; i < windowCount; i++)
        if (windows[i].hwnd == hwnd) return &windows[i];
    if (!create || windowCount == MAX_WINDOWS) return NULL;
    windows[windowCount].hwnd = hwnd;
    return &windows[windowCount++];
}

int32_t GetWindowLong(void *hWnd, int nIndex)
{
    Window *w = find_window(hWnd, 0);
    return (w && nIndex == GWL_EXSTYLE) ? w->exStyle : 0;
}

int32_t SetWindowLong(void *hWnd, int nIndex, intptr_t dwNewLong)
{
    Window *w = find_window(hWnd, 1);
    if (!w || nIndex != GWL_EXSTYLE) return 0;
    int32_t previous = w->exStyle;
    w->exStyle = (int32_t)dwNewLong;
    return previous;
}

/* As on Windows, fails unless the window carries WS_EX_LAYERED. */
int SetLayeredWindowAttributes(void *hwnd, uint32_t crKey, uint8_t bAlpha, uint32_t dwFlags)
{
    Window *w = find_window(hwnd, 0);
    if (!w || !(w->exStyle & WS_EX_LAYERED)) return 0;
    w->crKey = crKey;
    w->alpha = bAlpha;
    w->flags = dwFlags;
    w->layered = 1;
    return 1;
}

int GetLayeredWindowAttributes(void *hwnd, uint32_t *pcrKey, uint8_t *pbAlpha, uint32_t *pdwFlags)
{
    Window *w = find_window(hwnd, 0);
    int known = w && w->layered;
    if (pcrKey) *pcrKey = known ? w->crKey : 0;
    if (pbAlpha) *pbAlpha = known ? w->alpha : 0;
    if (pdwFlags) *pdwFlags = known ? w->flags : 0;
    return known;
}

int BringWindowToTop(void *hWnd)
{
    return 1;
}

void *SetWindowsHookEx(int idHook, HookProc lpfn, void *hmod, uint32_t dwThreadId)
{
    if (idHook != WH_KEYBOARD_LL || !lpfn) return NULL;
    for (int slot = 0; slot < MAX_HOOKS; slot++) {
        if (hookSlots[slot]) continue;
        hookSlots[slot] = lpfn;
        for (int i = chainLength++; i > 0; i--) chain[i] = chain[i - 1];
        chain[0] = slot;
        return (void *)(intptr_t)(slot + 1);
    }
    return NULL;
}

int UnhookWindowsHookEx(void *hhk)
{
    for (int i = 0; i < chainLength; i++) {
        if (chain[i] + 1 != (intptr_t)hhk) continue;
        hookSlots[chain[i]] = NULL;
        for (chainLength--; i < chainLength; i++) chain[i] = chain[i + 1];
        return 1;
    }
    return 0;
}

/* Calls the hooks of the chain from position `from` on; the key goes on unless one returns non-zero. */
static intptr_t call_chain(int from, int nCode, uintptr_t wParam, intptr_t lParam)
{
    return from < chainLength ? hookSlots[chain[from]](nCode, wParam, lParam) : 0;
}

intptr_t CallNextHookEx(void *hhk, int nCode, uintptr_t wParam, intptr_t lParam)
{
    for (int i = 0; i < chainLength; i++)
        if (chain[i] + 1 == (intptr_t)hhk) return call_chain(i + 1, nCode, wParam, lParam);
    return 0;
}

/* The high bit is set while the key is down, from the keys that keybd_event has passed. */
int16_t GetAsyncKeyState(int vKey)
{
    return (vKey >= 0 && vKey < 256 && keysDown[vKey]) ? (int16_t)0x8000 : 0;
}

/* Hands the keystroke to the installed low-level keyboard hooks, on the calling thread. The key
 * state changes after the hooks have seen the key. */
void keybd_event(uint8_t bVk, uint8_t bScan, uint32_t dwFlags, uintptr_t dwExtraInfo)
{
    int up = (dwFlags & KEYEVENTF_KEYUP) != 0;
    KbdLLHookStruct key = { bVk, bScan, up ? LLKHF_UP : 0, 0, dwExtraInfo };
    call_chain(0, 0, up ? WM_KEYUP : WM_KEYDOWN, (intptr_t)&key);
    keysDown[bVk] = !up;
}
