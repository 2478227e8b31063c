/*
 * Abstract base that checks that the target object is a T and then gives the subclass a
 * BinaryReader over the supplied bytes.
 */
using System;
using System.IO;
using ArgoFramework;
using Assets.ArgoFramework.Scripts.Core.Helpers;

namespace Assets.ArgoFramework.Scripts.Core.Configuration.BinarySerialization
{
    public abstract class VersionDeserializer<T> : ILogContext, IVersionDeserializer
    {
        public void Deserialize(object obj, byte[] bytes)
        {
            // A null obj fails the check, and obj.GetType() then throws while the message is being
            // built.
            if (!(obj is T)) ExceptionHelper.MaybeThrow(GetType(),
                    new ArgumentException(string.Format("obj must be {0}, but it {1}", typeof (T).Name, obj.GetType().Name),
                        "obj"));
            using (var ms = new MemoryStream(bytes))
            {
                using (var reader = new BinaryReader(ms))
                {
                    // The cast runs even when the check failed and MaybeThrow returned without
                    // throwing.
                    Deserialize((T)obj, reader);
                }
            }
        }

        protected abstract void Deserialize(T t, BinaryReader reader);
    }
}
