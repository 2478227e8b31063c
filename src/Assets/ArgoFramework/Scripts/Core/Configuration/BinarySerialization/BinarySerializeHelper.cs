/*
 * Writes and reads length-prefixed collections, byte arrays, nullable dates and enum lists through
 * BinaryWriter and BinaryReader, and estimates the serialized size of fixed-size object lists.
 * Each Write method has a matching Read method, and the two must be called in the same order with
 * the same element type. Long, int and float lists are packed into one byte array with
 * BitConverter and stored as an int byte count followed by the bytes. The reader gets the element
 * count by dividing that byte count. String and enum lists store the element count instead.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Assets.ArgoFramework.Scripts.Core.Configuration.BinarySerialization
{
    public static class BinarySerializeHelper
    {
        public static int SizeOfFixedSizeObjects<T>(IList<T> list) where T : FixedSizeObject
        {
            // Gives a 4-byte count prefix plus count times the first element's Sizeof, so every
            // element is assumed to be as large as the first. A null or empty list gives 4, the
            // prefix alone. For example, 3 IntFixedSizeType items give 4 + 3*4 = 16.
            return list != null && list.Count >= 1 ? sizeof(int) + list.Count * list[0].Sizeof : 4;
        }

        public static int SizeOfByteArray(IList<byte> bytes)
        {
            // One byte per element after the 4-byte prefix. For example, 10 bytes give 14, and
            // null or empty gives 4.
            return bytes != null && bytes.Count >= 1 ? sizeof(int) + bytes.Count * 1 : 4;
        }

        public static void WriteStringList(this BinaryWriter writer, List<string> list)
        {
            writer.Write(list.Count);
            for (var i = 0; i < list.Count; i++)
                writer.Write(list[i]);
        }

        public static List<string> ReadStringList(this BinaryReader reader)
        {
            var count = reader.ReadInt32();
            var list = new List<string>();
            for (var i = 0; i < count; i++)
                list.Add(reader.ReadString());
            return list;
        }

        public static void WriteByteArray(this BinaryWriter writer, byte[] bytes)
        {
            // The prefix is a byte count, not an element count. The Longs, Ints and Floats readers
            // rely on this and divide it by the element size.
            writer.Write(bytes.Length);
            writer.Write(bytes);
        }

        public static byte[] ReadByteArray(this BinaryReader reader)
        {
            var count = reader.ReadInt32();
            // ReadBytes returns fewer than count bytes if the stream ends early.
            return reader.ReadBytes(count);
        }

        public static void WriteLongs(this BinaryWriter writer, List<long> longs)
        {
            // Uses 8 bytes per long. For example, 3 longs give a 24-byte array, written as 24
            // followed by the bytes.
            var bytes = new byte[longs.Count*8];
            for (var i = 0; i < longs.Count; i++)
                Array.Copy(BitConverter.GetBytes(longs[i]), 0, bytes, i*8, 8);
            WriteByteArray(writer, bytes);
        }

        public static List<long> ReadLongs(this BinaryReader reader)
        {
            var bytes = ReadByteArray(reader);
            var list = new List<long>(bytes.Length/8);
            // For example, 24 bytes give 3 longs. A length that is not a multiple of 8 makes
            // ToInt64 throw on the trailing bytes.
            for (var i = 0; i < bytes.Length; i += 8)
                list.Add(BitConverter.ToInt64(bytes, i));
            return list;
        }

        public static void WriteInts(this BinaryWriter writer, List<int> ints)
        {
            var bytes = new byte[ints.Count*4];
            for (var i = 0; i < ints.Count; i++)
                Array.Copy(BitConverter.GetBytes(ints[i]), 0, bytes, i*4, 4);
            WriteByteArray(writer, bytes);
        }

        public static List<int> ReadInts(this BinaryReader reader)
        {
            var bytes = ReadByteArray(reader);
            var list = new List<int>(bytes.Length/4);
            for (var i = 0; i < bytes.Length; i += 4)
                list.Add(BitConverter.ToInt32(bytes, i));
            return list;
        }

        public static void WriteFloats(this BinaryWriter writer, List<float> floats)
        {
            var bytes = new byte[floats.Count * 4];
            for (var i = 0; i < floats.Count; i++)
                Array.Copy(BitConverter.GetBytes(floats[i]), 0, bytes, i * 4, 4);
            WriteByteArray(writer, bytes);
        }

        public static List<float> ReadFloats(this BinaryReader reader)
        {
            var bytes = ReadByteArray(reader);
            var list = new List<float>(bytes.Length / 4);
            for (var i = 0; i < bytes.Length; i += 4) 
                list.Add(BitConverter.ToSingle(bytes, i));
            return list;
        }

        public static void WriteDateTime(this BinaryWriter writer, DateTime? dateTime)
        {
            // -1 marks null. ReadDateTime treats any negative tick count as null.
            if (dateTime == null)
                writer.Write(-1L);
            else
                writer.Write(((DateTime)dateTime).ToUniversalTime().Ticks);
        }

        public static DateTime? ReadDateTime(this BinaryReader reader)
        {
            var ticks = reader.ReadInt64();
            return ticks < 0 ? (DateTime?) null : new DateTime(ticks, DateTimeKind.Utc);
        }

        public static void WriteEnumList<T>(this BinaryWriter writer, List<T> list) where T : struct, IConvertible
        {
            // A generic constraint cannot require an enum here, so the check happens at run time.
            if (!typeof(T).IsEnum)
                throw new ArgumentException("T must be an enumerated type");
            writer.Write(list.Count);
            foreach (var v in list)
                writer.Write((int)Convert.ChangeType(v, typeof(int)));
        }

        public static List<T> ReadEnumList<T>(this BinaryReader reader) where T : struct, IConvertible, IComparable, IFormattable
        {
            if (!typeof(T).IsEnum)
                throw new ArgumentException("T must be an enumerated type");
            var count = reader.ReadInt32();
            var list = new List<T>(count);
            for (var i = 0; i < count; i++)
                list.Add((T) Enum.ToObject(typeof(T), reader.ReadInt32()));
            return list;
        }
    }
}
