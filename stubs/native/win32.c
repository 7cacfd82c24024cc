/* Stand-in for the Windows DLLs that Core calls (user32, kernel32, dbghelp, shell32), for Mono on
   Linux through the dllmap in Core.dll.config. Only the entry points Core names. */
#define _GNU_SOURCE
#include <errno.h>
#include <stdint.h>
#include <string.h>
#include <time.h>
#include <unistd.h>
#include <sys/syscall.h>
#include <X11/Xlib.h>

#define WM_CLOSE 0x0010

static int ignore_x_error(Display *display, XErrorEvent *error) { return 0; }

/* Nothing registers a hot key here, so Windows' answer is FALSE (ERROR_HOTKEY_NOT_REGISTERED). */
int UnregisterHotKey(void *hwnd, int id) { return 0; }

/* Under Mono's X11 driver a window handle is an X11 window id: WM_CLOSE becomes the window
   manager's WM_DELETE_WINDOW request, which makes the form close (Mono, unlike Windows, ignores it
   while the window is disabled under a modal dialog). */
intptr_t SendMessage(void *hwnd, unsigned int msg, intptr_t wparam, intptr_t lparam)
{
    if (msg != WM_CLOSE)
        return 0;
    Display *display = XOpenDisplay(NULL);
    if (display == NULL)
        return 0;
    XErrorHandler previous = XSetErrorHandler(ignore_x_error);
    XEvent event;
    memset(&event, 0, sizeof(event));
    event.xclient.type = ClientMessage;
    event.xclient.window = (Window)hwnd;
    event.xclient.message_type = XInternAtom(display, "WM_PROTOCOLS", False);
    event.xclient.format = 32;
    event.xclient.data.l[0] = XInternAtom(display, "WM_DELETE_WINDOW", False);
    event.xclient.data.l[1] = CurrentTime;
    XSendEvent(display, (Window)hwnd, False, NoEventMask, &event);
    XSync(display, False);
    XSetErrorHandler(previous);
    XCloseDisplay(display);
    return 0;
}

uint32_t GetCurrentThreadId(void) { return (uint32_t)syscall(SYS_gettid); }
void *GetCurrentProcess(void) { return (void *)(intptr_t)-1; }
uint32_t GetCurrentProcessId(void) { return (uint32_t)getpid(); }

#pragma pack(push, 4)
typedef struct { uint32_t ThreadId; void *ExceptionPointers; int32_t ClientPointers; } MINIDUMP_EXCEPTION_INFORMATION;
#pragma pack(pop)

/* Writes a small dump: the MINIDUMP_HEADER fields (MDMP signature, no streams, the dump type as
   flags), then the process id and the thread id. The handle is the file's POSIX descriptor. */
int MiniDumpWriteDump(void *process, uint32_t processId, intptr_t file, uint32_t dumpType,
                      MINIDUMP_EXCEPTION_INFORMATION *exception, void *userStream, void *callback)
{
    uint32_t header[10] = { 0x504d444d, 0xa793, 0, 32, 0, (uint32_t)time(NULL), dumpType, 0,
                            processId, exception != NULL ? exception->ThreadId : 0 };
    if (write((int)file, header, sizeof(header)) != sizeof(header))
        return 0;
    errno = 0;
    return 1;
}

void SHChangeNotify(int eventId, unsigned int flags, void *item1, void *item2) { }
