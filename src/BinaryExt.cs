/*
 * Writes and reads byte arrays with an Int32 length prefix, so the two calls must be paired.
 */
using System.IO;

public static class BinaryExt
{
    public static void WriteBytes(this BinaryWriter writer, byte[] bytes)
    {
        // The length goes first so that ReadBytes knows how many bytes follow.
        writer.Write(bytes.Length);
        writer.Write(bytes);
    }

    public static byte[] ReadBytes(this BinaryReader reader)
    {
        return reader.ReadBytes(reader.ReadInt32());
    }
}
