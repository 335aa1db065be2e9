/*
 * Builds RADIUS packets from an in-memory attribute list, either as a client request or as a
 * server response. Callers fill the list through SetAttribute, which keeps at most one attribute
 * per type, and then call CreateByteStream. CreateByteStream checks its inputs, lays out code,
 * identifier, length, authenticator and attributes into RadiusPacket, and fills in a
 * Message-Authenticator if one was added. For server responses it finally overwrites the
 * authenticator field. Client requests get a fresh random request authenticator in Ra on each
 * build, and User-Password is encoded against it through RadiusCrypto; results come back as the
 * packet length or a negative code.
 */
using System;
using System.Collections;
using System.IO;
using System.Security.Cryptography;

namespace DalveVan.Radius
{
    /// <summary>
    /// A RADIUS message that can be built into a byte stream for sending.
    /// </summary>
    public class RadiusMessage
    {
        /// <summary>
        /// Only read through the static UdpTtl property.
        /// </summary>
        private const int UDP_TTL = 20;
        private readonly RadiusServerMessageType _messageType;
        private readonly ArrayList _pAttributeList = new ArrayList();
        /// <summary>
        /// Request authenticator, 16 bytes; overwritten by GenerateRequestAuthenticator on each
        /// client build and also replaceable through Ra.
        /// </summary>
        private byte[] _pRa = new byte[16];
        private byte[] _pRaOriginal = new byte[16];
        /// <summary>
        /// Position in RadiusPacket of the Message-Authenticator attribute's type byte, or -1 when
        /// the last build had none; reset before each attribute copy.
        /// </summary>
        private int _pMessageAuthenticatorOffset = -1;
        /// <summary>
        /// The packet's Code byte, written first; defaults to Access-Request.
        /// </summary>
        private RequestResponseType _mRequestResponseCode = RequestResponseType.AccessRequest;

        public enum RadiusServerMessageType
        {
            MessageFromClient = 0,
            MessageFromServer = 1
        }

        public enum RequestResponseType
        {
            AccessRequest = 1,
            AccessAccept = 2,
            AccessReject = 3,
            AccessChallenge = 11,
            StatusServerExp = 12,
            StatusClientExp = 13
        }

        public enum RequestResponseAttributeType
        {
            User_Name = 1,
            User_Password = 2,
            CHAP_Password = 3,
            NAS_IP_Address = 4,
            NAS_Port = 5,
            Service_Type = 6,
            Framed_Protocol = 7,
            Framed_IP_Address = 8,
            Framed_IP_Netmask = 9,
            Framed_Routing = 10,
            Filter_Id = 11,
            Framed_MTU = 12,
            Framed_Compression = 13,
            Login_IP_Host = 14,
            Login_Service = 15,
            Login_TCP_Port = 16,
            Reply_Message = 18,
            Callback_Number = 19,
            Callback_Id = 20,
            Framed_Route = 22,
            Framed_IPX_Network = 23,
            State = 24,
            Class = 25,
            Vendor_Specific = 26,
            Session_Timeout = 27,
            Idle_Timeout = 28,
            Termination_Action = 29,
            Called_Station_Id = 30,
            Calling_Station_Id = 31,
            NAS_Identifier = 32,
            Proxy_State = 33,
            Login_LAT_Service = 34,
            Login_LAT_Node = 35,
            Login_LAT_Group = 36,
            Framed_AppleTalk_Link = 37,
            Framed_AppleTalk_Network = 38,
            Framed_AppleTalk_Zone = 39,
            Reserved_Accounting = 40,
            CHAP_Challenge = 60,
            NAS_Port_Type = 61,
            Port_Limit = 62,
            Login_LAT_Port = 63,
            Message_Authenticator = 80
        }

        /// <summary>
        /// Constructor for OUTBOUND MESSAGES or CREATING A MESSAGE FOR THE FIRST TIME
        /// </summary>
        /// <param name="inMessageType">Type of message to construct</param>
        /// <param name="sharedSecret">shared secret key between us and the server</param>
        /// <param name="username">PAP Username</param>
        /// <param name="password">User Password</param>
        public RadiusMessage(RadiusServerMessageType inMessageType, string sharedSecret, string username, string password)
        {
            Debug = false;
            RadiusPacket = null;
            SharedSecret = sharedSecret;
            UserName = username;
            Password = password;
            _messageType = inMessageType;
        }

