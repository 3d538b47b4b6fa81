/*
 * Stand-in for Windows' user32.dll, not the real one: the Windows desktop is the
 * host that MultiWallpaper runs on, and Mono on Linux has no such desktop.
 * Mono loads this file (built as libuser32.dll.so beside MultiWallpaper.exe) for
 * the three user32 functions the program calls.
 */
#include <stdio.h>

#define SPI_SETDESKWALLPAPER 0x0014

/* LVM_SETICONSPACING and the like: there is no Windows list view to tell. */
long SendMessage(void *hwnd, unsigned int msg, int wparam, void *lparam)
{
    return 0;
}

/* Reports all the inputs as sent. */
unsigned int SendInput(unsigned int count, void *inputs, int size)
{
    return count;
}

/* SPI_SETDESKWALLPAPER: records the new wallpaper on stderr and succeeds. */
int SystemParametersInfo(unsigned int action, unsigned int param, const char *value, unsigned int winini)
{
    if (action != SPI_SETDESKWALLPAPER)
    {
        return 0;
    }
    fprintf(stderr, "SystemParametersInfo: SPI_SETDESKWALLPAPER %s\n", value);
    fflush(stderr);
    return 1;
}
