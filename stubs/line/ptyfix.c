/* Stand-in for a real serial cable's driver, loaded with LD_PRELOAD into Mono: on a pseudo-terminal
 * the modem-line ioctls fail with ENOTTY and the kernel drops even parity, so Mono's SerialPort
 * could not open it. For ptys this keeps the modem bits per descriptor and keeps the parity bits
 * that were asked for; everything else goes to the C library unchanged. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdarg.h>
#include <stdio.h>
#include <string.h>
#include <sys/ioctl.h>
#include <termios.h>
#include <unistd.h>

#define MAXFD 1024
static int modem[MAXFD];
static tcflag_t parity[MAXFD];

static int is_pty(int fd)
{
    char link[64], target[64];
    ssize_t n;
    if (fd < 0 || fd >= MAXFD)
        return 0;
    snprintf(link, sizeof link, "/proc/self/fd/%d", fd);
    n = readlink(link, target, sizeof target - 1);
    if (n < 0)
        return 0;
    target[n] = 0;
    return strncmp(target, "/dev/pts/", 9) == 0 || strcmp(target, "/dev/ptmx") == 0;
}

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real)(int, unsigned long, void *);
    va_list ap;
    void *arg;
    va_start(ap, request);
    arg = va_arg(ap, void *);
    va_end(ap);
    if (!real)
        real = (int (*)(int, unsigned long, void *))dlsym(RTLD_NEXT, "ioctl");
    if ((request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC) && is_pty(fd)) {
        int *bits = arg;
        if (request == TIOCMGET)
            *bits = modem[fd];
        else if (request == TIOCMSET)
            modem[fd] = *bits;
        else if (request == TIOCMBIS)
            modem[fd] |= *bits;
        else
            modem[fd] &= ~*bits;
        return 0;
    }
    return real(fd, request, arg);
}

int tcsetattr(int fd, int actions, const struct termios *t)
{
    static int (*real)(int, int, const struct termios *);
    struct termios copy = *t;
    if (!real)
        real = (int (*)(int, int, const struct termios *))dlsym(RTLD_NEXT, "tcsetattr");
    if (is_pty(fd)) {
        parity[fd] = t->c_cflag & (PARENB | PARODD);
        copy.c_cflag &= ~(PARENB | PARODD);
    }
    return real(fd, actions, &copy);
}

int tcgetattr(int fd, struct termios *t)
{
    static int (*real)(int, struct termios *);
    int result;
    if (!real)
        real = (int (*)(int, struct termios *))dlsym(RTLD_NEXT, "tcgetattr");
    result = real(fd, t);
    if (result == 0 && is_pty(fd))
        t->c_cflag |= parity[fd];
    return result;
}
