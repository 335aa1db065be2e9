/*
 * Processes one RADIUS Access-Request: Authenticate decrypts the PAP password, looks the user up
 * through the MFA REST client, and checks a first factor against AD, LDAP, the MFA service or
 * another RADIUS server. It then finishes with an inline OTP, a sent code or a push, writing the
 * verdict into the caller's reply message. Challenge rounds are linked by a four-byte State
 * attribute and a static per-username session table that expires after 120 seconds. Allowed
 * second-factor methods are loaded into instance flags on each fresh request, before the policy
 * checks read them. Service-Type and custom or vendor attributes are added only on accept.
 */
using static QuariVo.Constants;
using AlteRex.FailedRequests;
using AlteRex.SessionManagement;
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using System.DirectoryServices;
using System.DirectoryServices.Protocols;
using System.Net;
using System.Threading;
using System.Security.Principal;
using System.Runtime.InteropServices;
using System.DirectoryServices.AccountManagement;
using System.Text.RegularExpressions;



namespace DalveVan.Radius
{
    /// <summary>
    /// Instances hold per-request method flags (the _allow fields). The session table, the
    /// failed-request log and its lock are static and shared by every instance and every thread
    /// that calls Authenticate. Authenticate writes its verdict into the ref reply message instead
    /// of returning it, and each of its return statements sets RequestResponseCode first.
    /// </summary>
    public class Business
    {
        
        /// <summary>
        /// Sms, Email and Voice are cast by number to the service's own delivery enum when a code
        /// is sent, and the push members are cast after a shift. GetSendAuthMethod never yields
        /// PushOtp or PushPinReset; Authenticate stores them in a session's Sm to record what the
        /// pending challenge expects. None means the typed text is treated as an OTP.
        /// </summary>
        public enum SendOtpDeliveryMethods: int
        {
            None = -1,
            Sms = 0,
            Email = 1,
            Voice = 2,
            SmsPushQuestion = 3,
            /// <summary>
            /// No member has value 4, so subtracting 3 maps SmsPushQuestion 3, PushAppQuestion 5
            /// and PushVoice 7 to 0, 2 and 4 before the cast to SendPushMessageDeliveryMethods.
            /// </summary>
            PushAppQuestion = 5,
            PushOtp = 6,
            PushVoice = 7,
            PushPinReset = 50
        }

        /// <summary>
        /// Written into the reply's State attribute. Authenticate reads back only byte index 3 of a
        /// request's State, so a client echoing _bStateSet yields state 1, while this array or a
        /// missing State yields 0.
        /// </summary>
        private readonly byte[] _bStateClear = { 0, 0, 0, 0 };
        private readonly byte[] _bStateSet = { 0, 0, 0, 1 };
        /// <summary>
        /// Big-endian four-byte integer, the same layout ConvertAttributeValue builds for Integer
        /// custom attributes. It is written as Service-Type only when no custom attribute has
        /// already supplied one.
        /// </summary>
        private readonly byte[] _bServiceTypeAdministrative = { 0, 0, 0, 6 };
        /// <summary>
        /// Sixteen zero bytes, written as the Message-Authenticator value by
        /// SetMessageAuthenticatorAttributes when configuration asks for it.
        /// </summary>
        private readonly byte[] _bMessageAuthenticator = new byte[16];


        /// <summary>
        /// Holds a list of Users session states keyed on the Radius User-Name
        /// </summary>
        private static readonly ServerSessionDictionary ServerSessionDictionary = new ServerSessionDictionary();
		/// <summary>
		/// Log of failed user lookups, passed to a new ServerRequestAnalysis on every request,
		/// which both checks it and appends to it. RequestDictionaryLock goes along with it, so
		/// every instance and thread coordinates on the one static object.
		/// </summary>
		private static readonly ServerUserRequestDictionary UserRequestDictionary = new ServerUserRequestDictionary();
		public static readonly object RequestDictionaryLock = new object();


		

		/// <summary>
		/// Method permissions for the current request. They are filled on each fresh (state 0)
		/// request after the first-factor, bypass and single-factor checks, either by
		/// SetDefaultAuthMethods from configuration or by SetDefaultAuthMethodsFromTheServer.
		/// IsOtpAuthMethodAllowed and IsSendAuthMethodAllowed read them afterwards.
		/// </summary>
		private bool _allowSms;
        private bool _allowEmail;
        private bool _allowCall;
        private bool _allowPushApp;
		private bool _allowPushSms;
		private bool _allowPushVoice;
		private bool _allowOtp;



        /// <summary>
        /// Check for old style concatenated password/otp.
        /// </summary>
        /// <param name="svc"></param>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="otpLength"></param>
        /// <returns>Return OTP of correct length when password verified; otherwise string.Empty.</returns>
        public string CheckOldStylePassword(QuariVo.AuthServerRestApi svc, string username, string password, int otpLength)
        {
            // Guard so the Substring calls below get a non-negative password length. A password
            // exactly otpLength long still passes and is validated as an empty password part.
            if (password.Length < otpLength)
            {
				//Cannot have otp if password is not at least otpLength otherwise.
				return string.Empty;
            }

            // Splits off the trailing otpLength characters. For example, 'secret123456' with
            // otpLength 6 gives pwLen 6, password 'secret' and OTP '123456'; the second Substring
            // length works out to otpLength.
            int pwLen = password.Length - otpLength;
            string strPw = password.Substring(0, pwLen);
            string strOtp = password.Substring(pwLen,  password.Length - pwLen);

            string sessionToken;
            QuariVo.Constants.AdminRoleEnum role;
            // Only the leading part is checked against the MFA service. The trailing characters
            // are not validated here; the caller later puts them through the 6 to 10 length check
            // and ValidateOtp.
            bool validUser = svc.ValidateUser(username, strPw, out sessionToken,out role);
            if (!validUser)
			{
				// An empty return is the failure signal the caller tests with IsNullOrEmpty, both
				// for a failed validation and for a password that is too short.
				strOtp = string.Empty;
			
			}
            return strOtp;
        }


        /// <summary>
        /// Handles optional additional vendor attribute 26 computations / additions.
        /// </summary>
        /// <param name="serverparms"></param>
        /// <param name="rmout"></param>
        public void SetAdditionalAttributes(RadiusServerParams serverparms,
            ref RadiusMessage rmout)
        {
            // Custom attributes are processed first so their result can suppress the default
            // Service-Type below; attributes are only added here, never removed.
            bool serviceTypeSetByCustom = false;

            // A null or empty list skips custom processing entirely, leaving
            // serviceTypeSetByCustom false so the default Service-Type can still apply.
            if (serverparms.CustomAttributes != null && serverparms.CustomAttributes.Count > 0)
            {
                serviceTypeSetByCustom = SetCustomAttributes(serverparms, ref rmout);
            }

            // When a custom Service-Type exists and this flag is also on, the custom value wins
            // and the default is only traced.
            if (serverparms.SendServiceTypeAdministrativeStateOnAccessAccept)
            {
                if (serviceTypeSetByCustom)
                {
                    if (serverparms.RadiusTrace)
                    {
                        RadiusUtils.WriteTraceFile("Service-Type already defined in CustomAttributes - skipping default Service-Type (Administrative)");
                    }
                }
                else
                {
                    if (serverparms.RadiusTrace)
                    {
                        RadiusUtils.WriteTraceFile("Setting Additional Attributes - Service-Type (Administrative)");
                    }
                    rmout.SetAttribute(RadiusMessage.RequestResponseAttributeType.Service_Type, _bServiceTypeAdministrative);
                }
            }
        }

        /// <summary>
        /// Processes custom attributes from configuration. Skips attributes already controlled by internal logic.
        /// </summary>
        private bool SetCustomAttributes(RadiusServerParams serverparms,
            ref RadiusMessage rmout)
        {
            // Each attribute is handled in its own try, so a bad value drops only that attribute.
            // The loop carries on, and the method still reports whether a Service-Type was
            // applied.
            bool serviceTypeSetByCustom = false;

            foreach (var attr in serverparms.CustomAttributes)
            {
                try
                {
                    // Handle vendor-specific attributes wrapped in type 26 FIRST,
                    // even if the outer type is internal-only (e.g. 26).
                    // Vendor attributes should always be added independently of internal attributes.
                    if (!attr.IsVendorSpecific && CustomRadiusAttribute.IsInternalOnlyType(attr.Type))
                    {
                        if (serverparms.RadiusTrace)
                        {
                            RadiusUtils.WriteTraceFile(string.Format(
                                "Skipping internal-only attribute: type={0} name={1} - this attribute is managed internally and cannot be set as a custom attribute",
                                attr.Type, attr.Name));
                        }
                        continue;
                    }

                    // Conversion runs before the Service-Type flag is set. A Service-Type whose
                    // value fails to convert therefore throws to the catch with the flag still
                    // false, and SetAdditionalAttributes falls back to the default Service-Type.
                    byte[] attrValue = ConvertAttributeValue(attr);

                    // Check if this attribute would override Service-Type
                    if (!attr.IsVendorSpecific && attr.Type == (byte)RadiusMessage.RequestResponseAttributeType.Service_Type)
                    {
                        serviceTypeSetByCustom = true;
                    }

                    if (attr.IsVendorSpecific)
                    {
                        // Vendor attributes are appended directly to AttributeList, so several
                        // Vendor-Specific (type 26) entries can sit in one reply, while plain
                        // attributes go through SetAttribute instead.
                        byte[] vendorAttr = BuildVendorSpecificAttribute(attr, attrValue);
                        rmout.AttributeList.Add(new RadiusAttribute((byte)RadiusMessage.RequestResponseAttributeType.Vendor_Specific, vendorAttr));
                        if (serverparms.RadiusTrace)
                        {
                            RadiusUtils.WriteTraceFile(string.Format(
                                "Adding Vendor Attribute: vendorId={0} vendorType={1} name={2} value={3}",
                                attr.VendorId, attr.VendorType, attr.Name, attr.Value));
                        }
                    }
                    else
                    {
                        rmout.SetAttribute(attr.Type, attrValue);
                        if (serverparms.RadiusTrace)
                        {
                            RadiusUtils.WriteTraceFile(string.Format(
                                "Adding Custom Attribute: type={0} name={1} value={2}",
                                attr.Type, attr.Name, attr.Value));
                        }
                    }
                }
                catch (Exception ex)
                {
                    if (serverparms.RadiusTrace)
                    {
                        RadiusUtils.WriteTraceFile("Error adding custom attribute " + attr.Name + ": " + ex.Message);
                    }
                }
            }

            return serviceTypeSetByCustom;
        }