        /// <summary>
        /// Constructor for INBOUND MESSAGES or MODIFY EXISTING MESSAGE
        /// </summary>
        /// <param name="inMessageType">Type of message to construct</param>
        public RadiusMessage(RadiusServerMessageType inMessageType)
        {
            // Leaves secret, user name and password null; a server-side message then gets its
            // secret from the secret argument of CreateByteStream or from SharedSecret.
            Debug = false;
            RadiusPacket = null;
            Password = null;
            UserName = null;
            SharedSecret = null;
            _messageType = inMessageType;
        }

        public RequestResponseType RequestResponseCode
        {
            get { return _mRequestResponseCode; }
            set { _mRequestResponseCode = value; }
        }

        public int ClientIdentifier { get; set; }

        public byte[] Ra
        {
            get { return _pRa; }
            set { _pRa = value; }
        }

        /// <summary>
        /// Returns the live list, so items added here bypass SetAttribute's duplicate removal and
        /// truncation.
        /// </summary>
        public ArrayList AttributeList
        {
            get { return _pAttributeList; }
        }

        public string SharedSecret { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }

        /// <summary>
        /// Null until a build reaches layout; each build replaces it with a new array.
        /// </summary>
        public byte[] RadiusPacket { get; private set; }

        public bool Debug { get; set; }

        public static int UdpTtl
        {
            get { return UDP_TTL; }
        }

        /// <summary>
        /// Constructs a Radius message - this Method MUST Be Called before attempting to send the message
        /// to the server.
        /// </summary>
        /// <returns>The length of the radius message or an error code
        ///          -2 if there is no shared secret
        ///          -3 if there is no username
        ///          -4 if there is no password
        ///          -5 if the output parameter Ra is unset
        ///          -6 if the message is from the server and the inputted Ra is not 16 characters</returns>
        public int CreateByteStream()
        {
            // Passes identifier 0 and no original authenticator, so a server-side message always
            // gets -5 through this overload.
            return CreateByteStream(null, 0);
        }

