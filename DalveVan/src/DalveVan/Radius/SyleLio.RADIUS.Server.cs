/*
 * Handles one received RADIUS request at a time. ProcessClientRequest copies the datagram, has
 * ParseServerRequest decode it into a RadiusMessage, applies the Message-Authenticator policy,
 * lets Business.Authenticate fill in a response, and then builds the reply and sends it back on
 * the socket. ParseServerRequest leaves its authenticator findings in three instance fields, and
 * ProcessClientRequest reads them afterwards, so parsing must come first and the checks see
 * whatever the most recent parse left. ErrorCode records why a request was dropped, and the
 * attribute helpers work on ArrayLists of RadiusAttribute.
 */
using System;
using System.Collections;
using System.Net;
using System.Net.Sockets;
using DalveVan.Radius;
using System.IO;
using System.Linq;

namespace DalveVan.Radius
{
    public class RadiusServer
    {
        /// <summary>
        /// Reset to 0 for each request; -1 empty packet, -3 under 20 bytes, -4 length field
        /// disagrees with the byte count, -6 parse exception, -2 exception while processing.
        /// </summary>
        public int ErrorCode { get; set; }
        public bool Debug { get; set; }
        /// <summary>
        /// The authenticator taken from the request, the HMAC computed over the request, and
        /// whether the two match; all are written by ParseServerRequest and read by
        /// ProcessClientRequest.
        /// </summary>
        private byte[] _messageAuthenticatorReceived = null;
        private byte[] _messageAuthenticatorCalculated = null;
        private bool _messageAuthenticatorValid = false;

