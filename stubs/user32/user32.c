/*
 * Stand-in for user32.dll's PostMessage, the one user32 import of MainForm: it posts nothing.
 * It prints one line with its arguments on standard output, e.g.
 * "user32: PostMessage 0x0 274 61472 0", and returns non-zero as a posted message does.
 * Mono sends user32.dll imports to its own support library, so stubs/build.sh maps this one in
 * stubs/mono.config, which the README's commands give Mono in MONO_CONFIG.
 */
#include <stdio.h>

int PostMessage(void *hWnd, unsigned int msg, long wParam, long lParam)
{
    printf("user32: PostMessage 0x%lx %u %ld %ld\n", (unsigned long)hWnd, msg, wParam, lParam);
    fflush(stdout);
    return 1;
}