        /// <summary>
        /// Overloaded function - adds the Message Authenticator value if that attribute is present
        /// </summary>
        /// <param name="originalRa"></param>
        /// <param name="identifier"></param>
        /// <param name="secret"></param>
        /// <param name="trace">write trace output</param>
        /// <returns></returns>
        public int CreateByteStream(byte[] originalRa, int identifier, string secret = null, bool trace = false)
        {
            // A given secret signs this message; without one the message keeps its SharedSecret.
            SharedSecret = secret ?? SharedSecret;
            // Client requests are checked for secret, user name and password in that order, so a
            // message missing all three returns -2.
            if (_messageType == RadiusServerMessageType.MessageFromClient)
            {
                if (string.IsNullOrEmpty(SharedSecret))
                {
                    return -2;
                }
                if (string.IsNullOrEmpty(UserName))
                {
                    return -3;
                }
                if (string.IsNullOrEmpty(Password))
                {
                    return -4;
                }
                if (!string.IsNullOrEmpty(UserName))
                {
                    SetAttribute((byte) RequestResponseAttributeType.User_Name, UserName);
                }

                // The authenticator must be generated before User-Password is encoded, because the
                // encoding keys on _pRa; swapping the steps would encode against the previous
                // build's authenticator.
                GenerateRequestAuthenticator();

                if (!string.IsNullOrEmpty(Password))
                {
                    SetAttribute((byte) RequestResponseAttributeType.User_Password,
                        RadiusCrypto.GeneratePAP_PW(Password, SharedSecret, _pRa));
                }
            }
            else
            {
                // The request's authenticator is copied into the header and later feeds the
                // response hash, so it must be exactly 16 bytes.
                if (originalRa == null)
                {
                    return -5;
                }
                if (originalRa.Length != 16)
                {
                    return -6;
                }
            }

            try
            {
                DebugOutput("Username: " + UserName);

                // Convert.ToByte throws OverflowException for identifiers outside 0 to 255, which
                // the catch below turns into -2, the same code as a missing secret.
                byte tempId = Convert.ToByte(identifier);
                ClientIdentifier = tempId;

                DebugOutput(string.Format("Outbound Identifier (Radius-Request): {0}", ClientIdentifier));

                // Let's construct the packet (Code, Identifier, Length, Authenticator and attribute list)

                int attributeLength = 0;
                foreach (RadiusAttribute ra in _pAttributeList)
                {
                    attributeLength += ra.Packet.Length;
                }

                // The header is 20 bytes (1 + 1 + 2 + 16), so a message whose attributes total 30
                // bytes is 50 bytes long.
                int messageLength = 1 + // Access Request Code
                                    1 + // Identifier
                                    2 + // Length
                                    _pRa.Length + // Request Authenticator
                                    attributeLength; // Length of all Attributes

                RadiusPacket = new byte[messageLength];

                int currentPosition = 0;
                RadiusPacket[0] = (byte) _mRequestResponseCode;
                currentPosition++;
                RadiusPacket[currentPosition] = tempId;
                currentPosition++;

                // Only the first two bytes of RadiusUtils.intToByteArray's result are copied into
                // the Length field.
                Array.Copy(RadiusUtils.intToByteArray(messageLength), 0, RadiusPacket, currentPosition, 2);
                currentPosition += 2;

                // A response carries the request's authenticator at this point;
                // GenerateResponseAuthenticator replaces it at the end.
                if (_messageType == RadiusServerMessageType.MessageFromServer)
                {
                    Array.Copy(originalRa, 0, RadiusPacket, currentPosition, originalRa.Length);
                }
                else
                {
                    Array.Copy(_pRa, 0, RadiusPacket, currentPosition, _pRa.Length);
                }

                currentPosition += _pRa.Length;

                _pMessageAuthenticatorOffset = -1;
                // Records where the Message-Authenticator attribute lands while copying; if the
                // list holds several, the last one's position is kept.
                foreach (RadiusAttribute ra in _pAttributeList)
                {
                    if (ra.Type == (int) RequestResponseAttributeType.Message_Authenticator)
                    {
                        _pMessageAuthenticatorOffset = currentPosition;
                    }

                    Array.Copy(ra.Packet, 0, RadiusPacket, currentPosition, ra.Packet.Length);
                    currentPosition += ra.Packet.Length;
                }

                byte[] msgAuth = null;
                // The Message-Authenticator is computed over the whole packet as laid out so far,
                // including the attribute's current value bytes and, for a response, the request
                // authenticator.
                if (_pMessageAuthenticatorOffset != -1)
                {
                    string clearSecret = RadiusUtils.MaskField(SharedSecret, (SharedSecret.Length / 3), '*');
                    msgAuth = RadiusUtils.CalculateMessageAuthenticator(SharedSecret, RadiusPacket);

                    if (trace)
                    {
                        RadiusUtils.WriteTraceFile("Calculated Message-Authenticator: " + RadiusUtils.ToHexString(msgAuth) +
                            " secret: " + clearSecret + " RadiusPacket packet: " + RadiusUtils.ToHexString(RadiusPacket));
                    }
                }

                if ((_pMessageAuthenticatorOffset != -1) && (msgAuth != null))
                {
                    // Written in place over the attribute's value; nothing changes if the
                    // attribute's length byte does not fit msgAuth.
                    Update_Attribute_Packet_Data(_pMessageAuthenticatorOffset, msgAuth);

                    if (trace)
                    {
                        RadiusUtils.WriteTraceFile("Final packet with Message-Authenticator included. Packet: " + RadiusUtils.ToHexString(RadiusPacket));
                    }
                }

                // Runs last because the response authenticator hashes the finished packet,
                // including the Message-Authenticator just written.
                if (_messageType == RadiusServerMessageType.MessageFromServer)
                {
                    GenerateResponseAuthenticator();
                }
            }
            catch (Exception ex)
            {
                // Any exception during layout also returns -2, so the code alone does not tell it
                // apart from a missing secret.
                DebugOutput(string.Format("Exception Error: {0}", ex));
                return -2;
            }

            return RadiusPacket.Length; // if we made it this far, there were no serious errors with the construction of the message
        }

        /// <summary>
        /// Overwrites the value of the attribute at the given offset when the lengths match
        /// </summary>
        /// <param name="attributeOffset"></param>
        /// <param name="newValue"></param>
        public void Update_Attribute_Packet_Data(int attributeOffset, byte[] newValue)
        {
            // The attribute's length byte counts its 2-byte header, so an attribute of length 18
            // accepts exactly a 16-byte value; any other size is ignored without error.
            if (newValue.Length != (RadiusPacket[attributeOffset + 1] - 2))
            {
                return;
            }

            // First two bytes are attribute type and length so need to skip it
            attributeOffset += 2;
            Array.Copy(newValue, 0, RadiusPacket, attributeOffset, newValue.Length);
        }

        private void GenerateResponseAuthenticator()
        {
            if (_messageType == RadiusServerMessageType.MessageFromServer)
            {
                // Hashes the packet combined with the shared secret by
                // RadiusUtils.concatByteArrayWithString and writes the 16-byte MD5 result over
                // bytes 4 to 19, where the request authenticator sat.
                byte[] newArray = RadiusUtils.concatByteArrayWithString(RadiusPacket, SharedSecret);
                MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
                byte[] output = md5.ComputeHash(newArray);

                Array.Copy(output, 0, RadiusPacket, 4, output.Length);
                md5.Dispose();
            }
        }