        /// <summary>
        /// Converts attribute value string to byte array based on data type.
        /// </summary>
        private byte[] ConvertAttributeValue(CustomRadiusAttribute attr)
        {
            // Integer values become four big-endian bytes. For example, '6' parses to uint 6,
            // GetBytes gives 06 00 00 00 on a little-endian host, and the reverse yields 00 00 00
            // 06. Negative or non-numeric text fails TryParse and throws.
            switch (attr.DataType)
            {
                case CustomRadiusAttribute.AttributeDataType.Integer:
                    uint intVal;
                    if (uint.TryParse(attr.Value, out intVal))
                    {
                        byte[] intBytes = BitConverter.GetBytes(intVal);
                        if (BitConverter.IsLittleEndian)
                            Array.Reverse(intBytes);
                        return intBytes;
                    }
                    throw new ArgumentException("Invalid integer value: " + attr.Value);

                // IPAddress.Parse throws on malformed text. The byte count follows the parsed
                // address family: four for an IPv4 address.
                case CustomRadiusAttribute.AttributeDataType.IPv4:
                    return System.Net.IPAddress.Parse(attr.Value).GetAddressBytes();

                case CustomRadiusAttribute.AttributeDataType.Octets:
                    return HexStringToBytes(attr.Value);

                // Unknown data types fall through to String and are encoded as ASCII.
                case CustomRadiusAttribute.AttributeDataType.String:
                default:
                    return System.Text.Encoding.ASCII.GetBytes(attr.Value);
            }
        }

        /// <summary>
        /// Builds a vendor-specific attribute (Type 26) with vendor Id, vendor type, and value.
        /// Structure: [VendorId (4 bytes)][VendorType (1 byte)][VendorLength (1 byte)][Value (n bytes)]
        /// </summary>
        private byte[] BuildVendorSpecificAttribute(CustomRadiusAttribute attr, byte[] valueBytes)
        {
            // Example: VendorId 0x00010203, VendorType 4 and a 3-byte value give vendorLength 5
            // and a 9-byte array 00 01 02 03 04 05, followed by the value bytes.
            byte vendorLength = (byte)(2 + valueBytes.Length); // VendorType + VendorLength + Value
            byte[] vendorAttr = new byte[6 + valueBytes.Length];

            // VendorId is written most significant byte first (network order) by shifting and
            // masking each byte.
            vendorAttr[0] = (byte)((attr.VendorId >> 24) & 0xFF);
            vendorAttr[1] = (byte)((attr.VendorId >> 16) & 0xFF);
            vendorAttr[2] = (byte)((attr.VendorId >> 8) & 0xFF);
            vendorAttr[3] = (byte)(attr.VendorId & 0xFF);
            vendorAttr[4] = attr.VendorType;
            vendorAttr[5] = vendorLength;

            Array.Copy(valueBytes, 0, vendorAttr, 6, valueBytes.Length);
            return vendorAttr;
        }

        /// <summary>
        /// Two hex characters make one output byte, and separators are stripped first: '0A-1B 2C'
        /// becomes '0A1B2C' and then three bytes. Convert.ToByte with base 16 throws
        /// FormatException on a non-hex pair, which SetCustomAttributes catches.
        /// </summary>
        private byte[] HexStringToBytes(string hex)
        {
            // Remove any spaces or dashes
            hex = hex.Replace(" ", "").Replace("-", "");

            byte[] bytes = new byte[hex.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = Convert.ToByte(hex.Substring(i * 2, 2), 16);
            }
            return bytes;
        }

        /// <summary>
        /// Set message authenticate from attribute in requests to allow caller validate it.
        /// Zeroes used if specified.
        /// </summary>
        public void SetMessageAuthenticatorAttributes(RadiusServerParams serverparms,
           ref RadiusMessage rmout)
        {
            // Controlled purely by configuration; when it is off, no Message-Authenticator is
            // added to the reply.
            if (!serverparms.SetMessageAuthenticator)
            {
                return;
            }

            if (serverparms.RadiusTrace)
            {
                RadiusUtils.WriteTraceFile("Setting Additional Attributes - Message-Authenticator zeros");
            }
            rmout.SetAttribute(RadiusMessage.RequestResponseAttributeType.Message_Authenticator, _bMessageAuthenticator);
        }


