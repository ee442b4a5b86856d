/* Stand-in for the Windows system calls that setup makes (kernel32, user32, advapi32), for
 * running it under Mono on Linux. Built as one library: preloaded (LD_PRELOAD) for kernel32,
 * whose name Mono maps to the process itself, and placed beside Setup.exe as libuser32.so and
 * libadvapi32.so. It reports the real processor architecture and no Windows version, so setup's
 * OS check stays honest; ExitWindowsEx reboots nothing and only records the request in the file
 * that WINDOWS_STUB_LOG names (default: $TEMP/windows-stub.log). */
#include <errno.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef struct {
    uint16_t wProcessorArchitecture, wReserved;
    uint32_t dwPageSize;
    void *lpMinimumApplicationAddress, *lpMaximumApplicationAddress;
    uintptr_t dwActiveProcessorMask;
    uint32_t dwNumberOfProcessors, dwProcessorType, dwAllocationGranularity;
    uint16_t wProcessorLevel, wProcessorRevision;
} SYSTEM_INFO;

void GetNativeSystemInfo(SYSTEM_INFO *info)
{
    memset(info, 0, sizeof *info);
#if defined(__x86_64__)
    info->wProcessorArchitecture = 9;      /* PROCESSOR_ARCHITECTURE_AMD64 */
#elif defined(__i386__)
    info->wProcessorArchitecture = 0;      /* PROCESSOR_ARCHITECTURE_INTEL */
#else
    info->wProcessorArchitecture = 0xFFFF; /* PROCESSOR_ARCHITECTURE_UNKNOWN */
#endif
    info->dwPageSize = 4096;
    info->dwNumberOfProcessors = 1;
}

void GetSystemInfo(SYSTEM_INFO *info)
{
    GetNativeSystemInfo(info);
}

/* OSVERSIONINFOEX with an ANSI szCSDVersion: left all zero, as no Windows version is there. */
int GetVersionEx(void *info)
{
    int size = *(int *)info;
    memset((char *)info + sizeof(int), 0, size > (int)sizeof(int) ? size - sizeof(int) : 0);
    return 0;
}

static void record(const char *what, int flags)
{
    const char *path = getenv("WINDOWS_STUB_LOG");
    char fallback[4096];
    if (!path) {
        snprintf(fallback, sizeof fallback, "%s/windows-stub.log", getenv("TEMP") ? getenv("TEMP") : "/tmp");
        path = fallback;
    }
    FILE *f = fopen(path, "a");
    if (f) {
        fprintf(f, "%s %d\n", what, flags);
        fclose(f);
    }
}

int ExitWindowsEx(int flags, int reason)
{
    record("ExitWindowsEx", flags);
    errno = 0;
    return 1;
}

int SetForegroundWindow(void *hwnd) { return 1; }
int ShowWindowAsync(void *hwnd, int cmd) { return 1; }
int IsIconic(void *hwnd) { return 0; }

int OpenProcessToken(void *process, int access, void **token)
{
    *token = (void *)1;
    errno = 0;
    return 1;
}

int LookupPrivilegeValueW(const void *system, const void *name, int64_t *luid)
{
    *luid = 19; /* SE_SHUTDOWN_PRIVILEGE */
    errno = 0;
    return 1;
}

int LookupPrivilegeValue(const void *system, const void *name, int64_t *luid)
{
    return LookupPrivilegeValueW(system, name, luid);
}

int AdjustTokenPrivileges(void *token, int disableAll, void *newState, int length, void *previous, void *returned)
{
    errno = 0;
    return 1;
}
