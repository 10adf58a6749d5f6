/* Stands in for wininet.dll's InternetGetConnectedState under Mono on Linux:
 * answers from the machine's network interfaces. */
#include <stddef.h>
#include <ifaddrs.h>
#include <net/if.h>
#include <sys/socket.h>

#define INTERNET_CONNECTION_LAN 0x02
#define INTERNET_CONNECTION_OFFLINE 0x20
#define INTERNET_CONNECTION_CONFIGURED 0x40

/* Returns a Win32 BOOL: 1 while a non-loopback interface is up, running and has an IP address. */
int InternetGetConnectedState(int *lpdwFlags, int dwReserved)
{
    struct ifaddrs *list, *ifa;
    int connected = 0;
    (void)dwReserved;
    if (getifaddrs(&list) == 0) {
        for (ifa = list; ifa != NULL && !connected; ifa = ifa->ifa_next) {
            int family = ifa->ifa_addr != NULL ? ifa->ifa_addr->sa_family : -1;
            connected = (family == AF_INET || family == AF_INET6)
                && (ifa->ifa_flags & (IFF_UP | IFF_RUNNING)) == (IFF_UP | IFF_RUNNING)
                && !(ifa->ifa_flags & IFF_LOOPBACK);
        }
        freeifaddrs(list);
    }
    if (lpdwFlags != NULL)
        *lpdwFlags = connected ? INTERNET_CONNECTION_LAN | INTERNET_CONNECTION_CONFIGURED : INTERNET_CONNECTION_OFFLINE;
    return connected;
}
