/*
 * Builds the wire form of one RADIUS attribute: a type byte, a length byte covering the whole
 * attribute, then the value. The constructors run Assemble_Attribute, which keeps the raw value in
 * Attribute, the full encoding in Packet and a display name from RadiusUtils.TypeToString. NAS-IP
 * and Framed-IP strings are parsed as IP addresses, other strings are taken as ASCII, and byte
 * arrays are taken as given. Update_Attribute_Packet_InLine later swaps in a new value of the same
 * length.
 */
using System;
using System.Net;
using System.Text;

namespace DalveVan.Radius
{
    public class RadiusAttribute
    {
        /// <summary>
        /// Leaves Packet null, so PacketData and Update_Attribute_Packet_InLine need a later
        /// Assemble_Attribute call first.
        /// </summary>
        public RadiusAttribute()
        {
            Name = null;
            Packet = null;
            Attribute = null;
            Type = 0;
        }

        public RadiusAttribute(byte type, string value)
        {
            Name = null;
            Packet = null;
            Attribute = null;
            Type = 0;
            Assemble_Attribute(type, value);
        }

        public RadiusAttribute(byte type, byte[] value)
        {
            Name = null;
            Packet = null;
            Attribute = null;
            Type = 0;
            Assemble_Attribute(type, value);
        }

        /// <summary>
        /// Type is the attribute type once assembly succeeds. It stays 0 when IP parsing fails.
        /// </summary>
        public byte Type { get; private set; }

        public byte[] Attribute { get; set; }

        public byte[] Packet { get; private set; }

        /// <summary>
        /// Returns the value bytes without the two-byte header as a fresh copy, so changing it
        /// leaves Packet untouched; a packet of two bytes or fewer gives an empty array.
        /// </summary>
        public byte[] PacketData
        {
            get
            {
                var data = new byte[0];
                if (Packet.Length > 2)
                {
                    data = new byte[Packet.Length - 2];
                    Array.Copy(Packet, 2, data, 0, Packet.Length - 2);
                }

                return data;
            }
        }

        public string Name { get; private set; }

        public bool Assemble_Attribute(byte type, string value)
        {
            bool ret;
            if (type == (byte)RadiusMessage.RequestResponseAttributeType.NAS_IP_Address || type == (byte)RadiusMessage.RequestResponseAttributeType.Framed_IP_Address)
            {
                try
                {
                    Attribute = IPAddress.Parse(value).GetAddressBytes();
                    var pak = new byte[Attribute.Length + 2];
                    pak[0] = type;
                    pak[1] = Convert.ToByte(pak.Length);
                    Array.Copy(Attribute, 0, pak, 2, Attribute.Length);

                    Packet = pak;
                    Type = type;
                    Name = RadiusUtils.TypeToString(type);
                    ret = true;
                }
                catch (Exception)
                {
                    // A bad address leaves Type at 0 and returns false; Attribute, Packet and Name
                    // keep whatever they held before.
                    Type = 0;
                    ret = false;
                }
            }
            else
            {
                // The length byte counts the header, so "abc" gives [type, 5, 'a', 'b', 'c'];
                // Convert.ToByte throws OverflowException when the total passes 255, and that
                // exception reaches the caller.
                var pak = new byte[value.Length + 2];
                pak[0] = type;
                pak[1] = Convert.ToByte(pak.Length);
                Attribute = Encoding.ASCII.GetBytes(value);
                Array.Copy(Attribute, 0, pak, 2, value.Length);

                Packet = pak;
                Type = type;
                Name = RadiusUtils.TypeToString(type);
                ret = true;
            }

            return ret;
        }

        private void Assemble_Attribute(byte type, byte[] value)
        {
            var pak = new byte[value.Length + 2];
            pak[0] = type;
            pak[1] = Convert.ToByte(pak.Length);
            // Attribute holds the caller's array itself, while Packet gets its own copy of the
            // bytes.
            Attribute = value;
            Array.Copy(Attribute, 0, pak, 2, value.Length);

            Packet = pak;
            Type = type;
            Name = RadiusUtils.TypeToString(type);
        }

        public void Update_Attribute_Packet_InLine(byte[] value)
        {
            // Only a value of the same length is accepted, which keeps the stored length byte
            // correct; any other length returns with nothing changed.
            if (value.Length + 2 != Packet.Length) return;
            var pak = new byte[value.Length + 2];
            pak[0] = Packet[0];
            pak[1] = Packet[1];

            Packet = null;
            Array.Copy(value, 0, pak, 2, value.Length);

            Attribute = value;
            Packet = pak;
        }
    }
}