        /// <summary>
        /// Returns null on every path; the reply leaves only through socket.SendTo, and a dropped
        /// request gets no reply at all.
        /// </summary>
        public RadiusMessage ProcessClientRequest(Socket socket, byte[] receiveBuffer, int length, EndPoint returnEndPoint, string secret, RadiusServerParams serverparms)
        {

            try
            {

                ErrorCode = 0;
                var receivedBytes = new byte[length];
                // Works on a copy of the first length bytes, because parsing zeroes the
                // Message-Authenticator bytes in place and the caller's buffer should stay
                // untouched.
                Array.Copy(receiveBuffer, receivedBytes, length);
                RadiusMessage serverRequest;

                if (serverparms.RadiusTrace)
                {
                    RadiusUtils.WriteTraceFile("Request packet received: " + RadiusUtils.ToHexString(receivedBytes));
                    // This HMAC covers the packet with its Message-Authenticator still in place,
                    // so it is for tracing only and is not the value compared during validation.
                    var hmacmd5 = RadiusUtils.CalculateMessageAuthenticator(secret, receivedBytes);
                    RadiusUtils.WriteTraceFile("HMACMD5 for packet: " + RadiusUtils.ToHexString(hmacmd5));
                }

                serverRequest = ParseServerRequest(receivedBytes, secret, serverparms.RadiusTrace);

                if (serverRequest == null)
                {
                    RadiusUtils.WriteTraceFile("ParseServerRequest = null");
                    return null;
                }

                if (serverparms.RadiusTrace)
                {
                    RadiusUtils.WriteTraceFile(string.Format("Request Authenticator (RA): {0} Request Authenticator (ID): {1} Attributes Count: {2}",
                        RadiusUtils.ToHexString(serverRequest.Ra), serverRequest.ClientIdentifier, serverRequest.AttributeList.Count));

                    RadiusUtils.WriteTraceFile("Attributes: ");
                    foreach (RadiusAttribute item in serverRequest.AttributeList)
                    {
                        RadiusUtils.WriteTraceFile(string.Format("Attribute Name: {0} Attribute Type: {1} Data:{2}", item.Name, item.Type, RadiusUtils.ToHexString(item.PacketData)));
                    }
                }

                //validate message authenticator
                if (serverparms.ValidateMessageAuthenticatorOption != RadiusServerParams.ValidateMessageAuthenticatorOptions.Ignore)
                {
                    if (serverparms.RadiusTrace)
                        RadiusUtils.WriteTraceFile("Validating message authenticator...");

                    // Under the Mandatory policy, a request with no Message-Authenticator
                    // attribute is dropped.
                    if (_messageAuthenticatorReceived == null && serverparms.ValidateMessageAuthenticatorOption == RadiusServerParams.ValidateMessageAuthenticatorOptions.Mandatory)
                    {
                        RadiusUtils.WriteTraceFile("Message-Authenticator attribute not present. Based on Message-Authenticator policy (MANDATORY) the transaction is invalid. Killing transaction..");
                        return null;
                    }
                    else if (_messageAuthenticatorReceived != null)
                    {


                        if (serverparms.RadiusTrace)
                        {
                            RadiusUtils.WriteTraceFile("Message-Authenticator Received: " + RadiusUtils.ToHexString(_messageAuthenticatorReceived));
                            RadiusUtils.WriteTraceFile("Message-Authenticator Calculated: " + RadiusUtils.ToHexString(_messageAuthenticatorCalculated));
                            RadiusUtils.WriteTraceFile(string.Format("Message-Authenticator Valid: {0}", _messageAuthenticatorValid));
                        }
                        // A present but mismatching authenticator is dropped under either
                        // Mandatory or Optional; only the trace text differs.
                        if (!_messageAuthenticatorValid)
                        {



                            RadiusUtils.WriteTraceFile(serverparms.ValidateMessageAuthenticatorOption == RadiusServerParams.ValidateMessageAuthenticatorOptions.Mandatory
                                ? "Message-Authenticator is invalid. Based on Message-Authenticator policy (MANDATORY) the transaction is invalid. Killing transaction.." : "Message-Authenticator is invalid. Based on Message-Authenticator policy (OPTIONAL) the transaction is invalid. Killing transaction..");

                            return null;
                        }
                    }
                    else
                    {
                        // Optional policy with no authenticator in the request: processing
                        // continues unchecked.
                        if (serverparms.RadiusTrace)
                            RadiusUtils.WriteTraceFile("Message-Authenticator attribute not provided. Based on Message-Authenticator policy (OPTIONAL) the transaction can proceed.");
                    }
                }
                else
                {
                    if (serverparms.RadiusTrace)
                        RadiusUtils.WriteTraceFile("Message-Authenticator attribute ignored. Based on Message-Authenticator policy the transaction can proceed.");
                }

                // The response carries the shared secret so it can be used when the packet is
                // built.
                var serverResponse = new RadiusMessage(RadiusMessage.RadiusServerMessageType.MessageFromServer) { SharedSecret = secret };

                var business = new Business();

                // Business decides the outcome and writes attributes into the response passed by
                // ref.
                business.Authenticate(serverRequest, ref serverResponse, serverparms);

                if (serverparms.RadiusTrace)
                {
                    RadiusUtils.WriteTraceFile(string.Format(
                        "Outbound MA check: InboundMA={0} Policy={1} SetMessageAuthenticator={2} OutboundMAExists={3}",
                        _messageAuthenticatorReceived != null, serverparms.ValidateMessageAuthenticatorOption,
                        serverparms.SetMessageAuthenticator,
                        serverResponse.AttributeExists(RadiusMessage.RequestResponseAttributeType.Message_Authenticator) != -1));
                }

                // A placeholder authenticator is added when the policy is Mandatory, or when it is
                // Optional and the request had one, and only if the response has none yet; for
                // example, Optional with no inbound authenticator adds nothing.
                if ((serverparms.ValidateMessageAuthenticatorOption == RadiusServerParams.ValidateMessageAuthenticatorOptions.Mandatory
                     || (_messageAuthenticatorReceived != null
                         && serverparms.ValidateMessageAuthenticatorOption == RadiusServerParams.ValidateMessageAuthenticatorOptions.Optional))
                    && serverResponse.AttributeExists(RadiusMessage.RequestResponseAttributeType.Message_Authenticator) == -1)
                {
                    if (serverparms.RadiusTrace)
                    {
                        RadiusUtils.WriteTraceFile("Forcing outbound Message-Authenticator per policy.");
                    }

                    // Inserted as 16 zero bytes before the byte stream is created.
                    serverResponse.SetAttribute(RadiusMessage.RequestResponseAttributeType.Message_Authenticator, new byte[16]);
                }

                // The request authenticator and identifier are passed in so the reply is built
                // against the request it answers.
                serverResponse.CreateByteStream(serverRequest.Ra, serverRequest.ClientIdentifier, secret, serverparms.RadiusTrace);

                if (serverparms.RadiusTrace)
                    RadiusUtils.WriteTraceFile("Sending Response......");


                int bytesSent = socket.SendTo(serverResponse.RadiusPacket, serverResponse.RadiusPacket.Length,
                                              SocketFlags.None, returnEndPoint);


                if (serverparms.RadiusTrace)
                    RadiusUtils.WriteTraceFile(string.Format("Sent: {0} bytes.", bytesSent));

                return null;
            }
            catch (Exception ex)
            {
                // Any exception, including a failed send, sets ErrorCode to -2 and returns null.
                RadiusUtils.WriteTraceFile("ProcessClientRequest Exception Error: " + ex.Message + " ");
                ErrorCode = -2;
                return null;
            }

        }

