/* Stand-in shim (LD_PRELOAD): lets a pseudo-terminal pass for a serial line. A pty has no modem
 * lines, so TIOCMGET/TIOCMSET/TIOCMBIS/TIOCMBIC fail there with ENOTTY or EINVAL, and Mono's
 * SerialPort.Open gives up; on a pty slave these succeed instead, TIOCMGET reporting no line set.
 * Every other ioctl, and these on any other device, go through unchanged.
 * Build: gcc -shared -fPIC -o ptyserial.so ptyserial.c -ldl */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <sys/ioctl.h>
#include <sys/stat.h>
#include <sys/sysmacros.h>
#include <stdarg.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real)(int, unsigned long, ...);
    va_list ap;
    va_start(ap, request);
    void *arg = va_arg(ap, void *);
    va_end(ap);
    if (!real)
        real = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    int result = real(fd, request, arg);
    struct stat st;
    if (result < 0 && (errno == ENOTTY || errno == EINVAL)
        && (request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC)
        && fstat(fd, &st) == 0 && S_ISCHR(st.st_mode) && major(st.st_rdev) >= 136 && major(st.st_rdev) <= 143)
    {
        if (request == TIOCMGET)
            *(int *)arg = 0;
        return 0;
    }
    return result;
}
