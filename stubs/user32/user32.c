/*
 * Stand-in for the part of the Windows User32 API that Hotkeys calls: the low-level keyboard
 * hook (SetWindowsHookEx with WH_KEYBOARD_LL, UnhookWindowsHookEx, CallNextHookEx). Linux has
 * no such hook, so this library listens to the X display ($DISPLAY) through the RECORD
 * extension and hands each key press and release to the hook procedure, from its own thread,
 * as WM_KEYDOWN or WM_KEYUP with a KBDLLHOOKSTRUCT holding the Windows virtual-key code.
 * Built into libUser32.so beside Hotkeys.exe, where Mono's DllImport("User32") finds it.
 */
#include <pthread.h>
#include <stdint.h>
#include <stdlib.h>
#include <X11/XKBlib.h>
#include <X11/Xlib.h>
#include <X11/keysym.h>
#include <X11/extensions/record.h>

#define WH_KEYBOARD_LL 13
#define WM_KEYDOWN 0x0100
#define WM_KEYUP 0x0101

typedef intptr_t (*HOOKPROC)(int nCode, intptr_t wParam, intptr_t lParam);

typedef struct {
    uint32_t vkCode;
    uint32_t scanCode;
    uint32_t flags;
    uint32_t time;
    uintptr_t dwExtraInfo;
} KBDLLHOOKSTRUCT;

typedef struct {
    HOOKPROC proc;
    volatile int active;
    int started; /* the server has begun to send the recorded keys */
    int ended; /* the listening thread ended while the hook was still in place */
    Display *control;
    Display *data;
    XRecordContext context;
    unsigned char vk[256]; /* X keycode to Windows virtual-key code, 0 for keys not mapped */
} Hook;

/* Decides who frees a hook: the listening thread once unhooked, else UnhookWindowsHookEx. */
static pthread_mutex_t hook_lock = PTHREAD_MUTEX_INITIALIZER;
static pthread_cond_t hook_started = PTHREAD_COND_INITIALIZER;

static unsigned char virtual_key(KeySym sym)
{
    if (sym >= XK_a && sym <= XK_z) return (unsigned char)('A' + (sym - XK_a));
    if (sym >= XK_A && sym <= XK_Z) return (unsigned char)('A' + (sym - XK_A));
    if (sym >= XK_0 && sym <= XK_9) return (unsigned char)('0' + (sym - XK_0));
    if (sym >= XK_F1 && sym <= XK_F12) return (unsigned char)(0x70 + (sym - XK_F1));
    switch (sym) {
    case XK_BackSpace: return 0x08;
    case XK_Tab: case XK_ISO_Left_Tab: return 0x09;
    case XK_Return: return 0x0D;
    case XK_Escape: return 0x1B;
    case XK_space: return 0x20;
    case XK_Left: return 0x25;
    case XK_Up: return 0x26;
    case XK_Right: return 0x27;
    case XK_Down: return 0x28;
    case XK_Delete: return 0x2E;
    case XK_Super_L: return 0x5B;
    case XK_Super_R: return 0x5C;
    case XK_Shift_L: return 0xA0;
    case XK_Shift_R: return 0xA1;
    case XK_Control_L: return 0xA2;
    case XK_Control_R: return 0xA3;
    case XK_Alt_L: case XK_Meta_L: return 0xA4;
    case XK_Alt_R: case XK_Meta_R: case XK_ISO_Level3_Shift: return 0xA5;
    default: return 0;
    }
}

static void on_record(XPointer closure, XRecordInterceptData *data)
{
    Hook *hook = (Hook *)closure;
    if (data->category == XRecordStartOfData) {
        pthread_mutex_lock(&hook_lock);
        hook->started = 1;
        pthread_cond_broadcast(&hook_started);
        pthread_mutex_unlock(&hook_lock);
    }
    if (data->category == XRecordFromServer && hook->active) {
        int type = data->data[0] & 0x7F;
        unsigned char vk = hook->vk[data->data[1]];
        if ((type == KeyPress || type == KeyRelease) && vk != 0) {
            KBDLLHOOKSTRUCT info = { vk, data->data[1], 0, (uint32_t)data->server_time, 0 };
            hook->proc(0, type == KeyPress ? WM_KEYDOWN : WM_KEYUP, (intptr_t)&info);
        }
    }
    XRecordFreeData(data);
}

static void close_hook(Hook *hook)
{
    if (hook->context) XRecordFreeContext(hook->control, hook->context);
    if (hook->control) XCloseDisplay(hook->control);
    if (hook->data) XCloseDisplay(hook->data);
    free(hook);
}

static void *listen_keys(void *arg)
{
    Hook *hook = (Hook *)arg;
    int ended;
    XRecordEnableContext(hook->data, hook->context, on_record, (XPointer)hook);
    pthread_mutex_lock(&hook_lock);
    ended = hook->ended = hook->active;
    pthread_cond_broadcast(&hook_started);
    pthread_mutex_unlock(&hook_lock);
    if (!ended) close_hook(hook);
    return NULL;
}

intptr_t SetWindowsHookEx(int idHook, HOOKPROC lpfn, void *hMod, uint32_t dwThreadId)
{
    int major, minor, keycode;
    XRecordClientSpec clients = XRecordAllClients;
    XRecordRange *range;
    pthread_t thread;
    Hook *hook;
    (void)hMod;
    (void)dwThreadId;

    if (idHook != WH_KEYBOARD_LL || lpfn == NULL) return 0;
    hook = calloc(1, sizeof(Hook));
    hook->proc = lpfn;
    hook->active = 1;
    hook->control = XOpenDisplay(NULL);
    hook->data = XOpenDisplay(NULL);
    if (hook->control == NULL || hook->data == NULL || !XRecordQueryVersion(hook->control, &major, &minor)) {
        close_hook(hook);
        return 0;
    }
    for (keycode = 8; keycode < 256; keycode++) {
        hook->vk[keycode] = virtual_key(XkbKeycodeToKeysym(hook->control, (KeyCode)keycode, 0, 0));
    }
    range = XRecordAllocRange();
    range->device_events.first = KeyPress;
    range->device_events.last = KeyRelease;
    hook->context = XRecordCreateContext(hook->control, 0, &clients, 1, &range, 1);
    XFree(range);
    XSync(hook->control, False);
    if (hook->context == 0 || pthread_create(&thread, NULL, listen_keys, hook) != 0) {
        close_hook(hook);
        return 0;
    }
    pthread_detach(thread);
    /* As on Windows, the hook is in place when this returns. */
    pthread_mutex_lock(&hook_lock);
    while (!hook->started && !hook->ended) pthread_cond_wait(&hook_started, &hook_lock);
    pthread_mutex_unlock(&hook_lock);
    if (!hook->started) {
        close_hook(hook);
        return 0;
    }
    return (intptr_t)hook;
}

/* Does not wait for the listening thread: it may be inside a call that waits for the UI thread. */
int UnhookWindowsHookEx(intptr_t hhk)
{
    Hook *hook = (Hook *)hhk;
    int ended;
    if (hook == NULL) return 0;
    pthread_mutex_lock(&hook_lock);
    ended = hook->ended;
    if (!ended) {
        hook->active = 0;
        XRecordDisableContext(hook->control, hook->context);
        XFlush(hook->control);
    }
    pthread_mutex_unlock(&hook_lock);
    if (ended) close_hook(hook);
    return 1;
}

intptr_t CallNextHookEx(intptr_t hhk, int nCode, intptr_t wParam, intptr_t lParam)
{
    (void)hhk;
    (void)nCode;
    (void)wParam;
    (void)lParam;
    return 0;
}