        //Business Logic Method (Called From a Thread)
        public void Authenticate(RadiusMessage packet,
            ref RadiusMessage rmout,
            RadiusServerParams serverparms)
		{

			// The steps run strictly in order: echo Proxy-State, check configuration, read
			// User-Name and password, look the user up, then branch on the State byte. State 0
			// starts a login (first factor, then bypass, single factor, push, sent code or inline
			// OTP). State 1 answers a challenge recorded in the session table.
			if (serverparms.RadiusTrace)
			{
				RadiusUtils.WriteTraceFile(string.Format("Proxy Entry----ID={0} Tracing={1}", packet.ClientIdentifier,serverparms.RadiusTrace));
			}

            //Get the source proxy state and return it as AVP#33....
            RadiusAttribute attrProxy = packet.FindAttribute(RadiusMessage.RequestResponseAttributeType.Proxy_State);
            // Proxy-State is copied back before any reject, so even the earliest rejects return it
            // unchanged to the proxy that added it.
            if (attrProxy != null)
            {
                if (serverparms.RadiusTrace)
                {
                    RadiusUtils.WriteTraceFile("Proxy-State is present");  
                }
                rmout.SetAttribute(RadiusMessage.RequestResponseAttributeType.Proxy_State, attrProxy.PacketData);
            }
            else
            {
                if (serverparms.RadiusTrace)
                {
                     RadiusUtils.WriteTraceFile("Proxy-State is NOT present");  
                }
            }

            //Check if MFA API Endpoint in radiusServerParams is null
            if (string.IsNullOrEmpty(serverparms.SyleLioEndPoint))
            {
                string msg = RadiusUtils.getSystemMessage("RADAPI_REPLY_NO_PROXY_ENDPOINT");
                rmout.SetAttribute(RadiusMessage.RequestResponseAttributeType.Reply_Message, msg);
                
                if (serverparms.RadiusTrace)
                {
                    RadiusUtils.WriteTraceFile(msg); 
				    RadiusUtils.WriteTraceFile("Returning Radius AccessReject");  
                }
                rmout.RequestResponseCode = RadiusMessage.RequestResponseType.AccessReject;
                return;
            }

            //Check if MFA LoginName radiusServerParams is null
            if (string.IsNullOrEmpty(serverparms.LoginName))
            {
                //Have a Login Name Error
                string msg = RadiusUtils.getSystemMessage("RADAPI_REPLY_NO_LOGIN_NAME");
                rmout.SetAttribute(RadiusMessage.RequestResponseAttributeType.Reply_Message, msg);
                rmout.RequestResponseCode = RadiusMessage.RequestResponseType.AccessReject;
                if (serverparms.RadiusTrace)
                {
                    RadiusUtils.WriteTraceFile(msg);
                    RadiusUtils.WriteTraceFile("Returning Radius AccessReject");
                }
                return;
            }

            //Check if MFA LoginPw radiusServerParams is null
            if (string.IsNullOrEmpty(serverparms.LoginPw))
            {
                //Have a Login Password Error
                string msg = RadiusUtils.getSystemMessage("RADAPI_REPLY_NO_LOGIN_PW");
                rmout.SetAttribute(RadiusMessage.RequestResponseAttributeType.Reply_Message, msg);
                if (serverparms.RadiusTrace)
                {
                    RadiusUtils.WriteTraceFile(msg);
                    RadiusUtils.WriteTraceFile("Returning Radius AccessReject");
                }
                rmout.RequestResponseCode = RadiusMessage.RequestResponseType.AccessReject;
                return;
            }
            
			if (serverparms.RadiusTrace)
			{
				// The key is traced through MaskField, with half its length as the second
				// argument.
				RadiusUtils.WriteTraceFile("Setting to Endpoint " + serverparms.SyleLioEndPoint + 
								".... LoginName " + serverparms.LoginName + " LoginKey " + 
								RadiusUtils.MaskField(serverparms.LoginPw,  serverparms.LoginPw.Length/2, '*'));
			}

            //Get a Authentication Svc Object.....
            QuariVo.AuthServerRestApi svc = new QuariVo.AuthServerRestApi(serverparms.LoginName,
                    serverparms.LoginPw, serverparms.SyleLioEndPoint,false);

            //Check that User-Name Attribute exists...
            RadiusAttribute attr = packet.FindAttribute(RadiusMessage.RequestResponseAttributeType.User_Name);
			if (serverparms.RadiusTrace)
			{
				RadiusUtils.WriteTraceFile("BU Check...");
			}
			
			// Set before the User-Name check, so this reply and every later one carry the
			// Message-Authenticator when configured; the earlier configuration rejects do not.
			SetMessageAuthenticatorAttributes(serverparms, ref rmout);

            // A missing attribute and a zero-length one are both treated as no user name.
            bool bNoUserNameGiven = attr == null;
			if (!bNoUserNameGiven && attr.PacketData.Length == 0)
			{
				bNoUserNameGiven = true; 
			}
			if (serverparms.RadiusTrace)
			{
				RadiusUtils.WriteTraceFile("BU Check1...");
			}
			if (bNoUserNameGiven)
            {
                //Have a User Name Error
                string msg = RadiusUtils.getSystemMessage("RADAPI_REPLY_NO_USER_NAME");
                rmout.SetAttribute(RadiusMessage.RequestResponseAttributeType.Reply_Message, msg); 
                rmout.RequestResponseCode = RadiusMessage.RequestResponseType.AccessReject;
                if (serverparms.RadiusTrace)
                {
                    RadiusUtils.WriteTraceFile(msg);
                    RadiusUtils.WriteTraceFile("Returning Radius AccessReject");
                }
                return;
			}
			



			//Process INBOUND User Name from the RadiusServer..
			string curUserName = RadiusUtils.ByteArrayToString(attr.PacketData);
			
			//-----

			if (serverparms.RadiusTrace)
			{
			    RadiusUtils.WriteTraceFile("Processing user. username=" + curUserName);
			}


			// '.' stands for no domain. It stays unless SplitDomain yields one, and the AD branch
			// may later replace it with AdLocalDomain.
			string domain = ".";
			string username = curUserName;
            string userOnly = "";


            // Splitting happens unless UPNs are used with a non-AD directory type. username is
            // reduced to the bare name only when RadiusUseUpn is off. With AD or AdLdap and UPN
            // on, the full name stays the lookup key while userOnly still feeds the directory
            // bind. With UPN on and any other type, userOnly stays empty.
            if ((!serverparms.RadiusUseUpn) || (serverparms.DirAuthType == RadiusServerParams.DirectoryAuthenticationType.Ad) ||
                (serverparms.DirAuthType == RadiusServerParams.DirectoryAuthenticationType.AdLdap))
            {
                //Client desires username to be split and/or to use AD/LDAP. 
                //Warn if this looks like a multi-domain/forest config with possible username conflicts. username=user1 does not mean the same thing as username=domain1\user1.
                if (curUserName.Contains("@") || curUserName.Contains(@"\"))
                {
                    RadiusUtils.WriteTraceFile("Warning: Username contains domain separators (@ or \\) which could be a problem. username =" + curUserName);   
                }
                //-----

                RadiusUtils.SplitDomain(curUserName, out domain, out userOnly);
                // An empty domain from SplitDomain is turned back into '.', so the later
                // domain.Equals(".") tests behave the same as for a name with no separator.
                if (string.IsNullOrEmpty(domain))
                {
                    domain = ".";
                }

                if (serverparms.RadiusTrace)
                {
                    RadiusUtils.WriteTraceFile("Processing username Domain =" + domain + " Username=" + userOnly);
                }
                if (!serverparms.RadiusUseUpn)
                {
                    username = userOnly;
                }
            }
            else
            {
                if (serverparms.RadiusTrace)
                {
                    RadiusUtils.WriteTraceFile("Using Upn as username=" + username);
                }
            }
			
			//Process a password
            RadiusAttribute attrPw = packet.FindAttribute(RadiusMessage.RequestResponseAttributeType.User_Password);
            if (serverparms.RadiusTrace)
            {
                RadiusUtils.WriteTraceFile("Processing password.");
            }
            bool userPasswordNotGiven = false;
            if (null == attrPw)
            {
                // The missing-password notes are traced even with RadiusTrace off.
                RadiusUtils.WriteTraceFile("No Password received. attrPw == null"); 
				userPasswordNotGiven = true; 
            }
			else if (attrPw.PacketData.Length == 0)
			{
				RadiusUtils.WriteTraceFile("No Password received. attrPw.PacketData.Length == 0"); 
				userPasswordNotGiven = true; 
			}

			if (serverparms.RadiusTrace)
			{
				RadiusUtils.WriteTraceFile("Validating Password...");
			}

			//RD gateway authentication: skip password validation entirely
			if (userPasswordNotGiven && serverparms.DirAuthType != RadiusServerParams.DirectoryAuthenticationType.None && !serverparms.RdGatewayMode)
			{
				//Have a User password Error
				if (serverparms.RadiusTrace)
				{
					RadiusUtils.WriteTraceFile(RadiusUtils.getSystemMessage("RADAPI_REPLY_NO_USER_PASSWORD"));
				}
				string msg = RadiusUtils.getSystemMessage("RADAPI_REPLY_NO_USER_PASSWORD");
				rmout.SetAttribute(RadiusMessage.RequestResponseAttributeType.Reply_Message, msg); 
				rmout.RequestResponseCode = RadiusMessage.RequestResponseType.AccessReject;
                if (serverparms.RadiusTrace)
                {
                    RadiusUtils.WriteTraceFile(msg);
                    RadiusUtils.WriteTraceFile("Returning Radius AccessReject");
                }
                return;
			}

			// PAP decryption uses the shared secret and the request authenticator (packet.Ra). A
			// missing password becomes the empty string, so the splitting below never sees null.
			string inPw =  attrPw != null && attrPw.PacketData != null && attrPw.PacketData.Length > 0 ? 
								RadiusCrypto.DecryptPAP_PW(attrPw.PacketData, rmout.SharedSecret, packet.Ra) : string.Empty;

			// Only trailing whitespace is removed; leading spaces and inner commas stay.
			inPw = inPw.TrimEnd();
			if (serverparms.RadiusTrace)
			{
				RadiusUtils.WriteTraceFile("Password=" + RadiusUtils.MaskField(inPw, 2, '*'));
			}



			
            //PAP authentication request arrived.....Format is pw,otp or pw or otp...
            int idxOfSeparator = inPw.IndexOf(',');

            string password = inPw;
            string otp = string.Empty;
            if (idxOfSeparator != -1)
            {
                password = inPw.Substring(0, idxOfSeparator);
                otp = inPw.Substring(idxOfSeparator + 1, inPw.Length - idxOfSeparator - 1);
            }

            short state = 0;

            // Only the fourth byte of a State at least four bytes long is read, matching the
            // layout of _bStateSet. A shorter or missing State leaves state at 0, which is treated
            // as a new login.
            RadiusAttribute attrState = packet.FindAttribute(RadiusMessage.RequestResponseAttributeType.State);
            if (attrState != null && attrState.PacketData.Length >= 4)
            {
                state = attrState.PacketData[3];
            }

            if (serverparms.RadiusTrace)
            {
                RadiusUtils.WriteTraceFile(string.Format("State:{0}", state));
            }


            bool bUserHasNoDevices = false; //MUST BE SET TO A COMPUTED VALUE BELOW....


            //Issue queries to the MFA API Server
            try
            {

				if (serverparms.RadiusTrace)
				{
					RadiusUtils.WriteTraceFile("Finding user:" + username + " ");  
				}

				//-----

				ServerRequestAnalysis reqAnalysis = new ServerRequestAnalysis(
					UserRequestDictionary,
					serverparms, //Request RadiusServerParams
					new AlteRex.FailedRequests.ServerRequestAnalysisPolicy[] { }, //Policy - we can add typical policy in the future to this array to allow additional multi-rule analysis...
					RequestDictionaryLock);

				QuariVo.User u;
				bool pinResetMode;
				bool byPassMfa;

				try
				{
					// The local policy check runs before FindUser, so a username the analysis
					// scores as Reject never reaches the MFA service.
					if (serverparms.EnforceLocalPolicies)
					{
						if (serverparms.RadiusTrace)
						{
							RadiusUtils.WriteTraceFile(string.Format("User request dictionary entries: {0}.", UserRequestDictionary.Count));
						}

						if (reqAnalysis.CheckAuthenticationRequestPolicy(
							username,
							ServerRequestAnalysis.RequestType.FindUser,
							QuariVo.Constants.AuditResultCode.InvalidPartnerUserLogin,
							serverparms.RadiusTrace)
						== ServerRequestAnalysis.RequestScoring.Reject)
						{
							// %1 in the system message is replaced by the username before it is
							// sent and traced.
							string msg = RadiusUtils.getSystemMessage("RADAPI_REPLY_LOCAL_POLICY_VIOLATION").Replace("%1", username);
							rmout.SetAttribute(RadiusMessage.RequestResponseAttributeType.Reply_Message, msg);
							RadiusUtils.WriteTraceFile(msg);
							RadiusUtils.WriteTraceFile("Returning Radius AccessReject");
							rmout.RequestResponseCode = RadiusMessage.RequestResponseType.AccessReject;
							return;
						}
					}


					// A null result and an exception (caught below) both end in the same 'no user'
					// reject.
					u = svc.FindUser(username, false);
	                if (null == u)
	                {
	                    RadiusUtils.WriteTraceFile(
	                        string.Format("Find User (find_user) - returned null - user:{0} ErrorCode:{1} ErrorMsg:{2}",
	                         username, svc.ErrorCode, GetHelpfulMessage(svc))); 


						// Only lookups failing with InvalidPartnerUserLogin are logged, and only
						// when local policies are enforced. They go into the same dictionary that
						// CheckAuthenticationRequestPolicy consults above for later requests.
						if (serverparms.EnforceLocalPolicies && svc.ErrorCode == (int)QuariVo.Constants.AuditResultCode.InvalidPartnerUserLogin)
						{
							if (serverparms.RadiusTrace)
							{
								RadiusUtils.WriteTraceFile("Adding user " + username + " to user failed request log.");
							}

							reqAnalysis.LogUserAuthenticationRequest(
								username,
								ServerRequestAnalysis.RequestType.FindUser,
								QuariVo.Constants.AuditResultCode.InvalidPartnerUserLogin,
								serverparms.RadiusTrace);
						}


						string msg = RadiusUtils.getSystemMessage("RADAPI_REPLY_NO_USER_FOR_CLIENT");
	                    rmout.SetAttribute(RadiusMessage.RequestResponseAttributeType.Reply_Message, msg);
						RadiusUtils.WriteTraceFile("Returning Radius AccessReject");
						rmout.RequestResponseCode = RadiusMessage.RequestResponseType.AccessReject;
						return;
					}

					// Both flags come from the found user and steer the state 0 path.
					// PasswordReset sends MFA-service users into the PIN reset challenge;
					// BypassMFA accepts once the first factor has passed.
					pinResetMode = u.PasswordReset;
	                byPassMfa = u.BypassMFA;

	                if (serverparms.RadiusTrace)
	                {
	                    RadiusUtils.WriteTraceFile(
	                    string.Format("Find User (find_user) - user:{0} - ErrorCode:{1} ErrorMsg:{2} PinResetMode:{3} byPassMfa:{4}",
	                     username, svc.ErrorCode, GetHelpfulMessage(svc), pinResetMode,byPassMfa)); 
	                }


					// A non-null user can still carry an error code, and PinResetMode counts as
					// success. Any other code rejects, except that with AllowSingleFactor and
					// InvalidPartnerUserLogin under AdLdap or None, the user is marked as having
					// no devices and processing continues.
					if (svc.ErrorCode != 0 && svc.ErrorCode != (int)AuditResultCode.PinResetMode)
	                {
	                    //9122 Password Reset In Progress....Other Cases should be processed normally....
	                    if (serverparms.RadiusTrace)
	                    {
	                        RadiusUtils.WriteTraceFile(
	                        string.Format("Find User {0} - ErrorCode:{1} ErrorMsg:{2}",
	                         username, svc.ErrorCode, GetHelpfulMessage(svc)));    
	                    }

	                    if (serverparms.DirAuthType == 
	                        RadiusServerParams.DirectoryAuthenticationType.AdLdap ||
	                        serverparms.DirAuthType == RadiusServerParams.DirectoryAuthenticationType.None)
	                    {
	                        if (serverparms.AllowSingleFactor &&
	                            svc.ErrorCode == (int)QuariVo.Constants.AuditResultCode.InvalidPartnerUserLogin)
	                        {
	                            bUserHasNoDevices = true;
							}
						}

						if (!bUserHasNoDevices)
						{
							// Unlike the null-user reject above, this reply appends the service's
							// raw ErrorMsg to the system message.
							string msg = RadiusUtils.getSystemMessage("RADAPI_REPLY_NO_USER_FOR_CLIENT")
		                        + svc.ErrorMsg;
		                    rmout.SetAttribute(RadiusMessage.RequestResponseAttributeType.Reply_Message, msg);
		                    if (serverparms.RadiusTrace)
		                    {
		                        RadiusUtils.WriteTraceFile(msg);
		                        RadiusUtils.WriteTraceFile("Returning Radius AccessReject");
		                    }
		                    rmout.RequestResponseCode = RadiusMessage.RequestResponseType.AccessReject;
		                    return;
						}
	                }
	            }
	            catch (Exception e)
	            {
	                // An exception during the policy check or FindUser rejects with the same
	                // no-user message as a null result.
	                string msg = RadiusUtils.getSystemMessage("RADAPI_REPLY_NO_USER_FOR_CLIENT");
	                rmout.SetAttribute(RadiusMessage.RequestResponseAttributeType.Reply_Message, msg);
	                if (serverparms.RadiusTrace)
	                {
	                    RadiusUtils.WriteTraceFile(msg + e.Message);
	                    RadiusUtils.WriteTraceFile("Returning Radius AccessReject");
	                }
	                rmout.RequestResponseCode = RadiusMessage.RequestResponseType.AccessReject;
	                return;
	            }
	            //Has this username got at least one device???????? If not then automatically authenticate if adldap/none....
	            if (serverparms.DirAuthType == RadiusServerParams.DirectoryAuthenticationType.None &
	                bUserHasNoDevices)
	            {
					string msg = RadiusUtils.getSystemMessage("RADAPI_REPLY_NO_USER_OTP_DEVICE");
	                rmout.SetAttribute(RadiusMessage.RequestResponseAttributeType.Reply_Message, msg); 
	                if (serverparms.RadiusTrace)
	                {
	                    RadiusUtils.WriteTraceFile(msg);
	                    RadiusUtils.WriteTraceFile("Returning Radius AccessReject");
	                }
	                rmout.RequestResponseCode = RadiusMessage.RequestResponseType.AccessReject;
	                return;
	            }

	            //Evaluate whether the user has zero devices or 1 or more devices...
	            if (u.Devices == null)
	            {
	                //This might occur if there's a bad connection to the agency server<->MFA server...
	                u.Devices = new QuariVo.Device[] { };
	                bUserHasNoDevices = true;
	            }
	            else if (u.Devices.Length == 0)
	            {
	                bUserHasNoDevices = true;
	            }
	            if (serverparms.RadiusTrace)
	            {
	                RadiusUtils.WriteTraceFile(
	                    string.Format("{0} tokens defined", u.Devices.Length));    
	            }

				//-----
				////Did we send an OTP Challenge previously???????

				if (serverparms.RadiusTrace)
				{
					RadiusUtils.WriteTraceFile(
					string.Format("Entries {0}",  ServerSessionDictionary.Count));  
				}


				ServerUserSessionState userSess;
	            try
	            {
	                // Any exception from the lookup, such as there being no entry for this name,
	                // is treated as no session.
	                userSess = ServerSessionDictionary[username];
	            }
	            catch (Exception e)
	            {
	                if (serverparms.RadiusTrace)
	                {
	                    RadiusUtils.WriteTraceFile("Session State for:" + username + ". Returned: " + e.Message +
	                        ". Re-setting State");
	                }
	                userSess = null; 
	            }

	            //Client is indicating a password reset but they are sending a second request without a challenge...
	            if (state == 1 && userSess == null)
	            {
	                if (serverparms.RadiusTrace)
	                {
	                    RadiusUtils.WriteTraceFile("State not 0 and no entry for:" + username + ". Re-setting State");
	                }
	                rmout.SetAttribute(RadiusMessage.RequestResponseAttributeType.State, _bStateClear);
	                state = 0; //Force a view into the users state....
	            }


	            //Timeout Processing is 2 minutes
	            if (userSess != null)
	            {
	                // Uses local DateTime.Now against LastLoginAttempt, which was stored when the
	                // challenge was issued. The int cast truncates, so 120.9 seconds still counts
	                // as live while 121 expires the session.
	                DateTime now = DateTime.Now;
	                TimeSpan elapsed = now.Subtract(userSess.LastLoginAttempt);

	                if (serverparms.RadiusTrace)
	                {
	                    RadiusUtils.WriteTraceFile(string.Format("Elapsed Time {0}", elapsed.TotalSeconds));  
	                }

	                if (((int)elapsed.TotalSeconds) > 120)
	                {
	                    if (serverparms.RadiusTrace)
	                    {
	                        RadiusUtils.WriteTraceFile(string.Format("Time Expired {0} seconds", elapsed.TotalSeconds));
	                    }

	                    state = 0; //Force a view into the users state....
	                    try
	                    {
	                        // The expired entry is removed and state forced to 0, so a late answer
	                        // to the challenge is processed as a brand-new login using whatever
	                        // text it carries.
	                        ServerSessionDictionary.Remove(username);
	                    }
	                    catch (Exception)
	                    {
	                    }
	                }
	            }
				//-----
				//ACCESS REQUEST to get otp...
				if (state == 0)
				{
					// State 0 marks a fresh login. Every branch inside ends with a return, so the
					// shared accept code after the try block is reached only from the challenge
					// branch.
					string msg;
					string reqToken;

	                if (serverparms.RadiusTrace)
	                {
	                    RadiusUtils.WriteTraceFile("Processing ACCESS-REQUEST - Validate first factor"); 
	                }



					if (serverparms.RdGatewayMode)
					{
						//RD Gateway mode: skip AD/SP password validation entirely.
						//The password may be empty (NPS sends no password for OAuth providers).
						//We always trigger an out-of-band push and let the RD Gateway decide access.
						if (serverparms.RadiusTrace)
						{
							RadiusUtils.WriteTraceFile("RD Gateway mode enabled: skipping first factor (password) validation and ignoring DirAuthType. An out-of-band push will be sent.");
						}

	                }
	                else
	                {
	                //First make sure they've authenticated if AD....otherwise continue on...
	                switch (serverparms.DirAuthType)
	                {
	                    //------
						case RadiusServerParams.DirectoryAuthenticationType.AdLdap:
							//Authenticate using LDAP Authorization.........
							if (string.IsNullOrEmpty(serverparms.AdLocalDomain))
							{
								// AdLdap needs AdLocalDomain as the LDAP server to bind against;
								// without it, every AdLdap login is rejected.
								msg = RadiusUtils.getSystemMessage("RADAPI_REPLY_INVALID_DOMAIN");
								rmout.SetAttribute(RadiusMessage.RequestResponseAttributeType.Reply_Message, msg);
								if (serverparms.RadiusTrace)
								{
									RadiusUtils.WriteTraceFile("No ADDomainSpecified");
									RadiusUtils.WriteTraceFile("Returning Radius AccessReject");
								}
								rmout.RequestResponseCode = RadiusMessage.RequestResponseType.AccessReject;
								return;
							}
							else
							{
								// The bind uses the bare userOnly and the password split from the
								// comma form. A failed bind rejects; a successful one falls
								// through to the MFA checks below.
								if (!AuthenticateLdapUser(serverparms.AdLocalDomain, userOnly, password, out reqToken, serverparms.RadiusTrace))
								{
									if (serverparms.RadiusTrace)
									{
										RadiusUtils.WriteTraceFile("Returning Radius AccessReject");
									}
									msg = RadiusUtils.getSystemMessage("RADAPI_REPLY_INVALID_PASSWORD");
									rmout.SetAttribute(RadiusMessage.RequestResponseAttributeType.Reply_Message, msg);
									rmout.RequestResponseCode = RadiusMessage.RequestResponseType.AccessReject;
									return;
								}
							}
							break;
						//------
						case RadiusServerParams.DirectoryAuthenticationType.Ad:
							//Authenticate using .NET DomainAuthentication Service.........
							if (string.IsNullOrEmpty(serverparms.AdLocalDomain))
							{

								// Without AdLocalDomain, the domain parsed from the user name (or
								// '.' when none was given) is passed straight to
								// DomainAuthentication.
								if (domain.Equals("."))
								{
									//Nothing we can do ... local account db will be used... probably not what you want...
									if (serverparms.RadiusTrace)
									{
										RadiusUtils.WriteTraceFile("AD Authentication: No default domain specified in local agent configuration file. Local account database will be used. Probably not what you want.");
	                                }
								}
								else
								{
									//Configuration does not specify a domain. We will use the domain passed by VPN client...
									if (serverparms.RadiusTrace)
									{
										RadiusUtils.WriteTraceFile("AD Authentication: No default domain specified in local agent configuration file. Domain " + domain + " passed as part of username will be used.");
	                                }
	                            }



	                        }
							else
							{
								//Configuration does specify a domain. We will use the domain passed by VPN client...

								if (!domain.Equals("."))
	                            {
	                                //We'd really like the virtual domain to not be specified in the username & let this server configuration value be used...
	                                if (serverparms.RadiusTrace)
	                                {
	                                    RadiusUtils.WriteTraceFile("AD Authentication: Potential conflict. VPN username domain: " + domain + " with configuration domain: " + serverparms.AdLocalDomain + ". Using " + domain + ".");
	                                }
	                            }
								else
								{
									// The configured domain is used only when the user typed none;
									// a domain typed in the user name always takes precedence.
									domain = serverparms.AdLocalDomain;
									if (serverparms.RadiusTrace)
									{
										RadiusUtils.WriteTraceFile("AD Authentication: Configuration domain " + serverparms.AdLocalDomain+ " will be used.");
									}
								
								}
							}


							//Server AD configuration could cause these behaviors (no group membership required):
							//
							//	dom name specified in filter AND default domain not specified
							//	NO dom name specified in filter AND default domain specified
							//	dom name specified in filter AND default domain specified and match
							//


							//Server config could require membership so check any client specified domain against that....
							if (serverparms.RadiusTrace)
							{
								RadiusUtils.WriteTraceFile(
								string.Format("AD Authentication: UseSecurityGroups={0}",
								serverparms.UseSecurityGroups));  
							}



							// The group options decide what a successful check means. Success (the
							// user is in the single-factor group) accepts immediately with no
							// second factor. Failed or FailedNotInGroup rejects. Any other result
							// breaks out of the switch into the MFA steps.
							DomainAuthentication.AuthenticateUserResponse domainResult = DomainAuthentication.AuthenticateUser(domain, userOnly, password,
								serverparms.UseSecurityGroups,
								serverparms.MfaSecurityGroup,
								serverparms.SfaSecurityGroup,
								out reqToken);

							if (domainResult == DomainAuthentication.AuthenticateUserResponse.Failed ||
								domainResult == DomainAuthentication.AuthenticateUserResponse.FailedNotInGroup)
							{
								msg = RadiusUtils.getSystemMessage("RADAPI_REPLY_INVALID_PASSWORD");
								if (serverparms.RadiusTrace)
								{
									RadiusUtils.WriteTraceFile(domainResult == DomainAuthentication.AuthenticateUserResponse.FailedNotInGroup ? "AD Authentication FAILED: User not in a security group." : "AD Authentication FAILED:" + reqToken);
									RadiusUtils.WriteTraceFile("Returning Radius AccessReject");
								}
								rmout.SetAttribute(RadiusMessage.RequestResponseAttributeType.Reply_Message, msg); 
								rmout.RequestResponseCode = RadiusMessage.RequestResponseType.AccessReject;
								return;
							}
							else if (domainResult == DomainAuthentication.AuthenticateUserResponse.Success)
							{
								//User is OK and in the SFA group. Enough to get in...
	                            RadiusUtils.WriteTraceFile("User is authenticated and in the SFA" +
	                                " " + "Security Group. Let them in.");
								RadiusUtils.WriteTraceFile("Returning Radius AccessAccept");
								SetAdditionalAttributes(serverparms, ref rmout);
	                            rmout.RequestResponseCode = RadiusMessage.RequestResponseType.AccessAccept;
	                            return;
							}
							break;

						case RadiusServerParams.DirectoryAuthenticationType.SyleLio:
							//2FA Password Passed in - validate this password and  username is known to our system from lower tests that matched radius user_name attribute...
							if (pinResetMode)
							{
								//Ask user to enter new PIN and OTP....
								ServerUserSessionState ss = new ServerUserSessionState()
								{
									UserName = username,
									LastLoginAttempt = DateTime.Now,
									Sm = SendOtpDeliveryMethods.PushPinReset
								};

								//Clear an existing state and ...
								RemoveUserFromSessionTable(username);
	                            //.... reset it...
	                            ServerSessionDictionary.Add(username, ss);

	                            // PIN reset is offered only for the MFA-service directory type.
	                            // The stored PushPinReset session plus _bStateSet make the
	                            // client's next reply arrive with state 1. There,
	                            // ValidateOtpPinMode receives the text after the comma as the OTP
	                            // and the text before it as the next argument.
	                            // UseOldStylePasswordOtp picks which prompt variant is sent.
	                            string msg2 = serverparms.UseOldStylePasswordOtp ?
	                                RadiusUtils.getSystemMessage("RADAPI_REPLY_PIN_RESET_CHALLENGE_QUESTION_PROMPT_OLD_SCHOOL_FORMAT") :
	                                RadiusUtils.getSystemMessage("RADAPI_REPLY_PIN_RESET_CHALLENGE_QUESTION_PROMPT");

	                            rmout.SetAttribute(RadiusMessage.RequestResponseAttributeType.Reply_Message, msg2);
								rmout.SetAttribute(RadiusMessage.RequestResponseAttributeType.State, _bStateSet);
								rmout.RequestResponseCode = RadiusMessage.RequestResponseType.AccessChallenge;

								if (serverparms.RadiusTrace)
								{
									RadiusUtils.WriteTraceFile("Challenge Type. Question:" + msg2);
									RadiusUtils.WriteTraceFile("Returning Radius AccessChallenge - PIN Reset");
								}
								return;
							}

							bool bUserOk;
							
							// Validates the comma-split password part; with no comma, this is the
							// whole typed text.
							bUserOk = svc.ValidateUser(username, password, out reqToken, out _);

							// Fallback for a password typed with the OTP appended and no comma:
							// the last 6 characters are tried first, then the last 8. Whichever
							// succeeds replaces otp, which must still pass the 6 to 10 length
							// check and ValidateOtp further down. A failing user therefore costs
							// up to three ValidateUser calls.
							if (!bUserOk && serverparms.UseOldStylePasswordOtp)
							{
								if (serverparms.RadiusTrace)
								{
									RadiusUtils.WriteTraceFile("Checking old concatenated password+otp6 style");
								}

								//Possibly old style password + otp (bug 3297)
								otp = CheckOldStylePassword(svc,  username, password, 6);

								if (string.IsNullOrEmpty(otp))
								{
									if (serverparms.RadiusTrace)
									{
	                                    RadiusUtils.WriteTraceFile("Checking old concatenated password+otp6 style failed");
	                                    RadiusUtils.WriteTraceFile("Checking old concatenated password+otp8 style");
									}

									//Check 8 !!!
									otp = CheckOldStylePassword(svc,  username, password, 8);

	                                if (string.IsNullOrEmpty(otp))
	                                {
	                                    if (serverparms.RadiusTrace)
	                                    {
	                                        RadiusUtils.WriteTraceFile("Checking old concatenated password+otp8 style8 failed");
	                                    }
	                                }
								}
								//Double spot check !!!

								bUserOk = !string.IsNullOrEmpty(otp);
								if (serverparms.RadiusTrace)
								{
									RadiusUtils.WriteTraceFile(
									string.Format("Checking username with concatenated password == {0}", bUserOk));
								}
							}


							if (!bUserOk)
	                        {
	                            if (serverparms.RadiusTrace)
	                            {
	                                RadiusUtils.WriteTraceFile("Returning Radius AccessReject");
	                            }
	                            msg = RadiusUtils.getSystemMessage("RADAPI_REPLY_INVALID_PASSWORD");
	                            rmout.SetAttribute(RadiusMessage.RequestResponseAttributeType.Reply_Message, msg); 
	                            rmout.RequestResponseCode = RadiusMessage.RequestResponseType.AccessReject;
	                            return;
	                        }
							break;
						//------
						case RadiusServerParams.DirectoryAuthenticationType.RadProxy:
							// RadProxy needs a proxy address. Port and secret are passed as
							// configured, and a non-positive port becomes 1812 inside
							// AuthenticateRadiusProxyUser.
							if (string.IsNullOrEmpty(serverparms.RadiusProxyIp))
							{
								if (serverparms.RadiusTrace)
								{
									RadiusUtils.WriteTraceFile("No RadiusProxyIp Specified " + GetHelpfulMessage(svc));
								}
								msg = RadiusUtils.getSystemMessage("RADAPI_REPLY_INVALID_RADIUS_PROXY");
								rmout.SetAttribute(RadiusMessage.RequestResponseAttributeType.Reply_Message, msg); 
								if (serverparms.RadiusTrace)
								{
									RadiusUtils.WriteTraceFile(msg);
									RadiusUtils.WriteTraceFile("Returning Radius AccessReject");
								}
								rmout.RequestResponseCode = RadiusMessage.RequestResponseType.AccessReject;
								return;
							}
							else
							{
								// The full username (not userOnly) and the comma-split password
								// are forwarded. reqToken then holds the proxy's Reply-Message or
								// error text, used only for tracing.
								if (!AuthenticateRadiusProxyUser(serverparms.RadiusProxyIp, 
									serverparms.RadiusProxyPort,
									serverparms.RadiusProxySecret,
									username, password, out reqToken, serverparms.RadiusTrace))
								{
									if (serverparms.RadiusTrace)
									{
										RadiusUtils.WriteTraceFile("AuthenticateRadiusProxyUser() FAILED:" + reqToken);
										RadiusUtils.WriteTraceFile("Returning Radius AccessReject");
									}
									msg = RadiusUtils.getSystemMessage("RADAPI_REPLY_INVALID_PASSWORD");
									rmout.SetAttribute(RadiusMessage.RequestResponseAttributeType.Reply_Message, msg);
									rmout.RequestResponseCode = RadiusMessage.RequestResponseType.AccessReject;
									return;
								}
							}
							break;
					}
					}

					//-----
					//	2FA device does not matter --- if user is byPassMfa
					if (byPassMfa == true)
					{
						//Clean out any warnings reply message....
						rmout.SetAttribute(RadiusMessage.RequestResponseAttributeType.Reply_Message, ""); 
	                    // Bypass is evaluated only after the first-factor switch, so a failed
	                    // first factor never reaches it. Reply_Message is blanked to drop any
	                    // earlier warning text.
	                    RadiusUtils.WriteTraceFile(string.Format("user: {0} byPassMfa: {1}. Let them in.",
						    u.LoginName,byPassMfa));
						RadiusUtils.WriteTraceFile("Returning Radius AccessAccept");
						SetAdditionalAttributes(serverparms, ref rmout);
						rmout.RequestResponseCode = RadiusMessage.RequestResponseType.AccessAccept;
						return;
					}


					//	2FA device does not matter --- if user is single factor....
					//Sequence here does not matter......
					if (bUserHasNoDevices == true)
					{

						// For a user with no devices, AllowSingleFactor alone decides between
						// accepting after the first factor and rejecting.
						if (!serverparms.AllowSingleFactor)
						{
							msg = RadiusUtils.getSystemMessage("RADAPI_REPLY_INVALID_PASSWORD");
							rmout.SetAttribute(RadiusMessage.RequestResponseAttributeType.Reply_Message, msg);
							RadiusUtils.WriteTraceFile(msg);
							if (serverparms.RadiusTrace)
							{
								RadiusUtils.WriteTraceFile(
								string.Format("No devices and and single factor: {0}. Denying access.",
								serverparms.AllowSingleFactor));
								RadiusUtils.WriteTraceFile("Returning Radius AccessReject");
							}
							rmout.RequestResponseCode = RadiusMessage.RequestResponseType.AccessReject;
							return;
						}
						else
						{
							RadiusUtils.WriteTraceFile(string.Format("user: {0} devices: 0 allow single factor: {1}. Let them in.",
								u.LoginName, serverparms.AllowSingleFactor));
							RadiusUtils.WriteTraceFile("Returning Radius AccessAccept");
							SetAdditionalAttributes(serverparms, ref rmout);
							rmout.RequestResponseCode = RadiusMessage.RequestResponseType.AccessAccept;
							return;
						}
					}


					//-----

					// if configured to use a DirAuthType of None, then decide what to do with 
					// inbound password data....use it as OTP....
					if (!serverparms.RdGatewayMode && serverparms.DirAuthType == RadiusServerParams.DirectoryAuthenticationType.None)
					{
						// With directory type None there is no password, so the part before any
						// comma (the whole field when there is no comma) becomes the OTP or a send
						// command such as 'S' or '?'.
						otp = password;
					}

					//Resolve SendAuthMethod - the method needed to do the requested action,...
					SendOtpDeliveryMethods sm = GetSendAuthMethod(otp);

					// RD Gateway mode overrides whatever was typed. AllowPushApp wins and
					// AllowPushSms comes second; with neither set, PushAppQuestion is still
					// chosen, and the method-allowance check below may then reject it.
					if (serverparms.RdGatewayMode)
					{
						//RD Gateway mode: always send an out-of-band push, ignoring any OTP the user typed.
						if (serverparms.AllowPushApp)
						{
							sm = SendOtpDeliveryMethods.PushAppQuestion;
						}
						else if (serverparms.AllowPushSms)
						{
							sm = SendOtpDeliveryMethods.SmsPushQuestion;
						}
						else
						{
							//Default to push app which works for VPN and RDWeb scenarios.
							sm = SendOtpDeliveryMethods.PushAppQuestion;
						}
						// '?' keeps otp non-empty, so the OTP-challenge branch below is skipped
						// and the push branch runs instead.
						otp = "?"; //Trigger the auto-send down below.
						if (serverparms.RadiusTrace)
						{
							RadiusUtils.WriteTraceFile(string.Format(
								"RD Gateway mode: forcing out-of-band push method {0}.", sm));
						}
					}
	                else if (sm == SendOtpDeliveryMethods.None && serverparms.AutoSendPushAuth && otp.Length == 0)
	                {
	                    //Command to initiate a Mfa Auth request (success/fail button) sent to user...
	                    sm = SendOtpDeliveryMethods.PushAppQuestion;
	                    otp = "?";
	                    if (serverparms.RadiusTrace)
	                    {
	                        RadiusUtils.WriteTraceFile("Auto sending push question."); 
	                    }
	                }
					//-----


					bool fndVerifyMethodOnServer = false;
	                // Server-provided methods are tried first when configured, and a failed query
	                // falls back to the configuration flags. Either way, the flags are filled
	                // before IsOtpAuthMethodAllowed and IsSendAuthMethodAllowed are called below.
	                if (serverparms.SyleLioUseVerifyMethods)
	                {
	                    RadiusUtils.WriteTraceFile("Getting allowable user authentication methods from the server.");
	                    // The trace argument is passed as true, so this call traces its own
	                    // failure even when RadiusTrace is off.
	                    fndVerifyMethodOnServer = SetDefaultAuthMethodsFromTheServer(svc, username, true);
	                    if (!fndVerifyMethodOnServer)
	                    {
	                        RadiusUtils.WriteTraceFile("Getting allowable user authentication methods from local. Server connection not available");
	                        fndVerifyMethodOnServer = false;
	                    }
	                }
	                //-----
	                if (!fndVerifyMethodOnServer)
	                {
	                    RadiusUtils.WriteTraceFile("Getting allowable user authentication methods from local.");
	                    SetDefaultAuthMethods(serverparms);
	                }



					// An empty OTP, when OTP is allowed, becomes a challenge. The stored PushOtp
					// session and _bStateSet make the client's next reply arrive with state 1,
					// where the whole decrypted text is checked by ValidateOtp within 120 seconds.
					// If OTP is not allowed, an empty OTP goes on with sm None and is rejected by
					// the OTP-allowed check further down.
					if (string.IsNullOrEmpty(otp) && IsOtpAuthMethodAllowed())
	                {
	                    //Command to initiate a OTP request sent to user...

						//Create a new state (setting state to 1 on next ACCESS_CHALLENGE)....

						ServerUserSessionState ss = new ServerUserSessionState()
						{
							UserName = username,
							LastLoginAttempt = DateTime.Now,
							Sm = SendOtpDeliveryMethods.PushOtp
						};

	                    //Clear an existing state and ...
						RemoveUserFromSessionTable(username);
	                    //.... reset it...
	                    ServerSessionDictionary.Add(username, ss);

	                    string msg2 = RadiusUtils.getSystemMessage("RADAPI_REPLY_OTP_CHALLENGE_QUESTION_PROMPT");
	                    rmout.SetAttribute(RadiusMessage.RequestResponseAttributeType.Reply_Message, msg2);
	                    rmout.SetAttribute(RadiusMessage.RequestResponseAttributeType.State, _bStateSet);
	                    rmout.RequestResponseCode = RadiusMessage.RequestResponseType.AccessChallenge;

	                    if (serverparms.RadiusTrace)
	                    {
	                        RadiusUtils.WriteTraceFile("Challenge Type. Question:" + msg2);
	                        RadiusUtils.WriteTraceFile("Returning Radius AccessChallenge - Need OTP");
	                    }
	                    return;
	                }

	                if (serverparms.RadiusTrace)
	                {
	                    RadiusUtils.WriteTraceFile(
	                        string.Format("IsSendAuthMethodAllowed(smGetSendMethod)={0}", IsSendAuthMethodAllowed(sm)));
	                    RadiusUtils.WriteTraceFile(
	                        string.Format("IsOtpAuthMethodAllowed()={0}", IsOtpAuthMethodAllowed()));
	                }

	                //Command to initiate a MFA PUSH or Send Otp request sent to user...

	                if (!IsSendAuthMethodAllowed(sm) && sm != SendOtpDeliveryMethods.None)
	                {
	                    //Only OTP is permitted in this user profile....
	                    msg = RadiusUtils.getSystemMessage("RADAPI_REPLY_INVALID_AUTH_METHOD");
	                    rmout.SetAttribute(RadiusMessage.RequestResponseAttributeType.Reply_Message, msg);
	                    RadiusUtils.WriteTraceFile(
	                        string.Format("MFA AuthMethod Requested:{0} is not permitted.", sm));
	                    RadiusUtils.WriteTraceFile("Returning Radius AccessReject");
	                    rmout.RequestResponseCode = RadiusMessage.RequestResponseType.AccessReject;
	                    return;
	                }

	                if (sm != SendOtpDeliveryMethods.None)
	                {  
	                    // Because the cast to the service's enum is by number, renumbering Sms,
	                    // Email or Voice here would change which delivery the service performs.
	                    int iSm = (int)sm;

	                    if (sm == SendOtpDeliveryMethods.Sms || sm  == SendOtpDeliveryMethods.Email || sm == SendOtpDeliveryMethods.Voice)
	                    {
	                        if (serverparms.RadiusTrace)
	                        {
	                            RadiusUtils.WriteTraceFile(
	                                string.Format("Sending Otp to:{0} Method:{1}", username, iSm));
	                        }
								
	                        // On success (ErrorCode 0) the reply is a challenge, so the code just
	                        // sent is expected in the client's next reply and validated through
	                        // the PushOtp session path.
	                        svc.SendOtp(username, (QuariVo.Constants.SendOtpDeliveryMethods)iSm, false);
	                        if (svc.ErrorCode == 0)
	                        {
								if (serverparms.RadiusTrace)
								{
									RadiusUtils.WriteTraceFile(
										string.Format("Sending Otp to:{0} Method:{1} OK.", username, iSm));
								}
								
	                            //After we send the OTP - we no longer wait on a SMS/EMAIL button pressed when that's used - we use state=1 logic to pend on the OTP...
	                            msg = RadiusUtils.getSystemMessage("RADAPI_REPLY_SENDOTP_CHALLENGE_QUESTION_PROMPT");
	                            rmout.SetAttribute(RadiusMessage.RequestResponseAttributeType.Reply_Message, msg);

	                            //Create a new state (setting state to 1 on next ACCESS_CHALLENGE)....

	                            ServerUserSessionState ss = new ServerUserSessionState()
	                            {
	                                UserName = username,
	                                LastLoginAttempt = DateTime.Now,
	                                Sm = SendOtpDeliveryMethods.PushOtp
	                            };

	                            //Clear an existing state and ...
	                            RemoveUserFromSessionTable(username);
	                            //.... reset it...
	                            ServerSessionDictionary.Add(username, ss);

	                            rmout.SetAttribute(RadiusMessage.RequestResponseAttributeType.State, _bStateSet);
	                            rmout.RequestResponseCode = RadiusMessage.RequestResponseType.AccessChallenge;
	                            if (serverparms.RadiusTrace)
	                            {
	                                RadiusUtils.WriteTraceFile("Returning Radius AccessChallenge");
	                            }
	                            return;
	                       }
	                        else
	                        {
	                            //Send Otp Error
	                            msg = RadiusUtils.getSystemMessage("RADAPI_REPLY_SENDOTP_ERROR");
	                            rmout.SetAttribute(RadiusMessage.RequestResponseAttributeType.Reply_Message, msg); 
	                            rmout.RequestResponseCode = RadiusMessage.RequestResponseType.AccessReject;
	                            
	                            if (serverparms.RadiusTrace)
	                            {
	                                RadiusUtils.WriteTraceFile(
	                                    string.Format("Sending OTP to:{0} Method:{1} Failed:{2}", username, iSm,
	                                    GetHelpfulMessage(svc)));
	                                RadiusUtils.WriteTraceFile("Returning Radius AccessReject");
	                            }
	                            return;
	                        }
	                        //-----
	                    }
	                    else
	                    {
	                        // 3=Push-SMS 5=push-App 7=push-to-Voice

	                        iSm = iSm - 3;


	                        //Send Push....
	                        if (serverparms.RadiusTrace)
	                        {
								RadiusUtils.WriteTraceFile(string.Format(
									"Sending Push to:{0} Method:{1} Action:{2} RelyingParty:{3}",
									username, iSm, serverparms.PushAction, serverparms.PushRelyingParty));
							}

	                        // pushTokenOut identifies the sent push and is what WaitOnPush polls
	                        // with; the username is passed for three of the parameters.
	                        string pushTokenOut;
	                        svc.SendPushMessage(username,
	                                            (SendPushMessageDeliveryMethods)iSm,
	                                            username, username,
	                                            serverparms.PushAppName,
	                                            serverparms.PushAction,
	                                            serverparms.PushRelyingParty,
	                                            out pushTokenOut);

	                        // A send failure returns the service's own ErrorMsg as the reply text
	                        // instead of a system message.
	                        if (svc.ErrorCode != 0)
	                        {
	                            rmout.SetAttribute(RadiusMessage.RequestResponseAttributeType.Reply_Message, svc.ErrorMsg); 
	                            rmout.RequestResponseCode = RadiusMessage.RequestResponseType.AccessReject;
	                            if (serverparms.RadiusTrace)
	                            {
	                                RadiusUtils.WriteTraceFile(
	                                    string.Format("Sending Push to:{0} Method:{1} Failed:{2}", username, iSm,
	                                    GetHelpfulMessage(svc)));
									RadiusUtils.WriteTraceFile("Returning Radius AccessReject");
								 }
								return;
							}
							else
							{
								string pushMessage;
								// WaitOnPush blocks this request's thread until the push is
								// approved or ends, and its message becomes the reject text. This
								// branch returns either way without touching the session table.
								if (!WaitOnPush(svc, username, pushTokenOut, (SendPushMessageDeliveryMethods)iSm, serverparms.RadiusTrace, out pushMessage))
								{
									if (serverparms.RadiusTrace)
									{
										RadiusUtils.WriteTraceFile(
											string.Format("WaitOnPush to:{0} Method:{1} Failed:{2}", username, iSm,
											GetHelpfulMessage(svc)));
										RadiusUtils.WriteTraceFile("Returning Radius AccessReject");
									}
									rmout.SetAttribute(RadiusMessage.RequestResponseAttributeType.Reply_Message, pushMessage);
									rmout.RequestResponseCode = RadiusMessage.RequestResponseType.AccessReject;
								}
								else
								{
									RadiusUtils.WriteTraceFile("user: " + username + " PUSH: Accepted. Let them in.");
									RadiusUtils.WriteTraceFile("Returning Radius AccessAccept");
									SetAdditionalAttributes(serverparms, ref rmout);
	                                rmout.SetAttribute(RadiusMessage.RequestResponseAttributeType.Reply_Message, "OK");

	                                rmout.RequestResponseCode = RadiusMessage.RequestResponseType.AccessAccept;
								}
								return;
							}
							//-----
						}
					}

					//OTP given with the first request...
					if (!IsOtpAuthMethodAllowed())
					{
						// Reached with sm None: either an OTP typed with the first request
						// (possibly recovered from the concatenated form), or an empty one when
						// OTP is not allowed.
						msg = RadiusUtils.getSystemMessage("RADAPI_REPLY_INVALID_AUTH_METHOD");
						rmout.SetAttribute(RadiusMessage.RequestResponseAttributeType.Reply_Message, msg);
						if (serverparms.RadiusTrace)
						{
							RadiusUtils.WriteTraceFile(msg);
							RadiusUtils.WriteTraceFile("Returning Radius AccessReject"); 
						}
						rmout.RequestResponseCode = RadiusMessage.RequestResponseType.AccessReject;
						return;
					}

					//Check that OTP is the right length...
					if (otp.Length < 6 || otp.Length > 10)
					{
						// Length is checked before calling the service: '12345' and '12345678901'
						// are rejected here, while 6 to 10 characters go on to ValidateOtp.
						msg = RadiusUtils.getSystemMessage("RADAPI_REPLY_INVALID_PASSWORD");
						rmout.SetAttribute(RadiusMessage.RequestResponseAttributeType.Reply_Message, msg);
						if (serverparms.RadiusTrace)
						{
							RadiusUtils.WriteTraceFile(msg);
							RadiusUtils.WriteTraceFile("Returning Radius AccessReject");
						}
						rmout.RequestResponseCode = RadiusMessage.RequestResponseType.AccessReject;
						return;
					}

					// On success, any pending session for the user is removed; a failure leaves
					// the session table as it was.
					svc.ValidateOtp(username, otp, null);
					if (svc.ErrorCode != 0)
					{
						msg = RadiusUtils.getSystemMessage("RADAPI_REPLY_INVALID_OTP");
						rmout.SetAttribute(RadiusMessage.RequestResponseAttributeType.Reply_Message, msg);
						rmout.RequestResponseCode = RadiusMessage.RequestResponseType.AccessReject;

						if (serverparms.RadiusTrace)
						{
							RadiusUtils.WriteTraceFile(msg);
							RadiusUtils.WriteTraceFile("RadiusMessage.RequestResponseType.AccessReject");
						}
					}
					else
					{
						if (serverparms.RadiusTrace)
						{
							RadiusUtils.WriteTraceFile("OTP OK.");
							RadiusUtils.WriteTraceFile("Returning Radius AccessAccept");
						}
						RemoveUserFromSessionTable(username);
						SetAdditionalAttributes(serverparms, ref rmout);
						rmout.SetAttribute(RadiusMessage.RequestResponseAttributeType.Reply_Message, "OK");
						rmout.RequestResponseCode = RadiusMessage.RequestResponseType.AccessAccept;
					}
					return;
				}
				else
				//ACCESS REQUEST with OTP(Challenge) given...
				{
					// A non-zero state means the client is answering an earlier challenge, and
					// userSess.Sm records what was asked. Successful validations fall out of the
					// try to the shared accept code after it; failures return here.
					string msg;

	                if (serverparms.RadiusTrace)
	                {
	                    RadiusUtils.WriteTraceFile("Processing ACCESS-REQUEST (Challenge) username:" + username); 
	                }

	                if (serverparms.RadiusTrace)
					{
						RadiusUtils.WriteTraceFile("Validating OTP (Challenge)......"); 
	                }



	                if (serverparms.RadiusTrace)
	                {
	                    RadiusUtils.WriteTraceFile(
	                    string.Format("Processing challenge for:{0}. Challenge:{1}", username, userSess.Sm));
	                }
	                if (userSess.Sm == SendOtpDeliveryMethods.PushOtp)
	                {
	                    if (serverparms.RadiusTrace)
	                    {
	                        RadiusUtils.WriteTraceFile(
							    "Processing ACCESS-REQUEST (Challenge) username:" + username + " OTP:" + RadiusUtils.MaskField(inPw, 2, '*'));
						}
						// Here the whole decrypted text (inPw) is the OTP, not the comma-split
						// parts, so the user replies to the prompt with just the code.
						svc.ValidateOtp(username, inPw, null);
						if (svc.ErrorCode != 0)
						{
							msg = RadiusUtils.getSystemMessage("RADAPI_REPLY_INVALID_OTP");
							rmout.SetAttribute(RadiusMessage.RequestResponseAttributeType.Reply_Message, msg);
							rmout.RequestResponseCode = RadiusMessage.RequestResponseType.AccessReject;

							if (serverparms.RadiusTrace)
							{
								RadiusUtils.WriteTraceFile(msg);
								RadiusUtils.WriteTraceFile("Returning Radius AccessReject (Challenge) ");
							}
							return;
						}
						else
						if (serverparms.RadiusTrace)
						{
							RadiusUtils.WriteTraceFile("OTP OK (Challenge)");
						}
					}
					else
					if (userSess.Sm == SendOtpDeliveryMethods.PushPinReset)
					{
						if (serverparms.RadiusTrace)
						{
							RadiusUtils.WriteTraceFile(
								"Processing ACCESS-REQUEST (Challenge) username:" + username + " OTP:" + RadiusUtils.MaskField(otp, 2, '*'));
						}
						// PIN reset uses the comma-split parts. A failure re-issues the same
						// challenge with a fresh State instead of rejecting. The session's
						// timestamp is not refreshed, so the 120-second limit still counts from
						// the first prompt.
						svc.ValidateOtpPinMode(username, otp, password, string.Empty);
						if (svc.ErrorCode != 0)
						{
							string msg2 = serverparms.UseOldStylePasswordOtp ? 
								RadiusUtils.getSystemMessage("RADAPI_REPLY_PIN_RESET_CHALLENGE_QUESTION_PROMPT_OLD_SCHOOL_FORMAT") :
								RadiusUtils.getSystemMessage("RADAPI_REPLY_PIN_RESET_CHALLENGE_QUESTION_PROMPT");
							rmout.SetAttribute(RadiusMessage.RequestResponseAttributeType.Reply_Message, msg2);
							rmout.SetAttribute(RadiusMessage.RequestResponseAttributeType.State, _bStateSet);
							rmout.RequestResponseCode = RadiusMessage.RequestResponseType.AccessChallenge;

							if (serverparms.RadiusTrace)
							{
								RadiusUtils.WriteTraceFile(
								"Validate OTP For PIN Reset: FAILED:" + GetHelpfulMessage(svc)
								+ " re-challenging");
								RadiusUtils.WriteTraceFile("Challenge Type. Question:" + msg2);
								RadiusUtils.WriteTraceFile("Returning Radius AccessChallenge - PIN Reset");
						}
						return;
						}
						else
						if (serverparms.RadiusTrace)
						{
							RadiusUtils.WriteTraceFile("Reset Password OK (Challenge)");
						}
						//-----
					}
					else
					{
						// Any other stored method is rejected and the client's State cleared; the
						// session entry itself is not removed here.
						if (serverparms.RadiusTrace)
						{
							RadiusUtils.WriteTraceFile(string.Format(
							"Challenge for:{0}. Challenge={1} is invalid.", username, userSess.Sm));
							RadiusUtils.WriteTraceFile("Returning Radius AccessReject");
						}
						string msg2 = RadiusUtils.getSystemMessage("RADAPI_REPLY_INVALID_PASSWORD");
						rmout.SetAttribute(RadiusMessage.RequestResponseAttributeType.Reply_Message, msg2);
						rmout.RequestResponseCode = RadiusMessage.RequestResponseType.AccessReject;
						rmout.SetAttribute(RadiusMessage.RequestResponseAttributeType.State, _bStateClear);
						return;
					}
				}
			//Exceptions from Business Logic Are deadly....
			}
			catch (Exception e)
			{
				// Any exception the helpers do not catch themselves, from lookups, binds or REST
				// calls, rejects with a generic message and clears both the client State and the
				// user's session entry.
				string msg = RadiusUtils.getSystemMessage("RADAPI_REPLY_EXCEPTION");
                rmout.SetAttribute(RadiusMessage.RequestResponseAttributeType.Reply_Message, msg);
                rmout.RequestResponseCode = RadiusMessage.RequestResponseType.AccessReject;

                //Cleanup any state....
                rmout.SetAttribute(RadiusMessage.RequestResponseAttributeType.State, _bStateClear);
                RemoveUserFromSessionTable(username);

                if (serverparms.RadiusTrace)
                {
                    RadiusUtils.WriteTraceFile(msg + e.Message);
                    RadiusUtils.WriteTraceFile("Returning Radius AccessReject (Challenge)"); 
                }
                return;
            }


            // Reached only after a successful challenge answer (PushOtp or PushPinReset). The
            // session is dropped and the State cleared, so the next request starts fresh.
            RemoveUserFromSessionTable(username);


            //All Good....Challenge successful... have a good one!
            SetAdditionalAttributes(serverparms, ref rmout);
			rmout.SetAttribute(RadiusMessage.RequestResponseAttributeType.Reply_Message, "OK");

            rmout.RequestResponseCode = RadiusMessage.RequestResponseType.AccessAccept;
            rmout.SetAttribute(RadiusMessage.RequestResponseAttributeType.State, _bStateClear);
            if (serverparms.RadiusTrace)
            {
                RadiusUtils.WriteTraceFile("Returning Radius AccessAccept (Challenge)"); 
            }
            return;
		}

        /// <summary>
        /// Swallows any exception from Remove, so callers can use it whether or not the user has an
        /// entry.
        /// </summary>
        private void RemoveUserFromSessionTable(string userName)
        {
            try
            {
                ServerSessionDictionary.Remove(userName);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Adds a hint to the service's ErrorMsg for two codes, with a single space between them
        /// only when ErrorMsg is non-empty. ServerConnectivityFailure comes from the statically
        /// imported QuariVo.Constants.
        /// </summary>
        private static string GetHelpfulMessage(QuariVo.AuthServerRestApi api)
        {
            string msg = api.ErrorMsg;
            if (api.ErrorCode == (int)AuditResultCode.ApiAccessViolation)
            {
                if (!string.IsNullOrEmpty(api.ErrorMsg))
                {
                    msg += " ";
                }
                msg += "This api request is not permitted with the application key you are using. Enable this capability for this key.";
            }
            else if (api.ErrorCode == ServerConnectivityFailure)
            {
                if (!string.IsNullOrEmpty(api.ErrorMsg))
                {
                    msg += " ";
                }

                msg += "Cannot connect to MFA endpoint:" + api.EndPoint;
            }

            return msg;
        }

        /// <summary>
        /// Convert text value sent from the radius client to an OTP send option...
        /// </summary>
        /// <param name="requestIn"></param>
        /// <returns></returns>

        private static SendOtpDeliveryMethods GetSendAuthMethod(
            string requestIn
            )
        {
            // Matching is on the upper-cased text, so 'sendsms', 'SendSms' and 's' all select Sms.
            // The empty string and OTPs longer than one character fall to None, whereas the single
            // digits 0, 1, 2, 3, 5 and 7 are commands, not OTPs.
            SendOtpDeliveryMethods sm = SendOtpDeliveryMethods.None;

            string otp = requestIn.ToUpper();

            if (otp.Equals("SENDSMS") || otp.Equals("S") || otp.Equals("0"))
            {
                sm = SendOtpDeliveryMethods.Sms;
            }
            else if (otp.Equals("SENDEMAIL") || otp.Equals("M") || otp.Equals("1"))
            {
                sm = SendOtpDeliveryMethods.Email;
            }
            else if (otp.Equals("SENDVOICE") || otp.Equals("V") || otp.Equals("2"))
            {
                sm = SendOtpDeliveryMethods.Voice;
            }
            else if (otp.Equals("PUSHSMS") || otp.Equals("??") || otp.Equals("P") || otp.Equals("3"))
            {
                sm = SendOtpDeliveryMethods.SmsPushQuestion;
            }
            else if (otp.Equals("PUSHAPPQUESTION") || otp.Equals("?") ||
                        otp.Equals("Q") || otp.Equals("5") || otp.Equals("PUSHAPP"))
            {
                sm = SendOtpDeliveryMethods.PushAppQuestion;
            }
            else if (otp.Equals("PUSHVOICE") || otp.Equals("#") || otp.Equals("O") || otp.Equals("7"))
            {
                sm = SendOtpDeliveryMethods.PushVoice;
            }
            else
            {
                //Otherwise OTP received instead....
                sm = SendOtpDeliveryMethods.None;
            }
            return sm;
        }

        /// <summary>
        /// Query authorized methods from the server for the application owning the access key....
        /// </summary>
        /// <param name="svc"></param>
        /// <param name="username"></param>
        /// <param name="trace"></param>
        /// <returns></returns>
        private bool SetDefaultAuthMethodsFromTheServer(QuariVo.AuthServerRestApi svc, 
            string username, bool trace)
        {
            string[] methods;
            // Returns false only when the query fails, and then leaves the flags as they were so
            // the caller falls back to configuration.
            if (!svc.GetVerifyMethods(username, string.Empty, out methods))
            {
                if (trace)
                {
                    RadiusUtils.WriteTraceFile("GetVerifyMethods() FAILED: " + GetHelpfulMessage(svc));
                }
                return false;
            }

            string buffer = string.Join(",", methods);

            if (trace)
            {
                RadiusUtils.WriteTraceFile("The following authentication methods are available " + buffer + ".");
            }

            // Matching ignores case. 'sms' enables both SMS sending and SMS push, 'voice' enables
            // both calls and voice push, and unrecognised names are ignored.
            foreach (string method in methods)
            {
                switch (method.ToLower())
                {
                    case "otp": _allowOtp = true; break;
                    case "push": _allowPushApp = true; break;
                    case "sms": _allowSms = _allowPushSms = true; break;
                    case "voice": _allowCall = _allowPushVoice = true; break;
                    case "email": _allowEmail = true; break;
                }
            }

            return true;
        }

        //Limit Methods To Config File..
        private void SetDefaultAuthMethods(RadiusServerParams parms)
        {
            // Copies the configuration flags one to one, replacing whatever an earlier request on
            // this instance set.
            _allowSms = parms.AllowSms;
            _allowEmail = parms.AllowEmail;
            _allowCall = parms.AllowCall;
            _allowPushApp = parms.AllowPushApp;
            _allowPushSms = parms.AllowPushSms; 
            _allowPushVoice = parms.AllowPushVoice;
            _allowOtp = parms.AllowOtp;
        }

		//
		//Wait on PUSH to be approved
		//
		private bool WaitOnPush(QuariVo.AuthServerRestApi svc, string userName,
			string pushToken, SendPushMessageDeliveryMethods del,
			bool trace,out string message)
		{
			// Each round of the polling loop validates the push token as an OTP. ErrorCode 0
			// returns true; PushBadTooEarly waits one second and polls again. PushExpiredFailure,
			// NetworkError and any other code stop the loop with a user-facing message and return
			// false. The loop keeps no count of its own; exceptions from ValidateOtp propagate to
			// Authenticate's outer catch.
			message = string.Empty;

			//Default wait for TTL interval + 2 secs - 9111
			bool waiting = true;
			while (waiting)
			{
				if (trace)
				{
					RadiusUtils.WriteTraceFile("SendJsonPush() user:" + userName +
					" Calling ValidateJsonOtp(" + pushToken + ")");
				}

				// The boolean result is only traced; the decision is made on svc.ErrorCode.
				bool pass = svc.ValidateOtp(userName, pushToken, null);

				if (trace)
				{
					RadiusUtils.WriteTraceFile(
						string.Format("SendJsonPush() user:{0} Calling ValidateJsonOtp({1}) Response valOtp:{2} errorCode:{3} errorMessage:{4} ",
					    userName, pushToken, pass, svc.ErrorCode, GetHelpfulMessage(svc)));
				}

				if (svc.ErrorCode == 0)
				{

					//-----
					return true;
				}

				switch (svc.ErrorCode)
				{
					case (int)AuditResultCode.PushBadTooEarly:

						message = "Push authentication has not been approved yet.";
						Thread.Sleep(1000);
						break;

					case (int)AuditResultCode.PushExpiredFailure:
						// The wording depends on the delivery method: PushVoice gets 'Voice'
						// messages and every other method gets 'Push' ones.
						message = del == SendPushMessageDeliveryMethods.PushVoice ? 
							"Voice authentication expired. Try sending again." : "Push authentication expired. Try sending again.";
						waiting = false;
						break;

					case (int)AuditResultCode.NetworkError:
						message = "NetworkError";
						waiting = false;
						break;

					default:
						message = del == SendPushMessageDeliveryMethods.PushVoice ?
							string.Format("Voice authentication failed. Code:{0}", svc.ErrorCode) : 
							string.Format("Push authentication failed. Code={0}", svc.ErrorCode);
						waiting = false;
						break;
				}

			}

			//Any Exception Bombs Out....
			RadiusUtils.WriteTraceFile(
				string.Format("SendJsonPush() user:{0} waiting on response has completed. user:{1} errorCode:{2} errorMsg={3}", 
				userName, userName, svc.ErrorCode, svc.ErrorMsg));

			return false;
		}

		//-----
		//Policy Methods.....

		private bool IsOtpAuthMethodAllowed()
        {
            return _allowOtp; 
        }

        /// <summary>
        /// Maps each send or push method to its flag. None, PushOtp and PushPinReset have no case
        /// and return false.
        /// </summary>
        private bool IsSendAuthMethodAllowed(SendOtpDeliveryMethods sm)
        {
            bool bRc = false;
            switch (sm)
            {
                case SendOtpDeliveryMethods.Sms:
                    bRc = _allowSms;
                    break;
                case SendOtpDeliveryMethods.Voice:
                    bRc = _allowCall;
                    break;
                case SendOtpDeliveryMethods.Email:
                    bRc = _allowEmail;
                    break;
                case SendOtpDeliveryMethods.PushAppQuestion:
                    bRc = _allowPushApp;
                    break;
                case SendOtpDeliveryMethods.SmsPushQuestion:
                    bRc = _allowPushSms;
                    break;
                case SendOtpDeliveryMethods.PushVoice:
                    bRc = _allowPushVoice;
                    break;
            }
            return bRc;
        }


        /// <summary>
        /// Returns the first SMS device, if any.
        /// </summary>
        /// <param name="devices"></param>
        /// <returns></returns>
        private static QuariVo.Device FindSmsDevice(QuariVo.Device[] devices)
        {
            //7 is sms 10 is proprietary sms shortcode/companyid device.
            foreach (QuariVo.Device d in devices)
            {
                if (d.DeviceType == 7 || d.DeviceType == 10)
                {
                    return d;
                }
            }
            return null;
        }

		//-----
		//AD_LDAP Support..........
		private static bool AuthenticateLdapUser(string domain, string username, string password, out string errorMsg, bool bTrace)
		{
			// LDAP check for the AdLdap type: a successful Bind with the user's own credentials
			// counts as valid. Only LdapException is caught; other exceptions propagate to
			// Authenticate's outer catch.
			if (bTrace)
			{
				RadiusUtils.WriteTraceFile("AuthenticateADUser: domain:" + domain + ", username:" + username); 
			}

			try
			{
				using (var ldap = new LdapConnection(domain))
				{

					var creds = new NetworkCredential(username, password);
					ldap.SessionOptions.SecureSocketLayer = false;


					// Negotiate authentication with a NetworkCredential carrying the bare user
					// name. The connection is disposed right after the bind, since only whether
					// the bind succeeds is used.
					ldap.AuthType = AuthType.Negotiate;
					ldap.Bind(creds);
				}

				if (bTrace)
				{
					RadiusUtils.WriteTraceFile("User is valid");
				}

				errorMsg = "User Ok";
				
			}
			catch (LdapException ldEx)
			{
				// Both branches give the same result and message; the split only changes what is
				// traced.
				if (ldEx.ErrorCode.Equals(49)) //Known issue that returns a false login as an exception....
                {
					if (bTrace)
					{
						RadiusUtils.WriteTraceFile("User is NOT valid");
					}

					errorMsg = "User is NOT valid";
					return false;
				}

				else
				{
					if (bTrace)
					{
						RadiusUtils.WriteTraceFile("Exception:" + ldEx.Message);
					}

					errorMsg = "User is NOT valid";
                    return false;
				}

			}
			
			return true;
		}

		private static bool AuthenticateRadiusProxyUser(string ip,
						int port, string secret, string username, string password, 
						out string errorMsg,
						bool bTrace)
		{
			 // Acts as a RADIUS client towards another server: it builds a request from the user's
			 // name and password, sends it, and returns true only on AccessAccept. A null
			 // response, any other code or an exception returns false, with errorMsg set where
			 // possible.
			 errorMsg = string.Empty;

			if (bTrace)
			{
				RadiusUtils.WriteTraceFile(string.Format("AuthenticateRadiusProxyUser: ip:{0}, port:{1}, username:{2}", ip, port, username));
			}

			try
			{
                RadiusMessage rmIn =
                    new RadiusMessage(RadiusMessage.RadiusServerMessageType.MessageFromClient, secret,
                                            username, password);

                // Port 1812, the standard RADIUS authentication port, is used when the configured
                // port is zero or negative.
                RadiusClient client = new RadiusClient(ip, port > 0 ? port : 1812);

                // The byte stream is built before the message is handed to the client for sending.
                rmIn.CreateByteStream(null, 0, null, false);
                RadiusMessage rmOut = client.Authenticate(rmIn);

				if (rmOut == null)
				{
					errorMsg = "radius client.Authenticate() return null";
					return false;
				}

                if (rmOut.RequestResponseCode == RadiusMessage.RequestResponseType.AccessAccept)
				{
					return true;
				}


				// A non-accept reply without Reply-Message leaves errorMsg empty; with one, its
				// bytes are decoded as ASCII into errorMsg.
				RadiusAttribute attr = rmOut.FindAttribute(RadiusMessage.RequestResponseAttributeType.Reply_Message);
				if (attr == null)
				{
					return false;
				}

				ASCIIEncoding enc = new System.Text.ASCIIEncoding(); //Don't Use UTF8 !!!
				errorMsg = enc.GetString(attr.Packet);
                return false;
				
			}
			catch (Exception e)
			{
				RadiusUtils.WriteTraceFile("Exception:" + e.Message);
				errorMsg = e.Message;
                return false;
			}
		}
	}
}
