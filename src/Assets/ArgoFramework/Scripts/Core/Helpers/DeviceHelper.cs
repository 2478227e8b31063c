/*
 * Returns Unity's SystemInfo.deviceUniqueIdentifier unchanged as the device ID.
 */
using System.Security.Cryptography;
using UnityEngine;

namespace Assets.ArgoFramework.Scripts.Core.Helpers
{
    public static class DeviceHelper
    {
        public static string GetDeviceID()
        {
            return SystemInfo.deviceUniqueIdentifier;
        }
    }
}