        /// <summary>
        /// An existing attribute of the same type is replaced, so each type appears at most once.
        /// An attribute whose Type comes out 0 after construction is treated as a parse failure
        /// and is not added.
        /// </summary>
        public void SetAttribute(ArrayList list, byte type, string value)
        {
            if (AttributeExists(list, type) != -1)
            {
                RemoveAttribute(list, type);
            }

            var attribute = new RadiusAttribute(type, value);

            if (attribute.Type != 0)
            {
                list.Add(attribute);
                DebugOutput(String.Format("Adding Radius attribute: {0} name: {1} value: {2}", type, attribute.Name, value));
            }
            else
            {
                DebugOutput(String.Format("ERROR: Adding Radius attribute: {0} name: {1} value: {2} could not be added - parsing error", type, attribute.Name, value));
            }
        }

        /// <summary>
        /// Unlike the string overload, this adds the attribute without checking its Type
        /// afterwards.
        /// </summary>
        private void SetAttribute(ArrayList list, byte type, byte[] value)
        {
            if (AttributeExists(list, type) != -1)
            {
                RemoveAttribute(list, type);
            }

            var attribute = new RadiusAttribute(type, value);
            list.Add(attribute);

            DebugOutput(String.Format("Adding Radius attribute: {0} name: {1} value: {2}", type, attribute.Name, RadiusUtils.ToHexString(value)));
        }

        /// <summary>
        /// Removes only the first attribute of the given type and reports whether one was found.
        /// </summary>
        public bool RemoveAttribute(ArrayList list, byte type)
        {
            var retVal = false;
            DebugOutput(string.Format("Trying to remove attribute: {0} from Attribute list ... ", type));

            var index = AttributeExists(list, type);

            if (index != -1)
            {
                list.RemoveAt(index);
                retVal = true;
                DebugOutput(String.Format("  ... found Attribute at position: {0} and deleted it", index));
            }
            else
            {
                DebugOutput("  ... could not find Attribute in the list - there's nothing to do");
            }

            return retVal;
        }

