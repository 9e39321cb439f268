/* Stand-in for the modem lines that a pseudo-terminal lacks (not part of the program).
 * Mono's SerialPort.Open sets and reads DTR/RTS through the TIOCM* ioctls, which a pty refuses
 * with ENOTTY. Preloaded with LD_PRELOAD, this answers those four requests with success, so the
 * stand-in board's pty opens like a serial port. Build: gcc -shared -fPIC -o ptyfix.so ptyfix.c -ldl
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, void *);
    va_list ap;
    void *arg;
    int result;

    va_start(ap, request);
    arg = va_arg(ap, void *);
    va_end(ap);
    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, void *))dlsym(RTLD_NEXT, "ioctl");
    result = real_ioctl(fd, request, arg);
    if (result == -1 && errno == ENOTTY &&
        (request == TIOCMBIS || request == TIOCMBIC || request == TIOCMSET || request == TIOCMGET)) {
        if (request == TIOCMGET)
            *(int *)arg = 0;
        return 0;
    }
    return result;
}
