/* Stand-in for Windows' user32.dll, which Linux lacks. Program.showGUI hides the console
 * window through these two calls; here there is no such window: FindWindow finds none and
 * ShowWindow does nothing. Built as libuser32.so beside the .exe, where Mono looks for it. */
#include <stddef.h>

void *FindWindow(const char *lpClassName, const char *lpWindowName)
{
    return NULL;
}

int ShowWindow(void *hWnd, int nCmdShow)
{
    return 0;
}
