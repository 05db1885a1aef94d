/*
 * Stand-in for the kernel32.dll console and firmware calls of TORRAREL.Shared's Win32 class under
 * Mono on Linux: AttachConsole, AllocConsole, FreeConsole and GetFirmwareType.
 * A Linux process gets its parent's terminal (or pipes) as standard input, output and error when it
 * starts, so "the parent's console" is there when those are open: attaching succeeds then, and
 * allocating a console opens the controlling terminal only when they are not. Freeing the console
 * points the three at /dev/null, so later writes go nowhere, as on Windows. The firmware type is
 * UEFI when the kernel was booted by UEFI (/sys/firmware/efi exists), else BIOS.
 */
#include <errno.h>
#include <fcntl.h>
#include <unistd.h>

#define EXPORT __attribute__((visibility("default")))
#define ATTACH_PARENT_PROCESS (-1)
#define ERROR_ACCESS_DENIED 5
#define ERROR_INVALID_HANDLE 6
#define ERROR_INVALID_PARAMETER 87

static int has_console(void)
{
    return fcntl(STDOUT_FILENO, F_GETFD) != -1 || fcntl(STDERR_FILENO, F_GETFD) != -1;
}

static void point_standard_files_at(int fd)
{
    dup2(fd, STDIN_FILENO);
    dup2(fd, STDOUT_FILENO);
    dup2(fd, STDERR_FILENO);
    if (fd > STDERR_FILENO)
        close(fd);
}

EXPORT int AttachConsole(int process_id)
{
    if (process_id != ATTACH_PARENT_PROCESS)
    {
        errno = ERROR_INVALID_PARAMETER;
        return 0;
    }
    if (!has_console())
    {
        errno = ERROR_INVALID_HANDLE;
        return 0;
    }
    return 1;
}

EXPORT int AllocConsole(void)
{
    if (has_console())
    {
        errno = ERROR_ACCESS_DENIED;
        return 0;
    }
    int fd = open("/dev/tty", O_RDWR);
    if (fd < 0)
        return 0;
    point_standard_files_at(fd);
    return 1;
}

EXPORT int FreeConsole(void)
{
    int fd = open("/dev/null", O_RDWR);
    if (fd < 0)
        return 0;
    point_standard_files_at(fd);
    return 1;
}

EXPORT int GetFirmwareType(int *firmware_type)
{
    if (!firmware_type)
    {
        errno = ERROR_INVALID_PARAMETER;
        return 0;
    }
    *firmware_type = access("/sys/firmware/efi", F_OK) == 0 ? 2 : 1;
    return 1;
}
