/* Stands in for the Windows kernel32.dll functions the trace tool calls, which Mono lacks (its DllImports are
   mapped here by TraceTool.exe.config under Mono): path names (Linux has no short names: both give the
   canonical path of an existing file or folder) and WOW64 (a Linux process never runs under WOW64).
   Strings come as UTF-8, as Mono passes CharSet.Auto on Linux. */
#include <stdlib.h>
#include <string.h>

static unsigned int CanonicalPath(const char *path, char *buffer, unsigned int length)
{
    char *resolved = realpath(path, NULL);
    unsigned int size;
    if (resolved == NULL)
        return 0;
    size = (unsigned int)strlen(resolved);
    if (buffer == NULL || size + 1 > length)
    {
        free(resolved);
        return size + 1;
    }
    memcpy(buffer, resolved, size + 1);
    free(resolved);
    return size;
}

unsigned int GetShortPathName(const char *longPath, char *shortPath, unsigned int length)
{
    return CanonicalPath(longPath, shortPath, length);
}

unsigned int GetLongPathName(const char *shortPath, char *longPath, unsigned int length)
{
    return CanonicalPath(shortPath, longPath, length);
}

int IsWow64Process(void *process, int *wow64Process)
{
    *wow64Process = 0;
    return 1;
}

int Wow64DisableWow64FsRedirection(void **oldValue)
{
    *oldValue = NULL;
    return 1;
}

int Wow64RevertWow64FsRedirection(void *oldValue)
{
    return 1;
}
