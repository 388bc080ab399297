/*
 * Packs integers into byte arrays low byte first and turns an int into dotted IP text. The writers
 * check no bounds, so an index without 4 (or 2) free bytes after it throws
 * IndexOutOfRangeException.
 */
using System;

// 小端序, 与 BitConverter 读法一致
public class GameZXMath
{
    // 网络序 IP (按 Int32 小端读出), 低字节为第一段
    public static string IP2String(int ip)
    {
        return (ip & 0xFF) + "." + ((ip >> 8) & 0xFF) + "." + ((ip >> 16) & 0xFF) + "." + ((ip >> 24) & 0xFF);
    }

    public static void Int32ToBytes(int val, byte[] buf, int index)
    {
        buf[index] = (byte)val;
        buf[index + 1] = (byte)(val >> 8);
        buf[index + 2] = (byte)(val >> 16);
        buf[index + 3] = (byte)(val >> 24);
    }

    public static void Int32ToBytes(int val, byte[] buf)
    {
        Int32ToBytes(val, buf, 0);
    }

    public static void Short16ToBytes(Int16 val, byte[] buf, int index)
    {
        buf[index] = (byte)val;
        buf[index + 1] = (byte)(val >> 8);
    }

    public static void Ushort16ToBytes(ushort val, byte[] buf, int index)
    {
        buf[index] = (byte)val;
        buf[index + 1] = (byte)(val >> 8);
    }
}
