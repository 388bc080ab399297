/*
 * Holds one protocol message as header fields plus a body buffer with two cursors: MessageSize is
 * where writes go and ReadIndex is where reads go. InitMessageHead sets the header, allocates the
 * body and resets both cursors. WriteDate calls then append at MessageSize, and ToBytes packs the
 * header and body into one frame. Cut works the other way: it slices a frame out of received bytes
 * into a message whose body the Read methods consume. Numbers go through BitConverter, so their
 * byte order is the machine's.
 */
using System;
using System.Security.Cryptography;
using System.Text;

//一条消息: 消息头14字节(cmd u16, scmd u16, size u16, uid i32, token i32, 小端) + 消息体MessageValue
public class MessageDate
{
    public const int HeadSize = 14;

    public ushort MessageCmd;
    public ushort MessageSCmd;
    public ushort MessageSize;      //消息体长度, 也是WriteDate的写位置
    public int MessageUid;
    public int MessageToken;
    /// <summary>
    /// Default body buffer; InitMessageHead replaces it with one of the requested size.
    /// </summary>
    public byte[] MessageValue = new byte[1024];

    /// <summary>
    /// Read cursor into MessageValue; each Read method advances it by the size it consumed.
    /// </summary>
    private int ReadIndex;

    /// <summary>
    /// size only sets the buffer capacity; MessageSize restarts at 0. A write past that capacity
    /// throws instead of growing the buffer.
    /// </summary>
    public void InitMessageHead(ushort cmd, ushort scmd, int size, int uid, int token)
    {
        MessageCmd = cmd;
        MessageSCmd = scmd;
        MessageUid = uid;
        MessageToken = token;
        MessageValue = new byte[size];
        MessageSize = 0;
        ReadIndex = 0;
    }

    #region 读
    public byte ReadByte()
    {
        return MessageValue[ReadIndex++];
    }

    public short ReadInt16()
    {
        short v = BitConverter.ToInt16(MessageValue, ReadIndex);
        ReadIndex += 2;
        return v;
    }

    public int ReadInt32()
    {
        int v = BitConverter.ToInt32(MessageValue, ReadIndex);
        ReadIndex += 4;
        return v;
    }

    public uint ReadUInt32()
    {
        uint v = BitConverter.ToUInt32(MessageValue, ReadIndex);
        ReadIndex += 4;
        return v;
    }

    public long ReadInt64()
    {
        long v = BitConverter.ToInt64(MessageValue, ReadIndex);
        ReadIndex += 8;
        return v;
    }

    public ulong ReadUInt64()
    {
        ulong v = BitConverter.ToUInt64(MessageValue, ReadIndex);
        ReadIndex += 8;
        return v;
    }

    //定长len字节的UTF8字符串, 到第一个0为止
    public string ReadUTf8String(int len)
    {
        // The search for a zero stays inside the len-byte field. E.g. with len 32 and a zero at
        // offset 5, it decodes 5 bytes but still advances the cursor by 32.
        int end = Array.IndexOf(MessageValue, (byte)0, ReadIndex, len);
        if (end < 0)
            end = ReadIndex + len;
        string s = Encoding.UTF8.GetString(MessageValue, ReadIndex, end - ReadIndex);
        ReadIndex += len;
        return s;
    }

    //剩下的全部字节
    public string ReadString(Encoding encoding)
    {
        // Decodes from the cursor up to MessageSize and trims trailing zero chars; the cursor then
        // sits at the end, so later reads start past the body.
        string s = encoding.GetString(MessageValue, ReadIndex, MessageSize - ReadIndex).TrimEnd('\0');
        ReadIndex = MessageSize;
        return s;
    }
    #endregion

    #region 写
    public void WriteDate(byte v)
    {
        MessageValue[MessageSize++] = v;
    }

    public void WriteDate(short v)
    {
        Write(BitConverter.GetBytes(v));
    }

    public void WriteDate(int v)
    {
        Write(BitConverter.GetBytes(v));
    }

    public void WriteDate(long v)
    {
        Write(BitConverter.GetBytes(v));
    }

    //定长len字节, 不足补0
    public void WriteDate(string s, int len)
    {
        // Bytes beyond len are dropped, and the cursor moves by exactly len whatever the string's
        // length, so the field stays fixed-width.
        byte[] b = Encoding.UTF8.GetBytes(s);
        Array.Copy(b, 0, MessageValue, MessageSize, Math.Min(b.Length, len));
        MessageSize += (ushort)len;
    }

    private void Write(byte[] b)
    {
        Array.Copy(b, 0, MessageValue, MessageSize, b.Length);
        MessageSize += (ushort)b.Length;
    }
    #endregion

    #region 收发的帧
    public byte[] ToBytes()
    {
        // A frame is the 14-byte header followed by exactly MessageSize body bytes. E.g. 6 written
        // bytes give a 20-byte array.
        byte[] b = new byte[HeadSize + MessageSize];
        BitConverter.GetBytes(MessageCmd).CopyTo(b, 0);
        BitConverter.GetBytes(MessageSCmd).CopyTo(b, 2);
        BitConverter.GetBytes(MessageSize).CopyTo(b, 4);
        BitConverter.GetBytes(MessageUid).CopyTo(b, 6);
        BitConverter.GetBytes(MessageToken).CopyTo(b, 10);
        Array.Copy(MessageValue, 0, b, HeadSize, MessageSize);
        return b;
    }

    //从收到的len字节里切出第一条完整消息并移走它, 不够一条返回null
    public static MessageDate Cut(byte[] buf, ref int len)
    {
        // The header must be complete before the size field at offset 4 can be read.
        if (len < HeadSize)
            return null;
        int size = BitConverter.ToUInt16(buf, 4);
        // Returns null while the body is still partial; buf and len are left untouched so more
        // data can be appended.
        if (len < HeadSize + size)
            return null;
        MessageDate msg = new MessageDate();
        // The body buffer is at least 1024 bytes: size 20 still gets 1024, and size 2000 gets
        // 2000.
        msg.InitMessageHead(BitConverter.ToUInt16(buf, 0), BitConverter.ToUInt16(buf, 2), Math.Max(1024, size), BitConverter.ToInt32(buf, 6), BitConverter.ToInt32(buf, 10));
        Array.Copy(buf, HeadSize, msg.MessageValue, 0, size);
        // Set after InitMessageHead, which zeroed it, so that ReadString stops at the body's end.
        msg.MessageSize = (ushort)size;
        // len shrinks by the frame length and the leftover bytes move to the front of buf, so the
        // caller can keep calling Cut until it returns null. E.g. len 50 holding a 14+20 frame
        // leaves 16 bytes at buf[0].
        len -= HeadSize + size;
        Array.Copy(buf, HeadSize + size, buf, 0, len);
        return msg;
    }
    #endregion

    //32位小写MD5
    public static string JalrevexPwdMd5(string s)
    {
        // Gives the same text as GameMath.getMd5Hash: BitConverter.ToString writes uppercase pairs
        // joined by dashes, which are removed and lowercased.
        byte[] hash = MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(s));
        return BitConverter.ToString(hash).Replace("-", "").ToLower();
    }
}
