using System;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;
using System.Net.NetworkInformation;

namespace Rennetix.Concentrator
{
    /// <summary>
    /// P/Invokes from the Windows Device Driver Interface (DDI).
    /// </summary>
    public class Win32Wrapper
    {
        public const UInt16 PMD_VID = 0x0483; public const UInt16 PMD_PID = 0x5740;

        #region constants
        /// <summary>
        /// Flags are OR-ed together into the Flags argument of SetupDiGetClassDevs.
        /// </summary>
        public const UInt32 DIGCF_PRESENT = 0x00000002; // only devices present
        public const UInt32 DIGCF_ALLCLASSES = 0x00000004;
        public const UInt32 DIGCF_DEVICEINTERFACE = 0x00000010;  // device that supports a device interface

        public const UInt32 SPDRP_DEVICEDESC = 0x00000000; // DeviceDesc (R/W)
        public const UInt32 SPDRP_MFG = 0x0000000B;  // Mfg (R/W)
        public const UInt32 SPDRP_FRIENDLYNAME = 0x0000000C;  // FriendlyName (R/W)

        public const UInt32 DICS_FLAG_GLOBAL = 0x00000001; // make change in all hardware profiles
        public const UInt32 DIREG_DEV = 0x00000001; // Open/Create/Delete device key

        /// <summary>
        /// Evaluates to 0x20019 (0x20000 | 0x1 | 0x8 | 0x10); the mask clears bit 0x100000, which
        /// none of the OR-ed values set.
        /// </summary>
        public const UInt32 KEY_READ = ((0x20000 | 0x0001 | 0x0008 | 0x0010) & (~0x00100000));
        /// <summary>
        /// Enumeration loops end when an enum call fails and the last error equals this value.
        /// </summary>
        public const UInt32 ERROR_NO_MORE_ITEMS = 259;

        //extern HDEVINFO UsbClassDevs
        //    A(IN LPGUID UsbClassGUID, IN PCTSTR Enumerator OPTIONAL,
        //    IN HWND parent OPTIONAL, IN DWORD flags);
            [DllImport("setupapi.dll", CharSet = CharSet.Auto)]
            public static extern nint SetupDiGetClassDevs(
               ref Guid ClassGuid,
               nint Enumerator,
               nint hwndParent,
               UInt32 Flags);

        //BOOL SetupDiGetDeviceInstanceId(HDEVINFO hDeviceInfo, SP_DEVINFO_DATA* DeviceInfoData, char* buffer, int nSize, OUT OPTIONAL DWORD* requiredSize);
        [DllImport("setupapi.dll", SetLastError = true)]
        public static extern bool SetupDiGetDeviceInstanceId(
            nint DeviceInfoSet,
            ref DeviceInfoData DeviceInfoData,
            nint DeviceInstanceId,
            int DeviceInstanceIdSize,
            ref int RequiredSize);

        //BOOL WINAPI SetupDiDestroyDeviceInfoList(IN HDEVINFO DeviceInfoSet);
        [DllImport("setupapi.dll")]
        public static extern int SetupDiDestroyDeviceInfoList(nint DeviceInfoSet);

        //BOOL SetupDiEnumDeviceInfo(    __in HDEVINFO DeviceInfoSet,
        //                               __in DWORD MemberIndex,
            //                               __out PSP_DEVINFO_DATA DeviceInfoData);
        [DllImport("setupapi.dll", SetLastError = true)]
        public static extern bool SetupDiEnumDeviceInfo(
            nint DeviceInfoSet,
            int MemberIndex,
            ref DeviceInfoData DeviceInterfaceData);

