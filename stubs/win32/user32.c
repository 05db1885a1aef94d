/*
 * Stand-in for the user32.dll calls of TORRAREL.Shared's Win32 class under Mono on Linux:
 * RegisterWindowMessage, PostMessage, SendMessage (caption drag only) and ReleaseCapture.
 * Mono's WinForms draws every window through X11, so the X server plays the part of the window
 * manager of Windows here:
 * - a registered message is the X atom of its name, moved into Windows' 0xC000-0xFFFF range, so
 *   every process on the display gets the same id for the same name;
 * - a posted message travels as the ClientMessage that Mono's X11 driver itself uses for posted
 *   messages ("_SWF_PostMessageAtom": window, message, wParam, lParam), so Mono queues it and calls
 *   the target control's WndProc; HWND_BROADCAST posts it to every top-level window (and to its
 *   client window, which is the handle a Mono Form has) of every process on the display;
 * - WM_NCLBUTTONDOWN with HTCAPTION moves the window's top-level X window with the pointer until
 *   the left button is released, as Windows' caption drag does.
 * libX11 is opened at run time, so no X development files are needed to build this.
 */
#include <dlfcn.h>
#include <pthread.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <uchar.h>
#include <unistd.h>

#define EXPORT __attribute__((visibility("default")))
#define HWND_BROADCAST 0xffff
#define WM_NCLBUTTONDOWN 0x00A1
#define HTCAPTION 2
#define X_CLIENT_MESSAGE 33
#define X_BUTTON1_MASK (1 << 8)

typedef unsigned long Window;
typedef unsigned long Atom;
typedef void Display;
typedef struct { int type; unsigned long serial; int send_event; Display *display; Window window;
                 Atom message_type; int format; long l[5]; } XClientMessageEvent;
typedef union { int type; XClientMessageEvent xclient; long pad[24]; } XEvent;
typedef int (*XErrorHandler)(Display *, void *);

static struct
{
    Display *(*OpenDisplay)(const char *);
    Atom (*InternAtom)(Display *, const char *, int);
    Window (*DefaultRootWindow)(Display *);
    int (*QueryTree)(Display *, Window, Window *, Window *, Window **, unsigned int *);
    Atom *(*ListProperties)(Display *, Window, int *);
    int (*SendEvent)(Display *, Window, int, long, XEvent *);
    int (*Sync)(Display *, int);
    int (*Free)(void *);
    int (*QueryPointer)(Display *, Window, Window *, Window *, int *, int *, int *, int *, unsigned int *);
    int (*GetGeometry)(Display *, Window, Window *, int *, int *, unsigned int *, unsigned int *, unsigned int *, unsigned int *);
    int (*MoveWindow)(Display *, Window, int, int);
    XErrorHandler (*SetErrorHandler)(XErrorHandler);
} x;

static int load_x11(void)
{
    static void *lib;
    if (lib)
        return 1;
    void *handle = dlopen("libX11.so.6", RTLD_NOW | RTLD_GLOBAL);
    if (!handle)
        return 0;
    void **slots = (void **)&x;
    const char *names[] = { "XOpenDisplay", "XInternAtom", "XDefaultRootWindow", "XQueryTree",
                            "XListProperties", "XSendEvent", "XSync", "XFree", "XQueryPointer", "XGetGeometry",
                            "XMoveWindow", "XSetErrorHandler" };
    for (size_t i = 0; i < sizeof(names) / sizeof(names[0]); i++)
        if (!(slots[i] = dlsym(handle, names[i])))
            return 0;
    lib = handle;
    return 1;
}

/* A window that vanished between listing and sending is skipped, not fatal. */
static int ignore_error(Display *display, void *event) { (void)display; (void)event; return 0; }

/* One connection serves every call, taken under a lock: Xlib mixes up interned atoms when a connection
   is closed and another opened in the same process. */
static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static Display *shared_display;

static Display *open_display(XErrorHandler *previous)
{
    pthread_mutex_lock(&lock);
    if (!shared_display && load_x11())
        shared_display = x.OpenDisplay(NULL);
    if (!shared_display)
    {
        pthread_mutex_unlock(&lock);
        return NULL;
    }
    *previous = x.SetErrorHandler(ignore_error);
    return shared_display;
}

static void close_display(Display *display, XErrorHandler previous)
{
    x.Sync(display, 0);
    x.SetErrorHandler(previous);
    pthread_mutex_unlock(&lock);
}

static void utf16_to_ascii(const char16_t *text, char *out, size_t size)
{
    size_t i = 0;
    for (; text && text[i] && i + 1 < size; i++)
        out[i] = text[i] < 0x80 ? (char)text[i] : '?';
    out[i] = 0;
}

