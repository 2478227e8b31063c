/*
 * Base for objects whose serialized form always has the same byte count. StreamSize returns Sizeof
 * for buffer sizing, and InitObject copies state from another instance.
 */
using System.IO;

namespace Assets.ArgoFramework.Scripts.Core.Configuration.BinarySerialization
{
    public abstract class FixedSizeObject : ISerializableObject
    {
        public int StreamSize { get { return Sizeof; } }
        public abstract int Sizeof { get; }
        public abstract void InitObject(FixedSizeObject obj);


        public abstract void Serialize(BinaryWriter writer);
        public abstract void Deserialize(BinaryReader reader);
    }
}
