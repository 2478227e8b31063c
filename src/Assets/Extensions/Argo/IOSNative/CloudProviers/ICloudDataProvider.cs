/*
 * Maps iCloud records to and from the three supported typed cloud data classes: binary, float and
 * string. Create chooses the class from the requested type argument, while SetData chooses from
 * the runtime type of the value it is given.
 */
using System;
using ArgoFramework;
using Assets.ArgoFramework.Scripts.Core.Clouds.Datas;
using UnityEngine;

namespace Assets.Extensions.Argo.IOSNative.CloudProviers
{
    public static class ICloudDataProvider
    {
        public static TCloudData Create<TCloudData>(iCloudData cloudData)
            where TCloudData : CloudData
        {
            // Types are compared exactly, so asking for a subclass of a supported type, or for
            // CloudData itself, ends in the error path.
            Type cloudDataType = typeof(TCloudData);
            if (cloudDataType == typeof(BinaryCloudData))
            {
                // The cast goes through object because a concrete class cannot be cast straight to
                // a generic parameter; the key, the matching value field and the IsEmpty flag are
                // copied.
                return (TCloudData) (object) new BinaryCloudData(cloudData.key, cloudData.bytesValue,
                    cloudData.IsEmpty);
            }
            if (cloudDataType == typeof(FloatCloudData))
            {
                return (TCloudData) (object) new FloatCloudData(cloudData.key, cloudData.floatValue,
                    cloudData.IsEmpty);
            }
            if (cloudDataType == typeof(StringCloudData))
            {
                return (TCloudData) (object) new StringCloudData(cloudData.key, cloudData.stringValue,
                    cloudData.IsEmpty);
            }

            // Unsupported types are logged first, then NotSupportedException is thrown.
            DebugController.LogError(
                $"Try Create {cloudDataType.Name}. This data type is not support for ICloud");
            throw new NotSupportedException();
        }

        public static void SetData<TCloudData>(TCloudData data)
        {
            // Unlike Create, "as" also accepts subclasses, and a null argument matches none of the
            // branches and reaches the error.
            BinaryCloudData binaryCloudData = data as BinaryCloudData;
            if (binaryCloudData != null)
            {
                iCloudManager.instance.setData(binaryCloudData.Key, binaryCloudData.Value);
                return;
            }

            FloatCloudData floatCloudData = data as FloatCloudData;
            if (floatCloudData != null)
            {
                iCloudManager.instance.setFloat(floatCloudData.Key, floatCloudData.Value);
                return;
            }

            StringCloudData stringCloudData = data as StringCloudData;
            if (stringCloudData != null)
            {
                iCloudManager.instance.setString(stringCloudData.Key, stringCloudData.Value);
                return;
            }

            DebugController.LogError(
                $"Try Set {typeof(TCloudData).Name}. This data type is not support for ICloud");
            throw new NotSupportedException();
        }
    }
}
