/*
 * Extension methods that turn an ISerializableObject into a byte array and fill one from a byte
 * array, using in-memory streams around its own Serialize and Deserialize.
 */
using System.IO;

namespace Assets.ArgoFramework.Scripts.Core.Configuration.BinarySerialization
{
    public static class SerializableObjectExt
    {
        public static byte[] Serialize(this ISerializableObject obj)
        {
            // StreamSize only sets the initial capacity. ToArray returns just the bytes written,
            // even if that differs from StreamSize.
            using (var ms = new MemoryStream(obj.StreamSize))
            using (var writer = new BinaryWriter(ms))
            {
                obj.Serialize(writer);
                return ms.ToArray();
            }
        }


        public static void Deserialize(this ISerializableObject obj, byte[] bytes, int from, int count)
        {
            using (var ms = new MemoryStream())
            {
                // Copies only bytes from index from through from + count - 1, so the object cannot
                // read past that slice.
                ms.Write(bytes, from, count);
                ms.Position = 0;
                using (var reader = new BinaryReader(ms))
                {
                    obj.Deserialize(reader);
                }
            }
        }

        public static void Deserialize(this ISerializableObject obj, byte[] bytes)
        {
            Deserialize(obj, bytes, 0, bytes.Length);
        }
    }
}
