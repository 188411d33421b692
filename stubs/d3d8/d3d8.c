/*
 * Stand-in for the game's overlay library (d3d8.dll in the game's folder): it draws nothing.
 * Each export that d3d8_proxy.GfxOutput binds prints one line with its name and arguments on
 * standard output, e.g. "d3d8: SetSpeed 27". GetFilePath gives LFS.exe in the folder this
 * library was loaded from, as the game's executable.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdio.h>
#include <string.h>

#define PRINT(...) do { printf("d3d8: " __VA_ARGS__); printf("\n"); fflush(stdout); } while (0)

void SetHwnd(void *hWnd) { PRINT("SetHwnd %p", hWnd); }

void GetFilePath(char *path)
{
    Dl_info info;
    dladdr((void *)GetFilePath, &info);
    const char *slash = strrchr(info.dli_fname, '/');
    int dirLen = slash ? (int)(slash - info.dli_fname) : 0;
    snprintf(path, 512, "%.*s/LFS.exe", dirLen, info.dli_fname);
    PRINT("GetFilePath %s", path);
}

void SetSpeed(int speed) { PRINT("SetSpeed %d", speed); }
void SetGear(int gear) { PRINT("SetGear %d", gear); }
void SetLed(int led) { PRINT("SetLed %d", led); }
void SetRpm(int rpm) { PRINT("SetRpm %d", rpm); }

void SetSpeedVisible(int visible) { PRINT("SetSpeedVisible %d", visible); }
void SetGearVisible(int visible) { PRINT("SetGearVisible %d", visible); }
void SetLedVisible(int visible) { PRINT("SetLedVisible %d", visible); }
void SetRpmVisible(int visible) { PRINT("SetRpmVisible %d", visible); }

void SetSpeedPosSize(int x, int y, int size) { PRINT("SetSpeedPosSize %d %d %d", x, y, size); }
void SetGearPosSize(int x, int y, int size) { PRINT("SetGearPosSize %d %d %d", x, y, size); }
void SetLedPosSize(int x, int y, int size) { PRINT("SetLedPosSize %d %d %d", x, y, size); }
void SetRpmPosSize(int x, int y, int size) { PRINT("SetRpmPosSize %d %d %d", x, y, size); }

void SetDigitsColor(int r, int g, int b) { PRINT("SetDigitsColor %d %d %d", r, g, b); }
void ResetOG(void) { PRINT("ResetOG"); }
