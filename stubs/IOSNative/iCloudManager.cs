// Stand-in for Stan's iOS Native iCloud key-value store: unavailable unless a test signs an iCloud account in;
// keeps the values set, in memory.
using System;
using System.Collections.Generic;
using SdkStandIns;

public class iCloudData
{
    readonly object value;

    public iCloudData(string key, object value)
    {
        this.key = key;
        this.value = value;
    }

    public string key { get; private set; }
    public byte[] bytesValue { get { return value as byte[]; } }
    public float floatValue { get { return value is float f ? f : 0f; } }
    public string stringValue { get { return value as string; } }
    public bool IsEmpty { get { return value == null; } }
}

public class iCloudManager
{
    static iCloudManager single;

    public static iCloudManager instance { get { return single ??= new iCloudManager(); } }
    public static iCloudManager Instance { get { return instance; } }

    /// <summary>Test hooks: whether an iCloud account is signed in, and the values stored by key.</summary>
    public static bool Available;
    public static readonly Dictionary<string, object> Values = new Dictionary<string, object>();

    public static event Action<iCloudData> OnCloudDataReceivedAction;
    public static event Action<ISN_Result> OnCloundInitAction;

    public void init() { Later.Run(() => OnCloundInitAction?.Invoke(new ISN_Result(Available))); }

    public void setData(string key, byte[] value) { set(key, value); }
    public void setFloat(string key, float value) { set(key, value); }
    public void setString(string key, string value) { set(key, value); }

    void set(string key, object value)
    {
        if (Available) Values[key] = value;
    }

    public void requestDataForKey(string key)
    {
        Later.Run(() => OnCloudDataReceivedAction?.Invoke(new iCloudData(key, Available && Values.TryGetValue(key, out var v) ? v : null)));
    }
}