        /// <summary>
        /// Returns the index of the first attribute whose Type matches, or -1; the loop stops once
        /// a match is set. Every element must be a RadiusAttribute or the cast throws.
        /// </summary>
        public int AttributeExists(ArrayList list, byte type)
        {
            var retVal = -1;
            for (var i = 0; i != list.Count && retVal == -1; ++i)
            {
                if (((RadiusAttribute)list[i]).Type == type)
                {
                    retVal = i;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Returns the decoded request, or null with ErrorCode set; it also records the
        /// Message-Authenticator result in the instance fields.
        /// </summary>
        public RadiusMessage ParseServerRequest(byte[] receivedBytes, string secret, bool trace = false)
        {
            var serverRequest = new RadiusMessage(RadiusMessage.RadiusServerMessageType.MessageFromServer);

            // Cleared first so an earlier packet's authenticator result cannot carry over to this
            // one.
            _messageAuthenticatorReceived = null;
            _messageAuthenticatorCalculated = null;
            _messageAuthenticatorValid = false;

            try
            {
                var buflen = receivedBytes.Length;
                // Check for zero receive
                if (buflen == 0)
                {
                    ErrorCode = -1;
                    return null;
                }

                // Check minimal message length ( Code, Identifier, Length, Authenticator)
                if (buflen < 20)
                {
                    ErrorCode = -3;
                    return null;
                }

                short pos = 0;
                // Get message code		
                var messageCode = receivedBytes[pos];
                // Parsing the code's decimal text with Enum.Parse succeeds for any byte, including
                // values the enum does not define.
                serverRequest.RequestResponseCode = (RadiusMessage.RequestResponseType)Enum.Parse(typeof(RadiusMessage.RequestResponseType), messageCode.ToString());

                // Get identifier for current message, should be save
                pos += 1;
                serverRequest.ClientIdentifier = receivedBytes[pos];

                // Extract Authenticator
                pos += 1;
                // The length field is big-endian, so its two bytes are swapped for BitConverter;
                // for example 0x00 0x2C gives 44.
                var numBytes = BitConverter.ToInt16(new byte[] { receivedBytes[pos + 1], receivedBytes[pos] }, 0);

                pos += 2;
                serverRequest.Ra = new byte[16];
                Array.Copy(receivedBytes, pos, serverRequest.Ra, 0, 16);

                pos += 16;

                // The datagram must be exactly as long as the header says; extra or missing bytes
                // are rejected with -4.
                if (receivedBytes.Length != numBytes)
                {
                    ErrorCode = -4;
                    return null;
                }

                // Extract AttributeValuePairs
                while (pos < numBytes)
                {
                    var attributeType = receivedBytes[pos];

                    pos += 1;
                    // The length byte includes the two header bytes, so a length of 18 leaves 16
                    // data bytes. A length below 2 makes the size negative, the allocation throws,
                    // and the catch returns -6.
                    short attributeDataLen = receivedBytes[pos];
                    attributeDataLen -= 2;

                    pos += 1;
                    var data = new byte[attributeDataLen];

                    if (attributeType == (byte)RadiusMessage.RequestResponseAttributeType.Message_Authenticator)
                    {
                        //  Save the MA
                        if (trace)
                            RadiusUtils.WriteTraceFile("Setting Message-Authenticator to zeros.");

                        // The real authenticator is saved first; data is still a fresh all-zero
                        // array, so copying it back zeroes the field in the packet, and the stored
                        // attribute holds zeros.
                        _messageAuthenticatorReceived = new byte[data.Length];
                        Array.Copy(receivedBytes, pos, _messageAuthenticatorReceived, 0, data.Length);

                        //  Replace Values with zeros
                        Array.Copy(data, 0, receivedBytes, pos, data.Length);
                    }
                    else
                        Array.Copy(receivedBytes, pos, data, 0, data.Length);

                    //  Set the Attribute
                    serverRequest.SetAttribute(attributeType, data);
                    // Reading past the end of the packet throws and is reported as -6.
                    pos += attributeDataLen;
                }

                //  Set the MA values...
                if (_messageAuthenticatorReceived != null)
                {
                    if (trace)
                        RadiusUtils.WriteTraceFile("Modified packet: " + RadiusUtils.ToHexString(receivedBytes));
                    // The HMAC-MD5 over the whole packet, with its authenticator zeroed, must
                    // equal the received bytes exactly.
                    _messageAuthenticatorCalculated = RadiusUtils.CalculateMessageAuthenticator(secret, receivedBytes);
                    _messageAuthenticatorValid = _messageAuthenticatorReceived.SequenceEqual(_messageAuthenticatorCalculated);
                }

            }
            catch (Exception ex)
            {
                if (trace)
                    RadiusUtils.WriteTraceFile("ParseServerRequest Exception Error: " + ex.Message);
                // A failed parse leaves no authenticator state behind.
                _messageAuthenticatorReceived = null;
                _messageAuthenticatorCalculated = null;
                _messageAuthenticatorValid = false;
                ErrorCode = -6;
                return null;
            }

            return serverRequest;
        }

        /// <summary>
        /// Does nothing unless Debug is set; otherwise it writes to the console and appends to
        /// nRadius_Debug.txt relative to the working directory, opening the file on each call.
        /// </summary>
        private void DebugOutput(string output)
        {
            if (!Debug)
            {
                return;
            }

            Console.WriteLine("[DEBUG]  " + output);

            using (var objStreamWriter = new StreamWriter("nRadius_Debug.txt", true))
            {
                objStreamWriter.WriteLine("[DEBUG] " + output);
                objStreamWriter.Close();
            }

        }
    }
}
