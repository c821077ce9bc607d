/* Stand-in for the Silicon Labs CP210x manufacturing library (CP210xManufacturing.dll), which
   LorbeTix.CP210x calls. No CP210x chip is attached to this machine: the device count is zero and
   there is nothing to open, so every call on a device reports it as not found. Built by
   LorbeTix/LorbeTix.csproj and mapped in by LorbeTix.dll.config. */
#include <stdint.h>

#define CP210x_SUCCESS          0x00
#define CP210x_INVALID_HANDLE   0x01
#define CP210x_DEVICE_NOT_FOUND 0xFF

int CP210x_GetNumDevices(uint32_t *numDevices)
{
    *numDevices = 0;
    return CP210x_SUCCESS;
}

int CP210x_Open(uint32_t deviceNum, void **handle)
{
    *handle = 0;
    return CP210x_DEVICE_NOT_FOUND;
}

int CP210x_Close(void *handle)
{
    return CP210x_INVALID_HANDLE;
}

int CP210x_GetProductString(uint32_t deviceNum, void *deviceString, uint32_t options)
{
    return CP210x_DEVICE_NOT_FOUND;
}

int CP210x_GetDeviceSerialNumber(void *handle, void *serialNumber, uint8_t *length, int convertToAscii)
{
    return CP210x_INVALID_HANDLE;
}

int CP210x_GetDeviceProductString(void *handle, void *product, uint8_t *length, int convertToAscii)
{
    return CP210x_INVALID_HANDLE;
}

int CP210x_GetPartNumber(void *handle, uint8_t *partNum)
{
    return CP210x_INVALID_HANDLE;
}

int CP210x_SetProductString(void *handle, void *product, uint8_t length, int convertToUnicode)
{
    return CP210x_INVALID_HANDLE;
}

int CP210x_SetSerialNumber(void *handle, void *serialNumber, uint8_t length, int convertToUnicode)
{
    return CP210x_INVALID_HANDLE;
}