        /// <summary>
        /// Size must be set to the marshaled size of this struct before it is passed to SetupDi
        /// calls, or they reject it.
        /// </summary>
        public struct DeviceInfoData
        {
            public UInt32 Size;
            public System.Guid InterfaceClassGuid;
            public UInt32 Flags;
            public nint Reserved;
        }
        //BOOL SetupDiGetDeviceRegistryProperty
        //    A(IN HDEVINFO DeviceInfoSet, IN PSP_DEVINFO_DATA DeviceInfoData,
        //    IN DWORD Property, OUT PDWORD PropertyRegDataType,
        //    OUT PBYTE PropertyBuffer, IN DWORD PropertyBufferSize,
        //    OUT PDWORD RequiredSize OPTIONAL);
        [DllImport("setupapi.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern bool SetupDiGetDeviceRegistryProperty(
            nint deviceInfoSet,
            ref DeviceInfoData deviceInfoData,
            uint property,
            out uint propertyRegDataType,
            StringBuilder propertyBuffer,
            uint propertyBufferSize,
            out uint requiredSize);

        // Win32 declarations
        [DllImport("Setupapi", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern IntPtr SetupDiOpenDevRegKey(
            IntPtr hDeviceInfoSet,
            ref DeviceInfoData deviceInfoData,
            UInt32 scope,
            UInt32 hwProfile,
            UInt32 parameterRegistryValueKind,
            UInt32 samDesired);

            //BOOL SetupDiEnumDeviceInterfaces(  __in HDEVINFO DeviceInfoSet,
            //      __in_opt PSP_DEVINFO_DATA DeviceInfoData,
            //      __in CONST GUID* InterfaceClassGuid,
            //      __in DWORD MemberIndex,
            //      __out PSP_DEVICE_INTERFACE_DATA DeviceInterfaceData);
            [DllImport("setupapi.dll", SetLastError = true)]
            public static extern bool SetupDiEnumDeviceInterfaces(
                nint hDevInfo,
                nint devInfo,
                ref Guid interfaceClassGuid,
                UInt32 memberIndex,
                ref DeviceInterfaceData deviceInterfaceData
                );
            /// <summary>
            /// Size must be set to the marshaled size of this struct before
            /// SetupDiEnumDeviceInterfaces, or the call fails.
            /// </summary>
            public struct DeviceInterfaceData
            {
                public UInt32 Size;
                public System.Guid InterfaceClassGuid;
                public UInt32 Flags;
                public nint Reserved;
            }

        /// <summary>
        /// SetupDiGetClassDevs signals failure with this handle value, not with zero, so callers
        /// must compare against it.
        /// </summary>
        public static nint INVALID_HANDLE_VALUE = new IntPtr(-1);

         //BOOL SetupDiGetDeviceInterfaceDetailA(
            //    __in HDEVINFO DeviceInfoSet,
            //    __in PSP_DEVICE_INTERFACE_DATA DeviceInterfaceData,
            //    __out_opt PSP_DEVICE_INTERFACE_DETAIL_DATA DeviceInterfaceDetailData,
            //    __in DWORD DeviceInterfaceDetailDataSize,
            //    __out_opt PDWORD RequiredSize,
            //    __out_opt PSP_DEVINFO_DATA DeviceInfoData
            //    );
            [DllImport("setupapi.dll", SetLastError = true, CharSet = CharSet.Auto)]
            public static extern bool SetupDiGetDeviceInterfaceDetail(
                nint hDevInfo,
                ref DeviceInterfaceData deviceInterfaceData,
                nint deviceInterfaceDetailData,
                uint deviceInterfaceDetailDataSize,
                out uint requiredSize,
                nint deviceInfoData);

            /// <summary>
            /// This overload fills a fixed-size detail struct and skips the required-size output.
            /// </summary>
            [DllImport("setupapi.dll", SetLastError = true, CharSet = CharSet.Auto)]
            public static extern bool SetupDiGetDeviceInterfaceDetail(
                nint hDevInfo,
                ref DeviceInterfaceData deviceInterfaceData,
                ref DeviceInterfaceDetailData deviceInterfaceDetailData,
                uint deviceInterfaceDetailDataSize,
                nint requiredSize,
                ref DeviceInfoData deviceInfoData);

            /// <summary>
            /// Size must hold the native header size, not the size of the whole struct, for the
            /// call to accept it.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
            public struct DeviceInterfaceDetailData
            {
                public UInt32 Size;
                /// <summary>
                /// The path is cut at 256 characters including the terminator; longer paths do not
                /// fit.
                /// </summary>
                [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
                public string DevicePath;
            }

            /// <summary>
            /// Unicode entry point, so lpcbData counts bytes: a StringBuilder of capacity n holds
            /// at most 2n bytes.
            /// </summary>
            [DllImport("advapi32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
            public static extern int RegQueryValueEx(
                nint hKey,
                string lpValueName,
                int lpReserved,
                out UInt32 lpType,
                StringBuilder lpData,
                ref UInt32 lpcbData);

            //LONG RegCloseKey(HKEY hKey);
            [DllImport("advapi32.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
            public static extern int RegCloseKey(nint hKey);

            /// <summary>
            /// The marshaler may make its own Win32 calls in between, so this can differ from the
            /// error of the previous P/Invoke. Declarations with SetLastError = true keep their
            /// error for Marshal.GetLastWin32Error.
            /// </summary>
            [DllImport("kernel32.dll")]
            public static extern int GetLastError();

            [DllImport("hid.dll", SetLastError=true)]
            public static extern void HidD_GetHidGuid(out System.Guid hidGuid);

            /// <summary>
            /// Calls into hid.dll on every read; the GUID does not change between calls.
            /// </summary>
            public static System.Guid HIDGuid
            {
                get
                {
                    System.Guid hidGuid;
                    HidD_GetHidGuid(out hidGuid);
                    return hidGuid;    
                }
            }
            #endregion
    }
}
