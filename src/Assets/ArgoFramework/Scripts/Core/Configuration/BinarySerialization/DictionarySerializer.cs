/*
 * Turns a Dictionary whose keys and values are supported primitive types into bytes and back,
 * tagging each value with a one-byte Types code. The static constructor fills lookup tables that
 * map CLR types to codes and map codes to writer and reader delegates. Serialize creates an
 * instance whose list of dictionaries, kept for that one call, rejects repeats. A Dictionary<byte,
 * object> or Dictionary<int, object> value is serialized into its own byte array and stored like
 * Binary. No entry count is stored: the reader loops while a remaining-length counter is positive,
 * and every reader subtracts the bytes it consumed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Assets.ArgoFramework.Scripts.Core.Configuration.BinarySerialization
{
    public class DictionarySerializer
    {
        /// <summary>
        /// These numeric codes are written into the data, so changing one breaks bytes written
        /// earlier.
        /// </summary>
        private enum Types : byte
        {
            Undefined = 0,
            Double = 1,
            String = 2,
            Guid = 3,
            Binary = 5,
            Boolean = 8,
            DateTime = 9,
            Int16 = 15,
            Int32 = 16,
            Int64 = 18,
            Byte = 19,
            BinaryDictionary = 20,
            Float = 21,
            IntDictionary = 22,
        }

        /// <summary>
        /// The serializer is passed in so that nested dictionary writers can reach its list of
        /// dictionaries already written.
        /// </summary>
        private delegate void WriterHandler(DictionarySerializer serializer, BinaryWriter writer, object obj);
        /// <summary>
        /// length is the count of bytes still unread. Each reader subtracts what it consumes, and
        /// _Read stops when the count is no longer positive.
        /// </summary>
        private delegate object ReaderHandler(BinaryReader reader, ref int length);

        /// <summary>
        /// DateTime values are stored as ticks relative to this moment.
        /// </summary>
        private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// Lookup uses the exact runtime type. Any other type, such as a Dictionary&lt;string,
        /// object&gt; value, is not found, and the caller throws ArgumentException.
        /// </summary>
        private static readonly Dictionary<Type, Types> _valueTypeMap = new Dictionary<Type, Types>();
    
        private static readonly Dictionary<Types, WriterHandler> _WritersMap = new Dictionary<Types, WriterHandler>();
        private static readonly Dictionary<Types, ReaderHandler> _ReadersMap = new Dictionary<Types, ReaderHandler>();

        /// <summary>
        /// Holds every dictionary written during one Serialize call. It is shared by all nesting
        /// levels of that call.
        /// </summary>
        private readonly List<IDictionary> _dictionaries = new List<IDictionary>();

        /// <summary>
        /// Only Serialize creates instances, so each call starts with an empty list.
        /// </summary>
        private DictionarySerializer()
        {
        }

        static DictionarySerializer()
        {
            _valueTypeMap.Add(typeof(Int16), Types.Int16);
            _valueTypeMap.Add(typeof(Int32), Types.Int32);
            _valueTypeMap.Add(typeof(Int64), Types.Int64);

            _valueTypeMap.Add(typeof(Boolean), Types.Boolean);
            _valueTypeMap.Add(typeof(String), Types.String);
            _valueTypeMap.Add(typeof(Double), Types.Double);
            _valueTypeMap.Add(typeof(float), Types.Float);

            _valueTypeMap.Add(typeof(Guid), Types.Guid);
            _valueTypeMap.Add(typeof(DateTime), Types.DateTime);

            _valueTypeMap.Add(typeof(byte[]), Types.Binary);
            _valueTypeMap.Add(typeof(byte), Types.Byte);

            _valueTypeMap.Add(typeof(Dictionary<byte, object>), Types.BinaryDictionary);
            _valueTypeMap.Add(typeof(Dictionary<int, object>), Types.IntDictionary);

            _WritersMap.Add(Types.Int16, _WriteInt16);
            _WritersMap.Add(Types.Int32, _WriteInt32);
            _WritersMap.Add(Types.Int64, _WriteInt64);

            _WritersMap.Add(Types.Boolean, _WriteBoolean);
            _WritersMap.Add(Types.String, _WriteString);
            _WritersMap.Add(Types.Double, _WriteDouble);
            _WritersMap.Add(Types.Float, _WriteFloat);

            _WritersMap.Add(Types.Guid, _WriteGuid);
            _WritersMap.Add(Types.DateTime, _WriteDateTime);

            _WritersMap.Add(Types.Binary, _WriteBinary);
            _WritersMap.Add(Types.Byte, _WriteByte);

            // Both dictionary codes reuse one generic writer with a different key type. The
            // readers at 233–234 mirror this.
            _WritersMap.Add(Types.BinaryDictionary, _WriteBinaryDictionary<byte>);
            _WritersMap.Add(Types.IntDictionary, _WriteBinaryDictionary<int>);


            _ReadersMap.Add(Types.Int16, _ReadInt16);
            _ReadersMap.Add(Types.Int32, _ReadInt32);
            _ReadersMap.Add(Types.Int64, _ReadInt64);

            _ReadersMap.Add(Types.Boolean, _ReadBoolean);
            _ReadersMap.Add(Types.String, _ReadString);
            _ReadersMap.Add(Types.Double, _ReadDouble);
            _ReadersMap.Add(Types.Float, _ReadFloat);

            _ReadersMap.Add(Types.Guid, _ReadGuid);
            _ReadersMap.Add(Types.DateTime, _ReadDateTime);

            _ReadersMap.Add(Types.Binary, _ReadBinary);
            _ReadersMap.Add(Types.Byte, _ReadByte);

            _ReadersMap.Add(Types.BinaryDictionary, _ReadBinaryDictionary<byte>);
            _ReadersMap.Add(Types.IntDictionary, _ReadBinaryDictionary<int>);
        }

        private static void _WriteBinaryDictionary<TKey>(DictionarySerializer serializer, BinaryWriter writer, object obj)
        {
           
            // The nested dictionary goes through the same instance, so a dictionary that contains
            // itself is detected.
            var binaryValue = serializer._SerializeLevel((Dictionary<TKey, object>)obj);
            // The nested bytes are written as Binary, which gives them an int length prefix that
            // _ReadBinaryDictionary relies on.
            _WritersMap[Types.Binary](serializer, writer, binaryValue);
        }

        private static void _WriteByte(DictionarySerializer serializer, BinaryWriter writer, object obj)
        {
            writer.Write((byte)obj);
        }

        private static void _WriteBinary(DictionarySerializer serializer, BinaryWriter writer, object obj)
        {
            var value = (Byte[])obj;
            // The length prefix tells _ReadBinary how many bytes follow.
            writer.Write((Int32)value.Length);
            writer.Write(value);
        }

        static void _WriteDateTime(DictionarySerializer serializer, BinaryWriter writer, object obj)
        {
            // Stores ticks since 1970 without converting Kind. _ReadDateTime always returns a
            // value of Kind Utc.
            writer.Write(((DateTime)obj).Subtract(Epoch).Ticks);
        }

        private static void _WriteGuid(DictionarySerializer serializer, BinaryWriter writer, object obj)
        {
            // Guid.ToByteArray always yields 16 bytes, which matches the fixed read in _ReadGuid.
            writer.Write(((Guid)obj).ToByteArray());
        }

        private static void _WriteFloat(DictionarySerializer serializer, BinaryWriter writer, object obj)
        {
            writer.Write((float)obj);
        }

        private static void _WriteDouble(DictionarySerializer serializer, BinaryWriter writer, object obj)
        {
            writer.Write((Double)obj);
        }

        private static void _WriteString(DictionarySerializer serializer, BinaryWriter writer, object obj)
        {
            // Uses an int byte-count prefix rather than BinaryWriter's own string prefix, so only
            // _ReadString can read it back.
            var bytes = Encoding.UTF8.GetBytes((string)obj);
            writer.Write((int) bytes.Length);
            writer.Write(bytes);
        }

        private static void _WriteBoolean(DictionarySerializer serializer, BinaryWriter writer, object obj)
        {
            // Stores one byte, 1 or 0. The reader treats only 1 as true.
            writer.Write((byte)(((Boolean)obj) ? 1 : 0));
        }

        private static void _WriteInt64(DictionarySerializer serializer, BinaryWriter writer, object obj)
        {
            writer.Write((Int64)obj);
        }

        private static void _WriteInt32(DictionarySerializer serializer, BinaryWriter writer, object obj)
        {
            writer.Write((Int32)obj);
        }

        private static void _WriteInt16(DictionarySerializer serializer, BinaryWriter writer, object obj)
        {
            writer.Write((Int16)obj);
        }

        private static object _ReadBinaryDictionary<TKey>(BinaryReader reader, ref int length)
        {
        
            // length is passed by ref, so the outer counter drops by the blob's prefix plus its
            // size. The blob's contents are then parsed by a separate Deserialize call.
            var buffer = (byte[])(_ReadersMap[Types.Binary](reader, ref length));
            // Values inside the nested dictionary come back typed as object.
            return Deserialize<TKey, object>(buffer);
        }

        private static object _ReadByte(BinaryReader reader, ref int length)
        {
            length -= sizeof(byte);
            return reader.ReadByte();
        }

        private static object _ReadBinary(BinaryReader reader, ref int length)
        {
            var binaryLength = reader.ReadInt32();
            // For example, a 10-byte blob reduces length by 4 + 10 = 14.
            length -= sizeof(Int32) + binaryLength;
            return reader.ReadBytes(binaryLength);
        }

        static object _ReadDateTime(BinaryReader reader, ref int length)
        {
            length -= sizeof(Byte) * 8;
            return Epoch.AddTicks(reader.ReadInt64());
        }

        private static object _ReadGuid(BinaryReader reader, ref int length)
        {
            length -= sizeof(Byte) * 16;
            return new Guid(reader.ReadBytes(16));
        }

        private static object _ReadFloat(BinaryReader reader, ref int length)
        {
            length -= sizeof(float);
            return reader.ReadSingle();
        }

        private static object _ReadDouble(BinaryReader reader, ref int length)
        {
            length -= sizeof(Double);
            return reader.ReadDouble();
        }

        private static object _ReadString(BinaryReader reader, ref int length)
        {
            var sizeofInt = sizeof(int);
            var stringLength = reader.ReadInt32();
            var buffer = reader.ReadBytes(stringLength);
            // Subtracts the UTF-8 byte count, not the character count.
            length -= sizeofInt + stringLength;
            return Encoding.UTF8.GetString(buffer, 0, buffer.Length);            
        }

        private static object _ReadBoolean(BinaryReader reader, ref int length)
        {
            length -= sizeof(Byte);
            // Any byte other than 1 reads as false.
            return reader.ReadByte() == 1;
        }

        private static object _ReadInt64(BinaryReader reader, ref int length)
        {
            length -= sizeof(Byte) * 8;
            return reader.ReadInt64();
        }

        private static object _ReadInt32(BinaryReader reader, ref int length)
        {
            length -= sizeof(Byte) * 4;
            return reader.ReadInt32();
        }

        private static object _ReadInt16(BinaryReader reader, ref int length)
        {
            length -= sizeof(Byte) * 2;
            return reader.ReadInt16();
        }

        public static Byte[] Serialize<TKey, TValue>(Dictionary<TKey, TValue> dictionary)
        {
            var serializer = new DictionarySerializer();
            // Serialize is the public entry point. A new serializer makes a fresh list of
            // dictionaries already written for this call.
            return serializer._SerializeLevel(dictionary);
        }

        Byte[] _SerializeLevel<TKey, TValue>(Dictionary<TKey, TValue> dictionary)
        {
            // Contains compares dictionaries by reference. A dictionary stays in the list after it
            // is written, so the same instance appearing twice anywhere in one call also throws.
            if (_dictionaries.Contains(dictionary))
                throw new System.ArgumentException("recurcive dictionary");

            _dictionaries.Add(dictionary);
            // Each level, nested ones included, starts with a 1,000,000-byte capacity. ToArray
            // returns only the bytes actually written.
            using (var stream = new MemoryStream(1000000))
            using (var writer = new BinaryWriter(stream))
            {
                _Write(dictionary, writer);
                return stream.ToArray();
            }
        }

        void _Write<TKey, TValue>(Dictionary<TKey, TValue> dictionary, BinaryWriter writer)
        {
            // The key writer is resolved from the first key's runtime type and then reused for
            // every later key. An empty dictionary writes nothing.
            WriterHandler keyHandler = null;

            foreach (var item in dictionary)
            {
                if (keyHandler == null)
                {
                    Types keyType;

                    if (!_valueTypeMap.TryGetValue(item.Key.GetType(), out keyType))
                        throw new System.ArgumentException();

                    if(!_WritersMap.TryGetValue(keyType, out keyHandler))
                        throw new System.ArgumentException();
                }

                // Keys are written without a type tag. The reader infers the key type from TKey.
                keyHandler(this, writer, item.Key);        

                Types valueType;

                // A null value throws here, from GetType.
                if (!_valueTypeMap.TryGetValue(item.Value.GetType(), out valueType))
                    throw new System.ArgumentException();

                // Each value follows its one-byte tag. For example, the entry 5 → "hi" with an int
                // key takes 4 (key) + 1 (tag 2) + 4 (length) + 2 (bytes) = 11 bytes.
                writer.Write((Byte)valueType);
                _WritersMap[valueType](this, writer, item.Value);
            }
        }

        public static Dictionary<TKey, TValue> Deserialize<TKey, TValue>(Byte[] objectData)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                // Copies the input into a fresh stream that starts at position 0.
                stream.Write(objectData, 0, objectData.Length);
                stream.Position = 0;

                using (BinaryReader reader = new BinaryReader(stream))
                {
                    // The whole array length is the starting budget for the read loop.
                    return _Read<TKey, TValue>(reader, objectData.Length);
                }
            }
        }

        static Dictionary<TKey, TValue> _Read<TKey, TValue>(BinaryReader reader, int length)
        {
            var dictionary = new Dictionary<TKey, TValue>();

            Types keyValueType;

            // The key format comes from TKey, not from the data, so it must match the key type
            // used when writing.
            if(!_valueTypeMap.TryGetValue(typeof(TKey), out keyValueType))
                throw new System.ArgumentException();

            ReaderHandler keyHandler;

            if (!_ReadersMap.TryGetValue(keyValueType, out keyHandler))
                throw new System.ArgumentException();

            ReaderHandler valueHandler;

            // The tag is read through the Byte reader so that its one byte is also subtracted from
            // length.
            if (!_ReadersMap.TryGetValue(Types.Byte, out valueHandler))
                throw new System.ArgumentException();

            // There is no entry count. Data that ends mid-entry makes the BinaryReader throw when
            // it reaches the end of the stream.
            while (length > 0)
            {
                var key = ((TKey) keyHandler(reader, ref length));

                var valueType = (Types)(byte)valueHandler(reader, ref length);
                // An unknown tag throws KeyNotFoundException. A value whose type does not fit
                // TValue throws InvalidCastException, while TValue = object accepts every type.
                var value = ((TValue)_ReadersMap[valueType](reader, ref length));

                // The indexer assignment lets a repeated key overwrite the earlier value.
                dictionary[key] = value;
            }

            return dictionary;
        }
    }
}
