/* Stands in for the Windows gdi32.dll function the trace tool calls, which Mono's gdi32 (libgdiplus) lacks (mapped
   here by TraceTool.exe.config under Mono): GetDeviceCaps answers BITSPIXEL with the colour depth of the X display. */
#include <dlfcn.h>
#include <stddef.h>

#define BITSPIXEL 12

int GetDeviceCaps(void *hdc, int index)
{
    void *x11;
    void *display;
    int depth = 0;
    void *(*openDisplay)(const char *);
    int (*defaultScreen)(void *);
    int (*defaultDepth)(void *, int);
    int (*closeDisplay)(void *);

    if (index != BITSPIXEL)
        return 0;
    x11 = dlopen("libX11.so.6", RTLD_LAZY);
    if (x11 == NULL)
        return 0;
    openDisplay = (void *(*)(const char *))dlsym(x11, "XOpenDisplay");
    defaultScreen = (int (*)(void *))dlsym(x11, "XDefaultScreen");
    defaultDepth = (int (*)(void *, int))dlsym(x11, "XDefaultDepth");
    closeDisplay = (int (*)(void *))dlsym(x11, "XCloseDisplay");
    if (openDisplay && defaultScreen && defaultDepth && closeDisplay && (display = openDisplay(NULL)) != NULL)
    {
        depth = defaultDepth(display, defaultScreen(display));
        closeDisplay(display);
    }
    return depth;
}
