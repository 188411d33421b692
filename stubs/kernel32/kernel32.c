/*
 * Stand-in for the Windows loader: the three kernel32 imports of d3d8_proxy.GfxOutput
 * (LoadLibrary, GetProcAddress, FreeLibrary), done with dlopen, dlsym and dlclose.
 * Mono answers kernel32.dll imports from its own process, so this library is given in
 * LD_PRELOAD; backslashes in a path become '/'.
 */
#include <dlfcn.h>
#include <stdlib.h>
#include <string.h>

void *LoadLibrary(const char *fileName)
{
    char *path = strdup(fileName);
    for (char *c = path; *c; c++)
        if (*c == '\\')
            *c = '/';

    void *module = dlopen(path, RTLD_NOW | RTLD_LOCAL);
    free(path);
    return module;
}

void *GetProcAddress(void *module, const char *procName)
{
    return module ? dlsym(module, procName) : NULL;
}

int FreeLibrary(void *module)
{
    return module && dlclose(module) == 0;
}