EXPORT int RegisterWindowMessage(const char16_t *message)
{
    char name[256];
    XErrorHandler previous;
    if (!message)
        return 0;
    Display *display = open_display(&previous);
    if (!display)
        return 0;
    utf16_to_ascii(message, name, sizeof(name));
    Atom atom = x.InternAtom(display, name, 0);
    close_display(display, previous);
    return atom ? 0xC000 + (int)(atom & 0x3FFF) : 0;
}

static void post(Display *display, Atom post_atom, Window window, int msg, intptr_t wparam, intptr_t lparam)
{
    XEvent event;
    memset(&event, 0, sizeof(event));
    event.xclient.type = X_CLIENT_MESSAGE;
    event.xclient.window = window;
    event.xclient.message_type = post_atom;
    event.xclient.format = 32;
    event.xclient.l[0] = (long)window;
    event.xclient.l[1] = msg;
    event.xclient.l[2] = (long)wparam;
    event.xclient.l[3] = (long)lparam;
    x.SendEvent(display, window, 0, 0, &event);
}

static int has_property(Display *display, Window window, Atom property)
{
    int count = 0, found = 0;
    Atom *atoms = x.ListProperties(display, window, &count);
    for (int i = 0; atoms && i < count; i++)
        found |= atoms[i] == property;
    if (atoms)
        x.Free(atoms);
    return found;
}

/* Top-level windows carry WM_PROTOCOLS; a window manager's frame may sit between them and the root. */
static void broadcast(Display *display, Atom post_atom, Atom protocols, Window window, int depth, int msg,
                      intptr_t wparam, intptr_t lparam)
{
    Window root, parent, *children = NULL;
    unsigned int count = 0;
    int top_level = depth > 0 && has_property(display, window, protocols);
    if (!x.QueryTree(display, window, &root, &parent, &children, &count))
        return;
    if (top_level)
        post(display, post_atom, window, msg, wparam, lparam);
    for (unsigned int i = 0; i < count; i++)
    {
        if (top_level)
            post(display, post_atom, children[i], msg, wparam, lparam);
        else if (depth < 2)
            broadcast(display, post_atom, protocols, children[i], depth + 1, msg, wparam, lparam);
    }
    if (children)
        x.Free(children);
}

EXPORT int PostMessage(intptr_t hwnd, int msg, intptr_t wparam, intptr_t lparam)
{
    XErrorHandler previous;
    Display *display = open_display(&previous);
    if (!display)
        return 0;
    Atom post_atom = x.InternAtom(display, "_SWF_PostMessageAtom", 0);
    if (hwnd == HWND_BROADCAST)
        broadcast(display, post_atom, x.InternAtom(display, "WM_PROTOCOLS", 0), x.DefaultRootWindow(display), 0,
                  msg, wparam, lparam);
    else
        post(display, post_atom, (Window)hwnd, msg, wparam, lparam);
    close_display(display, previous);
    return 1;
}

static Window top_level_of(Display *display, Window window)
{
    Window root, parent, *children = NULL;
    unsigned int count;
    while (x.QueryTree(display, window, &root, &parent, &children, &count))
    {
        if (children)
            x.Free(children);
        if (parent == root || parent == 0)
            break;
        window = parent;
    }
    return window;
}

EXPORT intptr_t SendMessage(intptr_t hwnd, int msg, int wparam, int lparam)
{
    (void)lparam;
    if (msg != WM_NCLBUTTONDOWN || wparam != HTCAPTION)
        return 0;
    XErrorHandler previous;
    Display *display = open_display(&previous);
    if (!display)
        return 0;
    Window top = top_level_of(display, (Window)hwnd), root, child;
    int start_x, start_y, pointer_x, pointer_y, win_x, win_y, left, top_y;
    unsigned int mask, width, height, border, depth;
    if (x.GetGeometry(display, top, &root, &left, &top_y, &width, &height, &border, &depth) &&
        x.QueryPointer(display, root, &root, &child, &start_x, &start_y, &win_x, &win_y, &mask))
    {
        /* The drag lasts while the left button is held, as Windows' move loop does. */
        while (x.QueryPointer(display, root, &root, &child, &pointer_x, &pointer_y, &win_x, &win_y, &mask) &&
               (mask & X_BUTTON1_MASK))
        {
            x.MoveWindow(display, top, left + pointer_x - start_x, top_y + pointer_y - start_y);
            x.Sync(display, 0);
            usleep(10000);
        }
    }
    close_display(display, previous);
    return 0;
}

/* Under X the pointer grab of a pressed button belongs to Mono's own connection, which ends it when
   the button is released; this process holds no capture of its own to release. */
EXPORT int ReleaseCapture(void)
{
    return 1;
}
