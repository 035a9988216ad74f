/* Stand-in for wininet.dll's InternetGetConnectedState (Windows; not on Linux), built as
 * libwininet.so, which Mono loads for DllImport("wininet.dll"). It answers from the machine's
 * network interfaces: connected through the LAN when one besides loopback is up. */
#include <ifaddrs.h>
#include <net/if.h>
#include <stdint.h>
#include <stddef.h>

#define INTERNET_CONNECTION_LAN 0x02

int InternetGetConnectedState(uintptr_t *lpdwFlags, int dwReserved)
{
    struct ifaddrs *list, *ifa;
    int connected = 0;
    if (getifaddrs(&list) != 0)
        return 0;
    for (ifa = list; ifa != NULL; ifa = ifa->ifa_next)
    {
        if ((ifa->ifa_flags & IFF_UP) && (ifa->ifa_flags & IFF_RUNNING) && !(ifa->ifa_flags & IFF_LOOPBACK))
            connected = 1;
    }
    freeifaddrs(list);
    *lpdwFlags = connected ? INTERNET_CONNECTION_LAN : 0;
    return connected;
}
