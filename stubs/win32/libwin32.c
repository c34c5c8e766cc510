/*
 * libwin32 - a plain stand-in for the Windows API functions the program calls, for running under
 * Mono, where user32.dll and kernel32.dll don't exist. TordaRa.exe.config maps both DLL names to
 * this library (built beside the exe as libwin32.so). It exports exactly the entry points that
 * src/NativeMethods.cs names. Nothing here touches a window or the clipboard: a handle that must
 * not be zero is a dummy, MapVirtualKeyExW translates letter and digit keys as Windows does, and
 * the rest answer nothing.
 */

#include <stddef.h>
#include <stdint.h>

typedef int BOOL;

/* Dummy mutex handle: not zero, so the caller sees success. */
void *CreateMutexW(void *attributes, BOOL initialOwner, const uint16_t *name)
{
    (void)attributes; (void)initialOwner; (void)name;
    return (void *)1;
}

BOOL CloseHandle(void *handle)
{
    (void)handle;
    return 1;
}

/* Returns NULL (success) without freeing: the memory isn't ours. */
void *LocalFree(void *mem)
{
    (void)mem;
    return NULL;
}

intptr_t SendMessageW(void *hWnd, unsigned int msg, intptr_t wParam, intptr_t lParam)
{
    (void)hWnd; (void)msg; (void)wParam; (void)lParam;
    return 0;
}

/* There is no chain: no next viewer. */
void *SetClipboardViewer(void *hWndNewViewer)
{
    (void)hWndNewViewer;
    return NULL;
}

BOOL ChangeClipboardChain(void *hWndRemove, void *hWndNewNext)
{
    (void)hWndRemove; (void)hWndNewNext;
    return 0;
}

BOOL SetForegroundWindow(void *hWnd)
{
    (void)hWnd;
    return 0;
}

/* uMapType 2 (MAPVK_VK_TO_CHAR): VK_A..VK_Z give 'A'..'Z', VK_0..VK_9 give '0'..'9'. */
unsigned int MapVirtualKeyExW(unsigned int code, unsigned int mapType, void *layout)
{
    (void)layout;
    if (mapType == 2 && ((code >= 0x41 && code <= 0x5A) || (code >= 0x30 && code <= 0x39)))
        return code;
    return 0;
}

/* No key down, no toggle on. */
short GetKeyState(int virtKey)
{
    (void)virtKey;
    return 0;
}
