/*
 * Stand-in for the five kernel32 calls that ServiceLibrary's Win32API declares, for running the
 * library under Mono where there is no Windows. It is not Windows: the Windows folder is the
 * SystemRoot environment variable, the system folder its system32, a "library" loads when a file
 * of that name is in the system folder, and the system language is US English.
 * ServiceLibrary.dll.config maps kernel32.dll to this library (libkernel32.so).
 */
#include <dirent.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

/* Like Windows: the length copied, or the size needed (with its terminator) when it does not fit. */
static unsigned int copy_path(const char *path, char *buffer, unsigned int size)
{
    size_t length = strlen(path);
    if (length + 1 > size)
        return (unsigned int)(length + 1);
    memcpy(buffer, path, length + 1);
    return (unsigned int)length;
}

unsigned int GetWindowsDirectory(char *buffer, unsigned int size)
{
    const char *root = getenv("SystemRoot");
    return copy_path(root ? root : "", buffer, size);
}

unsigned int GetSystemDirectory(char *buffer, unsigned int size)
{
    char path[4096];
    const char *root = getenv("SystemRoot");
    snprintf(path, sizeof path, "%s/system32", root ? root : "");
    return copy_path(path, buffer, size);
}

static int handle;

/* File names compare without case, as on Windows. */
void *LoadLibrary(const char *name)
{
    char folder[4096];
    struct dirent *entry;
    int found = 0;
    DIR *dir;

    GetSystemDirectory(folder, sizeof folder);
    dir = opendir(folder);
    if (!dir)
        return NULL;
    while (!found && (entry = readdir(dir)) != NULL)
        found = strcasecmp(entry->d_name, name) == 0;
    closedir(dir);
    return found ? &handle : NULL;
}

/* Nonzero for a handle LoadLibrary gave. */
int FreeLibrary(void *module)
{
    return module == &handle;
}

unsigned short GetSystemDefaultLangID(void)
{
    return 0x0409;
}
