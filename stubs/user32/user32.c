/* Stand-in for the device-notification calls of Windows' user32.dll, which LorbeTix.CP210x calls.
   A registration is accepted and handed back a handle that unregistering takes back; since no USB
   device comes or goes here, no WM_DEVICECHANGE message ever follows. Built by
   LorbeTix/LorbeTix.csproj and mapped in by LorbeTix.dll.config. */
#include <stdint.h>
#include <stdlib.h>

void *RegisterDeviceNotificationW(void *recipient, void *filter, uint32_t flags)
{
    if (recipient == 0 || filter == 0)
        return 0;
    return malloc(1);
}

int UnregisterDeviceNotification(void *handle)
{
    if (handle == 0)
        return 0;
    free(handle);
    return 1;
}
