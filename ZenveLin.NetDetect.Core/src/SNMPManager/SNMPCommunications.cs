/*
 * Walks an SNMP subtree with SNMPv2c GETNEXT requests over UDP, building and parsing the BER bytes
 * itself. Sendnext keeps one connected UdpClient and calls GetNext with each returned OID until
 * the answer leaves the subtree. GetNext assembles the message from Tlv, EncodeOid and
 * EncodeInteger. It parses the reply with ReadTag and Children and turns the value into text with
 * TypeName and ReadValue. The request counter is static, so all instances share it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using ZenveLin.NetDetect.Core;

namespace SNMPManager
{
    /// <summary>
    /// SNMP v2c over UDP with the host's community: GETNEXT requests, encoded and decoded in BER.
    /// </summary>
    public class SNMPCommunications
    {
        private const int m_timeoutMilliseconds = 3000;
        /// <summary>
        /// Seeded from the tick count; the mask keeps the seed non-negative.
        /// </summary>
        private static int m_requestId = Environment.TickCount & 0x7FFFFFFF;
        private readonly SNMPHost m_host;

        public SNMPCommunications(SNMPHost host, MibObject obj)
        {
            m_host = host;
        }

        /// <summary>
        /// Walks the subtree of the object with GETNEXT and appends a line per value to outFile:
        /// name, OID asked, value type, OID answered and value, separated by tabs. A device that
        /// does not answer throws.
        /// </summary>
        public void Sendnext(MibObject obj, string outFile)
        {
            // A leading dot is dropped: ".1.3.6.1.2.1.1" becomes "1.3.6.1.2.1.1".
            string root = obj.OID.Trim().TrimStart('.');
            string oid = root;
            using (var udp = new UdpClient())
            {
                // Each Receive waits at most 3 seconds, then throws SocketException, which ends
                // the walk.
                udp.Client.ReceiveTimeout = m_timeoutMilliseconds;
                udp.Connect(new IPEndPoint(m_host.IP, m_host.Port));
                while (true)
                {
                    string type, value;
                    oid = GetNext(udp, oid, out type, out value);
                    // Matching root plus a dot keeps siblings out: with root 1.3.6.1.2.1.1, the
                    // answer 1.3.6.1.2.1.10.1 ends the walk.
                    if (oid == null || !oid.StartsWith(root + "."))
                    {
                        return;
                    }
                    FileHelper.WriteFile(outFile, true, string.Join("\t", obj.Name, root, type, oid, value) + "\r\n");
                }
            }
        }

        /// <summary>
        /// The OID after oid, with its type and value; null past the end of the MIB or on an error
        /// status.
        /// </summary>
        private string GetNext(UdpClient udp, string oid, out string type, out string value)
        {
            // The mask keeps the id non-negative when the counter wraps: incrementing 0x7FFFFFFF
            // gives int.MinValue, which masks to 0.
            int requestId = ++m_requestId & 0x7FFFFFFF;
            // One varbind: the OID with a NULL value (05 00), since a GETNEXT request carries no
            // value.
            byte[] varbind = Tlv(0x30, Tlv(0x30, Tlv(0x06, EncodeOid(oid)), new byte[] { 0x05, 0x00 }));
            // Tag 0xA1 is GetNextRequest; error status and error index are both 0.
            byte[] pdu = Tlv(0xA1, Tlv(0x02, EncodeInteger(requestId)), Tlv(0x02, EncodeInteger(0)), Tlv(0x02, EncodeInteger(0)), varbind);
            // Version 1 in the message means SNMPv2c; the community is sent as ASCII.
            byte[] message = Tlv(0x30, Tlv(0x02, EncodeInteger(1)), Tlv(0x04, Encoding.ASCII.GetBytes(m_host.Community)), pdu);
            udp.Send(message, message.Length);
            while (true)
            {
                IPEndPoint from = null;
                byte[] response = udp.Receive(ref from);
                // message: version, community, response PDU
                var parts = Children(response, 0);
                var pduParts = Children(response, parts[2].Start);
                // A reply that is not a Response PDU (0xA2), or that carries another request id
                // such as a late answer to an earlier request, is dropped, and the loop waits
                // again.
                if (response[parts[2].Start] != 0xA2 || ReadInteger(response, pduParts[0]) != requestId)
                {
                    continue;
                }
                type = value = null;
                // A non-zero error status ends the walk just like the end of the MIB.
                if (ReadInteger(response, pduParts[1]) != 0)
                {
                    return null;
                }
                // pduParts[3] is the varbind list; its first varbind holds the returned OID and
                // its value.
                var first = Children(response, Children(response, pduParts[3].Start)[0].Start);
                Tag val = first[1];
                byte tag = response[val.Start];
                // noSuchObject, noSuchInstance, endOfMibView
                if (tag >= 0x80 && tag <= 0x82)
                {
                    return null;
                }
                type = TypeName(tag);
                value = ReadValue(response, val, tag);
                return DecodeOid(response, first[0]);
            }
        }

        /// <summary>
        /// One BER element: Start is its tag byte, ValueStart its first content byte, and Length
        /// its content length.
        /// </summary>
        private struct Tag
        {
            public int Start;
            public int ValueStart;
            public int Length;
        }

        /// <summary>
        /// Reads one tag byte, then the length. Below 0x80 the length byte is the length itself.
        /// Otherwise its low bits give how many big-endian length bytes follow: 82 01 2C means 300.
        /// </summary>
        private static Tag ReadTag(byte[] data, int start)
        {
            int pos = start + 1;
            int length = data[pos++];
            if ((length & 0x80) != 0)
            {
                int count = length & 0x7F;
                length = 0;
                for (int i = 0; i < count; i++)
                {
                    length = (length << 8) | data[pos++];
                }
            }
            return new Tag { Start = start, ValueStart = pos, Length = length };
        }

        /// <summary>
        /// The elements inside the constructed element at start.
        /// </summary>
        private static List<Tag> Children(byte[] data, int start)
        {
            Tag parent = ReadTag(data, start);
            var result = new List<Tag>();
            // Walks sibling elements by jumping over each one's content; a reply shorter than its
            // lengths claim throws IndexOutOfRangeException.
            for (int pos = parent.ValueStart; pos < parent.ValueStart + parent.Length;)
            {
                Tag child = ReadTag(data, pos);
                result.Add(child);
                pos = child.ValueStart + child.Length;
            }
            return result;
        }

        private static long ReadInteger(byte[] data, Tag tag)
        {
            // Sign-extends from the first content byte: FF 38 gives -1 after the first byte, then
            // -200; empty content gives 0.
            long result = tag.Length > 0 && (data[tag.ValueStart] & 0x80) != 0 ? -1 : 0;
            for (int i = 0; i < tag.Length; i++)
            {
                result = (result << 8) | data[tag.ValueStart + i];
            }
            return result;
        }

        private static string ReadValue(byte[] data, Tag tag, byte type)
        {
            switch (type)
            {
                case 0x02:
                    return ReadInteger(data, tag).ToString();
                // Counter32, Gauge32, TimeTicks and Counter64 are unsigned. BER puts a 00 byte
                // before a value whose top bit is set, and that byte is shifted out here, so a
                // 9-byte Counter64 still fits in 64 bits.
                case 0x41: case 0x42: case 0x43: case 0x46:
                    ulong unsigned = 0;
                    for (int i = 0; i < tag.Length; i++)
                    {
                        unsigned = (unsigned << 8) | data[tag.ValueStart + i];
                    }
                    return unsigned.ToString();
                case 0x06:
                    return DecodeOid(data, tag);
                case 0x40:
                    // Each byte is printed in decimal: 0A 00 00 01 gives 10.0.0.1.
                    return string.Join(".", data.Skip(tag.ValueStart).Take(tag.Length));
                case 0x05:
                    return "";
                default:
                    // OctetString, Opaque and any other type are decoded as text with the
                    // project's encoding.
                    return EncodingHelper.GetEncoding().GetString(data, tag.ValueStart, tag.Length);
            }
        }

        private static string TypeName(byte type)
        {
            switch (type)
            {
                case 0x02: return "Integer32";
                case 0x04: return "OctetString";
                case 0x05: return "Null";
                case 0x06: return "ObjectIdentifier";
                case 0x40: return "IpAddress";
                case 0x41: return "Counter32";
                case 0x42: return "Gauge32";
                case 0x43: return "TimeTicks";
                case 0x44: return "Opaque";
                case 0x46: return "Counter64";
                // Types without a name show their tag in hex, such as 0x47.
                default: return "0x" + type.ToString("X2");
            }
        }

        private static string DecodeOid(byte[] data, Tag tag)
        {
            var arcs = new List<ulong>();
            ulong arc = 0;
            for (int i = 0; i < tag.Length; i++)
            {
                byte b = data[tag.ValueStart + i];
                // Each arc is base-128, and a set top bit marks that more bytes follow. The first
                // decoded number holds two arcs: 43 gives 1.3, and a number of 80 or more gives 2
                // and the rest.
                arc = (arc << 7) | (uint)(b & 0x7F);
                if ((b & 0x80) == 0)
                {
                    if (arcs.Count == 0)
                    {
                        arcs.Add(arc < 80 ? arc / 40 : 2);
                        arcs.Add(arc < 80 ? arc % 40 : arc - 80);
                    }
                    else
                    {
                        arcs.Add(arc);
                    }
                    arc = 0;
                }
            }
            return string.Join(".", arcs);
        }

        private static byte[] EncodeOid(string oid)
        {
            // Needs at least two arcs of plain digits; an empty arc or a non-digit throws
            // FormatException, and a single arc throws IndexOutOfRangeException.
            uint[] arcs = oid.Split('.').Select(uint.Parse).ToArray();
            var bytes = new List<byte>();
            // The first two arcs are sent as one number.
            foreach (uint number in new[] { arcs[0] * 40 + arcs[1] }.Concat(arcs.Skip(2)))
            {
                var base128 = new Stack<byte>();
                base128.Push((byte)(number & 0x7F));
                for (uint arc = number >> 7; arc > 0; arc >>= 7)
                {
                    base128.Push((byte)(0x80 | (arc & 0x7F)));
                }
                bytes.AddRange(base128);
            }
            return bytes.ToArray();
        }

        private static byte[] EncodeInteger(long value)
        {
            // Reversing gives big-endian bytes on a little-endian machine. Leading 00 or FF bytes
            // are then removed while the sign bit stays right: 1 gives 01, 200 gives 00 C8, and -1
            // gives FF.
            var bytes = new List<byte>(Enumerable.Reverse(BitConverter.GetBytes(value)));
            while (bytes.Count > 1 && ((bytes[0] == 0 && (bytes[1] & 0x80) == 0) || (bytes[0] == 0xFF && (bytes[1] & 0x80) != 0)))
            {
                bytes.RemoveAt(0);
            }
            return bytes.ToArray();
        }

        private static byte[] Tlv(byte type, params byte[][] contents)
        {
            byte[] value = contents.SelectMany(c => c).ToArray();
            var result = new List<byte> { type };
            // Uses the short length form below 128 bytes. Otherwise it writes 0x80 plus the count
            // of length bytes, then the length without leading zeros: 300 bytes give 82 01 2C.
            if (value.Length < 0x80)
            {
                result.Add((byte)value.Length);
            }
            else
            {
                byte[] length = Enumerable.Reverse(BitConverter.GetBytes(value.Length)).SkipWhile(b => b == 0).ToArray();
                result.Add((byte)(0x80 | length.Length));
                result.AddRange(length);
            }
            result.AddRange(value);
            return result.ToArray();
        }
    }
}
