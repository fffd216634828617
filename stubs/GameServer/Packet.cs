// Plain stand-in for the game's server (which is not rebuilt): the packet codec, written from the
// client's IoBuffer / ConnectServer.CreatePacket / MessageReceive.DecodeHead.
// Frame (both ways): 0x55 0x41 | int32 length (whole frame: payload + 8) | int16 opcode | payload.
// Everything big-endian; a string is an int16 byte count and UTF-8 bytes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace GameServer
{
    public sealed class Packet
    {
        public const byte Magic0 = 0x55;
        public const byte Magic1 = 0x41;
        public const int HeaderSize = 8;
        public const int MaxLength = 16 * 1024 * 1024;

        public short Opcode;
        public byte[] Payload;

        public Packet(short opcode, byte[] payload)
        {
            Opcode = opcode;
            Payload = payload ?? new byte[0];
        }

        /// <summary>Reads one frame. Bytes before the magic are skipped, as DecodeHead does. Null at end of stream.</summary>
        public static Packet Read(Stream stream)
        {
            int prev = -1;
            while (true)
            {
                int b = stream.ReadByte();
                if (b < 0) return null;
                if (prev == Magic0 && b == Magic1) break;
                prev = b;
            }
            byte[] head = ReadExactly(stream, 6);
            if (head == null) return null;
            int length = (head[0] << 24) | (head[1] << 16) | (head[2] << 8) | head[3];
            short opcode = (short)((head[4] << 8) | head[5]);
            if (length < HeaderSize || length > MaxLength)
                throw new InvalidDataException("bad packet length " + length);
            byte[] payload = ReadExactly(stream, length - HeaderSize);
            if (payload == null) throw new EndOfStreamException("packet cut short");
            return new Packet(opcode, payload);
        }

        public byte[] ToBytes()
        {
            byte[] bytes = new byte[Payload.Length + HeaderSize];
            int length = bytes.Length;
            bytes[0] = Magic0;
            bytes[1] = Magic1;
            bytes[2] = (byte)(length >> 24);
            bytes[3] = (byte)(length >> 16);
            bytes[4] = (byte)(length >> 8);
            bytes[5] = (byte)length;
            bytes[6] = (byte)(Opcode >> 8);
            bytes[7] = (byte)Opcode;
            Buffer.BlockCopy(Payload, 0, bytes, HeaderSize, Payload.Length);
            return bytes;
        }

        private static byte[] ReadExactly(Stream stream, int count)
        {
            byte[] buffer = new byte[count];
            int done = 0;
            while (done < count)
            {
                int n = stream.Read(buffer, done, count - done);
                if (n <= 0) return null;
                done += n;
            }
            return buffer;
        }
    }

    /// <summary>Reads a payload the way IoBuffer's Get* methods lay it out.</summary>
    public sealed class PacketReader
    {
        private readonly byte[] data;
        private int pos;

        public PacketReader(byte[] data) { this.data = data ?? new byte[0]; }

        public int Remaining { get { return data.Length - pos; } }
        public int Position { get { return pos; } set { pos = value; } }

        private void Need(int n)
        {
            if (n < 0 || pos + n > data.Length)
                throw new InvalidDataException("payload too short: need " + n + " at " + pos + " of " + data.Length);
        }

        public sbyte Byte() { Need(1); return (sbyte)data[pos++]; }
        public bool Bool() { return Byte() == 1; }
        public short Short() { Need(2); short v = (short)((data[pos] << 8) | data[pos + 1]); pos += 2; return v; }
        public int Int() { Need(4); int v = (data[pos] << 24) | (data[pos + 1] << 16) | (data[pos + 2] << 8) | data[pos + 3]; pos += 4; return v; }

        public long Long()
        {
            Need(8);
            long v = 0;
            for (int i = 0; i < 8; i++) v = (v << 8) | data[pos + i];
            pos += 8;
            return v;
        }

        /// <summary>The client writes the count as the low 16 bits of the byte length, so it is read unsigned here.</summary>
        public string String()
        {
            Need(2);
            int len = (data[pos] << 8) | data[pos + 1];
            pos += 2;
            Need(len);
            string s = Encoding.UTF8.GetString(data, pos, len);
            pos += len;
            return s;
        }
    }

    /// <summary>Writes a payload the way IoBuffer's Get* methods read it.</summary>
    public sealed class PacketWriter
    {
        private readonly List<byte> bytes = new List<byte>();

        public PacketWriter Byte(int v) { bytes.Add((byte)v); return this; }
        public PacketWriter Bool(bool v) { bytes.Add(v ? (byte)1 : (byte)0); return this; }
        public PacketWriter Short(int v) { bytes.Add((byte)(v >> 8)); bytes.Add((byte)v); return this; }
        public PacketWriter Int(int v) { for (int s = 24; s >= 0; s -= 8) bytes.Add((byte)(v >> s)); return this; }
        public PacketWriter Long(long v) { for (int s = 56; s >= 0; s -= 8) bytes.Add((byte)(v >> s)); return this; }

        /// <summary>IoBuffer.GetString reads a signed short count, so longer strings cannot be sent.</summary>
        public PacketWriter String(string s)
        {
            byte[] utf8 = Encoding.UTF8.GetBytes(s ?? string.Empty);
            if (utf8.Length > short.MaxValue)
                throw new InvalidOperationException("string of " + utf8.Length + " bytes is longer than the client can read");
            Short(utf8.Length);
            bytes.AddRange(utf8);
            return this;
        }

        public int Length { get { return bytes.Count; } }
        public byte[] ToArray() { return bytes.ToArray(); }
    }
}
