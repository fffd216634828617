/*
 * Serializes values into a byte queue in big-endian order and reads them back in arrival order, so
 * a reader must call the Get methods in exactly the sequence the writer used the Put methods.
 * Strings carry a 2-byte length prefix and GetBytes() a 4-byte one. Length-prefixed reads call
 * CheckRemaining first and throw if the prefix is negative or exceeds the queued bytes. Each
 * single-byte enqueue, dequeue, count and snapshot takes a lock on the queue.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class IoBuffer
{

    //判断指令头
    public byte[] MAGIC_NUM = new byte[] {0x55, 0x41};

    public Queue<byte> m_queue;

    /// <summary>
    /// 构造函数(初始化一个队列)
    /// </summary>
    public IoBuffer()
    {
        m_queue = new Queue<byte>();
    }

    /// <summary>
    /// Bytes are queued in array order, so buffer[0] is the first byte read.
    /// </summary>
    public IoBuffer(byte[] buffer)
    {
        m_queue = new Queue<byte>(buffer);
    }

    public void Add(byte data)
    {
        lock (m_queue)
        {
            m_queue.Enqueue(data);
        }
    }

    /// <summary>
    /// 将byte数据出列
    /// </summary>
    /// <returns></returns>
    private byte Dequeue()
    {
        lock (m_queue)
        {
            return m_queue.Dequeue();
        }
    }
    //***************** write **************
    /******************** bool**********/
    public void PutBoolean(bool btemp)
    {
        // true is written as 1. GetBoolean treats only 1 as true, so any other byte reads back as
        // false.
        Add(btemp ? (byte) 1 : (byte) 0);
    }

    public void PutBytes(byte[] bArr)
    {
        if (null != bArr && bArr.Length != 0)
        {
            for (int i = 0; i < bArr.Length; i++)
            {
                Add(bArr[i]);
            }
        }
    }


    public void PutShort(short s)
    {
        PutShort((int) s);
    }

    /// <summary>
    /// Only the low 16 bits are kept, high byte first. For example, 258 writes 0x01 0x02.
    /// </summary>
    public void PutShort(int i)
    {
        Add((byte) ((i >> 8) & 0xFF));
        Add((byte) ((i >> 0) & 0xFF));
    }

    public void PutInt(int i)
    {
        Add((byte) ((i >> 24) & 0xFF));
        Add((byte) ((i >> 16) & 0xFF));
        Add((byte) ((i >> 8) & 0xFF));
        Add((byte) ((i >> 0) & 0xFF));
    }

    public void Write(byte[] s)
    {
        for (int i = 0; i < s.Length; i++)
        {
            Add(s[i]);
        }
    }

    /// <summary>
    /// Copies a snapshot of the other buffer. Its bytes are not consumed.
    /// </summary>
    public void AddIoBuffer(IoBuffer ioBuffer)
    {
        Write(ioBuffer.GetBuffer());
    }

    /// <summary>
    /// Writes the most significant byte first. For example, 258 becomes six zero bytes followed by
    /// 0x01 0x02.
    /// </summary>
    public void PutLong(long v)
    {
        byte[] writeBuffer = new byte[8];
        writeBuffer[0] = (byte) (v >> 56);
        writeBuffer[1] = (byte) (v >> 48);
        writeBuffer[2] = (byte) (v >> 40);
        writeBuffer[3] = (byte) (v >> 32);
        writeBuffer[4] = (byte) (v >> 24);
        writeBuffer[5] = (byte) (v >> 16);
        writeBuffer[6] = (byte) (v >> 8);
        writeBuffer[7] = (byte) (v >> 0);
        Write(writeBuffer);
    }

    public long GetLong()
    {
        byte[] readBuffer = new byte[8];
        for (int i = 0; i < readBuffer.Length; i++)
        {
            readBuffer[i] = Dequeue();
        }
        // Each byte is masked to 0..255 and shifted into place; the top byte shifted by 56
        // restores the sign bit. Reading the bytes from the example above gives (1 << 8) + 2 =
        // 258.
        return ((long) readBuffer[0] << 56) +
               ((long) (readBuffer[1] & 255) << 48) +
               ((long) (readBuffer[2] & 255) << 40) +
               ((long) (readBuffer[3] & 255) << 32) +
               ((long) (readBuffer[4] & 255) << 24) +
               ((readBuffer[5] & 255) << 16) +
               ((readBuffer[6] & 255) << 8) +
               ((readBuffer[7] & 255) << 0);
    }
    /**
	 * Double 基本类型
	 * @param v
	 */
    public void PutDouble(double v)
    {
        // BitConverter uses the machine's byte order. Reversing sends the most significant byte
        // first on a little-endian host, and GetDouble fills its array from the end to undo the
        // reversal.
        byte[] writeBuffer = System.BitConverter.GetBytes(v);
        //倒序
        System.Array.Reverse(writeBuffer);
        Write(writeBuffer);
    }
    public double GetDouble()
    {
        byte[] readBuffer = new byte[8];
        for (int i = (readBuffer.Length - 1); i >= 0; i--)
        {
            //倒序
            readBuffer[i] = Dequeue();
        }
        return System.BitConverter.ToDouble(readBuffer,0);
    }
    /**
	 * String 基本类型  类容长度0~65535 字节
	 * @param v
	 * @return
	 */
    public void PutString(string str)
    {
        // The length prefix counts UTF-8 bytes, not characters. For example, "ab" writes 0x00 0x02
        // followed by two bytes.
        byte[]  bytes  =Encoding.UTF8.GetBytes(str);
                    PutShort(
                        (short) bytes.Length);
        for (int i = 0; i < bytes.Length; i++)
        {
                Add(bytes[i]);
                
        }
    }

    //***************** read ***************

    /******************* sbyte ***********************/
    public sbyte GetByte()
    {
        // Returns sbyte, so 0xFF reads as -1. Callers cast back to byte when they need 0..255.
        return (sbyte) Dequeue();
    }

    public bool GetBoolean()
    {
        return Dequeue() == 1;
    }

    public sbyte[] GetBytes(int len)
    {
        CheckRemaining(len);
        sbyte[] s = new sbyte[len];
        for (int i = 0; i < len; i++)
        {
            s[i] = GetByte();
        }
        return s;
    }

    public sbyte[] GetBytes()
    {
        // The length prefix here is a 4-byte int, unlike the 2-byte prefix used by GetString.
        int len = GetInt();
        CheckRemaining(len);
        sbyte[] s = new sbyte[len];
        for (int i = 0; i < len; i++)
        {
            s[i] = GetByte();
        }
        return s;
    }


    public short GetShort()
    {
        short number = 0;
        // Reads two bytes, high first. The short result makes 0xFF 0xFF read as -1.
        for (int i = 1; i >= 0; i--)
        {
            number <<= 8;
            number |= (short) (Dequeue() & 0xFF);
        }
        return number;
    }

    public int GetInt()
    {
        int number = 0;
        for (int i = 3; i >= 0; i--)
        {
            number <<= 8;
            // No mask is needed because Dequeue returns an unsigned byte.
            number |= Dequeue();
        }
        return number;
    }

    /// <summary>
    /// Queue使用然会值得时候是返回出队列的值
    /// </summary>
    /// <returns></returns>
    public string GetString()
    {
        // The prefix is read as a signed short. CheckRemaining throws if it is negative or longer
        // than the queued bytes.
        short len = GetShort();
        CheckRemaining(len);
        byte[] bytes = new byte[len];
        for (short j = 0; j < len; j++)
        {
            bytes[j] = Dequeue();
        }

        return Encoding.UTF8.GetString(bytes);
    }


    private void CheckRemaining(int len)
    {
        // Only length-prefixed reads use this check. Fixed-width reads rely on Queue.Dequeue,
        // which throws InvalidOperationException when the queue is empty.
        if (len < 0 || len > GetSize())
        {
            throw new System.InvalidOperationException("length out of range: " + len);
        }
    }

    public void Release()
    {
        lock (m_queue)
        {
            m_queue.Clear();
        }
    }

    public  byte [] GetBuffer()
    {
        lock (m_queue)
        {
            return   m_queue.ToArray();
        }
    }

    public int GetSize()
    {
        lock (m_queue)
        {
            return  m_queue.Count;
        }
    }
}