        private void GenerateRequestAuthenticator()
        {
            if (_messageType == RadiusServerMessageType.MessageFromClient)
            {
                using (RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider())
                {
                    // Each of bytes 0 to 14 becomes 1 + r % 255 for a random r, giving 1 to 255 (r
                    // = 254 gives 255, r = 255 gives 1); byte 15 is not written.
                    byte[] randomByte = new byte[1];
                    for (int x = 0; x < 15; x++)
                    {
                        rng.GetBytes(randomByte);
                        _pRa[x] = Convert.ToByte(1 + randomByte[0] % 255);
                    }
                }
            }
        }

        public void SetAttribute(RequestResponseAttributeType attrType, string value)
        {
            SetAttribute((byte) attrType, value);
        }

        public void SetAttribute(byte attrType, string value)
        {
            // If the attribute already exists, remove it and add this new one
            if (AttributeExists(attrType) != -1)
            {
                RemoveAttribute(attrType);
            }

            // truncate overly long values
            value = (value.Length <= 256 ? value : value.Substring(0, 255));

            RadiusAttribute ra = new RadiusAttribute(attrType, value);

            // A Type of 0 is treated as a parse failure, and the attribute is not added.
            if (ra.Type != 0)
            {
                _pAttributeList.Add(ra);
                DebugOutput(string.Format("Adding Radius Attribute Type: {0}  ({1}) value: {2}", attrType, ra.Name, value));
            }
            else
            {
                DebugOutput(string.Format("ERROR: RadiusAttribute Type: {0} ({1}) value: {2}  could not be added - parsing error", attrType, ra.Name, value));
            }
        }

        public void SetAttribute(RequestResponseAttributeType attrType, byte[] value)
        {
            SetAttribute((byte) attrType, value);
        }

        /// <summary>
        /// Unlike the string overload, this one neither truncates nor checks Type before adding.
        /// </summary>
        public void SetAttribute(byte type, byte[] value)
        {
            // If the attribute already exists, remove it and add this new one
            if (AttributeExists(type) != -1)
            {
                RemoveAttribute(type);
            }

            RadiusAttribute ra = new RadiusAttribute(type, value);
            _pAttributeList.Add(ra);
            DebugOutput(string.Format("Adding Radius Attribute Type: {0}  ({1}) value: {2}", type, ra.Name, value));
        }

        public void RemoveAttribute(RequestResponseAttributeType attrType)
        {
            RemoveAttribute((byte) attrType);
        }

        /// <summary>
        /// Removes only the first attribute of the type and reports whether one was found; the enum
        /// overload discards that result.
        /// </summary>
        public bool RemoveAttribute(byte type)
        {
            bool attributeRemoved = false;
            DebugOutput(string.Format("Trying to remove Attribute {0} from Attribute list ... ", type));

            int position = AttributeExists(type);
            if (position != -1)
            {
                _pAttributeList.RemoveAt(position);
                attributeRemoved = true;
                DebugOutput(string.Format("  ... found Attribute at position {0} and deleted it", position));
            }
            else
            {
                DebugOutput("  ... could not find Attribute in the list - there's nothing to do");
            }

            return attributeRemoved;
        }

        public RadiusAttribute FindAttribute(RequestResponseAttributeType attrType)
        {
            return FindAttribute((byte) attrType);
        }

        /// <summary>
        /// Returns the first match in list order, or null when none exists.
        /// </summary>
        public RadiusAttribute FindAttribute(byte type)
        {
            for (int x = 0; x != _pAttributeList.Count; x++)
            {
                if (((RadiusAttribute) _pAttributeList[x]).Type == type)
                {
                    return (RadiusAttribute) _pAttributeList[x];
                }
            }

            return null;
        }

        public int AttributeExists(RequestResponseAttributeType attrType)
        {
            return AttributeExists((byte) attrType);
        }

        public int AttributeExists(byte type)
        {
            int r = -1;
            // The loop stops at the first match, so the result is the lowest index holding that
            // type, or -1.
            for (int x = 0; (x != _pAttributeList.Count && r == -1); x++)
            {
                if (((RadiusAttribute) _pAttributeList[x]).Type == type)
                {
                    r = x;
                }
            }

            return r;
        }

        private void DebugOutput(string output)
        {
            if (Debug == true)
            {
                Console.WriteLine("[DEBUG]  " + output);

                // Appends to Radius_Debug.txt in the current working directory, opening and
                // closing it for every message, after echoing the same line to the console.
                using (StreamWriter sw = new StreamWriter("Radius_Debug.txt", true))
                {
                    sw.WriteLine("[DEBUG] " + output);
                    sw.Close();
                }
            }
        }
    }
}
