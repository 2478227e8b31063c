/*
 * Describes a cloud storage backend as a request provider. Init returns a request to start it.
 * GetData reads by key and SetData writes a CloudData subclass, and each returns a request object.
 * OnDataChanged raises a parameterless notification, and Enable reports a boolean state.
 */
using System;
using Assets.ArgoFramework.Scripts.Core.Clouds.Datas;
using Assets.ArgoFramework.Scripts.Core.Clouds.Requests;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.Requests;

namespace Assets.ArgoFramework.Scripts.Core.Clouds
{
    public interface ICloudProvider : IRequestProvider
    {
        event Action OnDataChanged;

        ICloudInitRequest Init();
        ICloudGetDataRequest<TCloudData> GetData<TCloudData>(string key) where TCloudData : CloudData;
        ICloudSetDataRequest SetData<TCloudData>(TCloudData data) where TCloudData : CloudData;

        CloudType CloudType { get; }
        ICloudSettings Settings { get; }
        bool Enable { get; }
    }
}
