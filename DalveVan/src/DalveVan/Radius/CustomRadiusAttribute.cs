using System;
using System.Collections.Generic;

namespace DalveVan.Radius
{
    /// <summary>
    /// Represents a custom RADIUS attribute that can be used for both RADIUS Challenge and Access-Accept responses
    /// </summary>
    public class CustomRadiusAttribute
    {
        /// <summary>
        /// Attribute name for display purposes (optional for standard attributes)
        /// </summary>
        public string Name { get; set; } = string.Empty;

        /// <summary>
        /// The RADIUS attribute type number (1-255)
        /// </summary>
        public byte Type { get; set; }

        /// <summary>
        /// The attribute value 
        /// </summary>
        public string Value { get; set; } = string.Empty;

        // Standard RADIUS attribute name to type mappings
        private static readonly Dictionary<string, AttributeInfo> StandardAttributeNames = new Dictionary<string, AttributeInfo>
        {
            // Authentication Attributes (1-39)
            { "USER-NAME", new AttributeInfo(1, AttributeDataType.String, isInternalOnly: true) },
            { "USER-PASSWORD", new AttributeInfo(2, AttributeDataType.String, isInternalOnly: true) },
            { "CHAP-PASSWORD", new AttributeInfo(3, AttributeDataType.Octets, isInternalOnly: true) },
            { "NAS-IP-ADDRESS", new AttributeInfo(4, AttributeDataType.IPv4) },
            { "NAS-PORT", new AttributeInfo(5, AttributeDataType.Integer) },
            { "SERVICE-TYPE", new AttributeInfo(6, AttributeDataType.Integer) },
            { "FRAMED-PROTOCOL", new AttributeInfo(7, AttributeDataType.Integer) },
            { "FRAMED-IP-ADDRESS", new AttributeInfo(8, AttributeDataType.IPv4) },
            { "FRAMED-IP-NETMASK", new AttributeInfo(9, AttributeDataType.IPv4) },
            { "FRAMED-ROUTING", new AttributeInfo(10, AttributeDataType.Integer) },
            { "FILTER-ID", new AttributeInfo(11, AttributeDataType.String) },
            { "FRAMED-MTU", new AttributeInfo(12, AttributeDataType.Integer) },
            { "FRAMED-COMPRESSION", new AttributeInfo(13, AttributeDataType.Integer) },
            { "LOGIN-IP-HOST", new AttributeInfo(14, AttributeDataType.IPv4) },
            { "LOGIN-SERVICE", new AttributeInfo(15, AttributeDataType.Integer) },
            { "LOGIN-TCP-PORT", new AttributeInfo(16, AttributeDataType.Integer) },
            { "REPLY-MESSAGE", new AttributeInfo(18, AttributeDataType.String, isInternalOnly: true) },
            { "CALLBACK-NUMBER", new AttributeInfo(19, AttributeDataType.String) },
            { "CALLBACK-ID", new AttributeInfo(20, AttributeDataType.String) },
            { "FRAMED-ROUTE", new AttributeInfo(22, AttributeDataType.String) },
            { "FRAMED-IPX-NETWORK", new AttributeInfo(23, AttributeDataType.Integer) },
            { "STATE", new AttributeInfo(24, AttributeDataType.Octets, isInternalOnly: true) },
            { "CLASS", new AttributeInfo(25, AttributeDataType.Octets) },
            { "VENDOR-SPECIFIC", new AttributeInfo(26, AttributeDataType.Octets) },
            { "SESSION-TIMEOUT", new AttributeInfo(27, AttributeDataType.Integer) },
            { "IDLE-TIMEOUT", new AttributeInfo(28, AttributeDataType.Integer) },
            { "TERMINATION-ACTION", new AttributeInfo(29, AttributeDataType.Integer) },
            { "CALLED-STATION-ID", new AttributeInfo(30, AttributeDataType.String) },
            { "CALLING-STATION-ID", new AttributeInfo(31, AttributeDataType.String) },
            { "NAS-IDENTIFIER", new AttributeInfo(32, AttributeDataType.String) },
            { "PROXY-STATE", new AttributeInfo(33, AttributeDataType.Octets, isInternalOnly: true) },
            { "LOGIN-LAT-SERVICE", new AttributeInfo(34, AttributeDataType.String) },
            { "LOGIN-LAT-NODE", new AttributeInfo(35, AttributeDataType.String) },
            { "LOGIN-LAT-GROUP", new AttributeInfo(36, AttributeDataType.Octets) },
            { "FRAMED-APPLETALK-LINK", new AttributeInfo(37, AttributeDataType.Integer) },
            { "FRAMED-APPLETALK-NETWORK", new AttributeInfo(38, AttributeDataType.Integer) },
            { "FRAMED-APPLETALK-ZONE", new AttributeInfo(39, AttributeDataType.String) },
            
            // Accounting Attributes (40-55)
            { "ACCT-STATUS-TYPE", new AttributeInfo(40, AttributeDataType.Integer) },
            { "ACCT-DELAY-TIME", new AttributeInfo(41, AttributeDataType.Integer) },
            { "ACCT-INPUT-OCTETS", new AttributeInfo(42, AttributeDataType.Integer) },
            { "ACCT-OUTPUT-OCTETS", new AttributeInfo(43, AttributeDataType.Integer) },
            { "ACCT-SESSION-ID", new AttributeInfo(44, AttributeDataType.String) },
            { "ACCT-AUTHENTIC", new AttributeInfo(45, AttributeDataType.Integer) },
            { "ACCT-SESSION-TIME", new AttributeInfo(46, AttributeDataType.Integer) },
            { "ACCT-INPUT-PACKETS", new AttributeInfo(47, AttributeDataType.Integer) },
            { "ACCT-OUTPUT-PACKETS", new AttributeInfo(48, AttributeDataType.Integer) },
            { "ACCT-TERMINATE-CAUSE", new AttributeInfo(49, AttributeDataType.Integer) },
            { "ACCT-MULTI-SESSION-ID", new AttributeInfo(50, AttributeDataType.String) },
            { "ACCT-LINK-COUNT", new AttributeInfo(51, AttributeDataType.Integer) },
            { "ACCT-INPUT-GIGAWORDS", new AttributeInfo(52, AttributeDataType.Integer) },
            { "ACCT-OUTPUT-GIGAWORDS", new AttributeInfo(53, AttributeDataType.Integer) },
            { "EVENT-TIMESTAMP", new AttributeInfo(55, AttributeDataType.Integer) },
            
            // Extended Authentication (60-91)
            { "CHAP-CHALLENGE", new AttributeInfo(60, AttributeDataType.Octets) },
            { "NAS-PORT-TYPE", new AttributeInfo(61, AttributeDataType.Integer) },
            { "PORT-LIMIT", new AttributeInfo(62, AttributeDataType.Integer) },
            { "LOGIN-LAT-PORT", new AttributeInfo(63, AttributeDataType.String) },
            { "TUNNEL-TYPE", new AttributeInfo(64, AttributeDataType.Integer) },
            { "TUNNEL-MEDIUM-TYPE", new AttributeInfo(65, AttributeDataType.Integer) },
            { "TUNNEL-CLIENT-ENDPOINT", new AttributeInfo(66, AttributeDataType.String) },
            { "TUNNEL-SERVER-ENDPOINT", new AttributeInfo(67, AttributeDataType.String) },
            { "ACCT-TUNNEL-CONNECTION", new AttributeInfo(68, AttributeDataType.String) },
            { "TUNNEL-PASSWORD", new AttributeInfo(69, AttributeDataType.String) },
            { "ARAP-PASSWORD", new AttributeInfo(70, AttributeDataType.Octets) },
            { "ARAP-FEATURES", new AttributeInfo(71, AttributeDataType.Octets) },
            { "ARAP-ZONE-ACCESS", new AttributeInfo(72, AttributeDataType.Integer) },
            { "ARAP-SECURITY", new AttributeInfo(73, AttributeDataType.Integer) },
            { "ARAP-SECURITY-DATA", new AttributeInfo(74, AttributeDataType.String) },
            { "PASSWORD-RETRY", new AttributeInfo(75, AttributeDataType.Integer) },
            { "PROMPT", new AttributeInfo(76, AttributeDataType.Integer) },
            { "CONNECT-INFO", new AttributeInfo(77, AttributeDataType.String) },
            { "CONFIGURATION-TOKEN", new AttributeInfo(78, AttributeDataType.String) },
            { "EAP-MESSAGE", new AttributeInfo(79, AttributeDataType.Octets) },
            { "MESSAGE-AUTHENTICATOR", new AttributeInfo(80, AttributeDataType.Octets, isInternalOnly: true) },
            { "TUNNEL-PRIVATE-GROUP-ID", new AttributeInfo(81, AttributeDataType.String) },
            { "TUNNEL-ASSIGNMENT-ID", new AttributeInfo(82, AttributeDataType.String) },
            { "TUNNEL-PREFERENCE", new AttributeInfo(83, AttributeDataType.Integer) },
            { "ARAP-CHALLENGE-RESPONSE", new AttributeInfo(84, AttributeDataType.Octets) },
            { "ACCT-INTERIM-INTERVAL", new AttributeInfo(85, AttributeDataType.Integer) },
            { "ACCT-TUNNEL-PACKETS-LOST", new AttributeInfo(86, AttributeDataType.Integer) },
            { "NAS-PORT-ID", new AttributeInfo(87, AttributeDataType.String) },
            { "FRAMED-POOL", new AttributeInfo(88, AttributeDataType.String) },
            { "CUI", new AttributeInfo(89, AttributeDataType.Octets) },
            { "TUNNEL-CLIENT-AUTH-ID", new AttributeInfo(90, AttributeDataType.String) },
            { "TUNNEL-SERVER-AUTH-ID", new AttributeInfo(91, AttributeDataType.String) },

            // IPv6 Attributes (95-100, 123, 168-170)
            { "NAS-IPV6-ADDRESS", new AttributeInfo(95, AttributeDataType.Octets) },
            { "FRAMED-INTERFACE-ID", new AttributeInfo(96, AttributeDataType.Octets) },
            { "FRAMED-IPV6-PREFIX", new AttributeInfo(97, AttributeDataType.Octets) },
            { "LOGIN-IPV6-HOST", new AttributeInfo(98, AttributeDataType.Octets) },
            { "FRAMED-IPV6-ROUTE", new AttributeInfo(99, AttributeDataType.String) },
            { "FRAMED-IPV6-POOL", new AttributeInfo(100, AttributeDataType.String) },
            { "DELEGATED-IPV6-PREFIX", new AttributeInfo(123, AttributeDataType.Octets) },
            { "FRAMED-IPV6-ADDRESS", new AttributeInfo(168, AttributeDataType.Octets) },
            { "DNS-SERVER-IPV6-ADDRESS", new AttributeInfo(169, AttributeDataType.Octets) },
            { "ROUTE-IPV6-INFORMATION", new AttributeInfo(170, AttributeDataType.Octets) },
        };

        /// <summary>
        /// Name-to-type entry in the standard table. Type is the wire attribute number, DataType is
        /// the value format a configured attribute defaults to, and IsInternalOnly marks attributes
        /// that must not be offered as configurable.
        /// </summary>
        private class AttributeInfo
        {
            public byte Type { get; }
            public AttributeDataType DataType { get; }
            public bool IsInternalOnly { get; }
            
            /// <summary>
            /// isInternalOnly defaults to false, so only the table rows that pass it explicitly are
            /// excluded from GetConfigurableAttributeNames.
            /// </summary>
            public AttributeInfo(byte type, AttributeDataType dataType, bool isInternalOnly = false)
            {
                Type = type;
                DataType = dataType;
                IsInternalOnly = isInternalOnly;
            }
        }

        /// <summary>
        /// Set of standard RADIUS attributes that should not be sent as custom attributes
        /// These are normally handled by the RADIUS server itself
        /// </summary>
        private static readonly HashSet<byte> InternalOnlyTypes = new HashSet<byte>
        {
            1,  // User-Name
            2,  // User-Password
            3,  // CHAP-Password
            18, // Reply-Message
            24, // State
            33, // Proxy-State
            80  // Message-Authenticator
        };

        /// <summary>
        /// Try to get the attribute type from its name
        /// </summary>
        /// <param name="name">Attribute name (case-insensitive)</param>
        /// <param name="type">The attribute type if found</param>
        /// <returns>True if found, false otherwise</returns>
        public static bool TryGetTypeByName(string name, out byte type)
        {
            // The out value is 0 on every failure path, and 0 is not a type in the table, so
            // callers can tell a miss apart from a real type.
            type = 0;
            
            // Null, empty or whitespace-only names fail at once and never reach ToUpperInvariant.
            if (string.IsNullOrWhiteSpace(name))
                return false;

            // Normalize the name: uppercase and underscores to dashes
            string normalizedName = name.ToUpperInvariant().Replace('_', '-');

            // Table keys are all upper case with dashes, so "framed_ip_address" and
            // "Framed-IP-Address" both resolve to 8. Other spellings, such as spaces, do not
            // match.
            if (StandardAttributeNames.TryGetValue(normalizedName, out AttributeInfo info))
            {
                type = info.Type;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Try to get the attribute type and its default data type from its name
        /// </summary>
        /// <param name="name">Attribute name (case-insensitive)</param>
        /// <param name="type">The attribute type if found</param>
        /// <param name="dataType">The default data type for this attribute</param>
        /// <param name="isInternalOnly">True if this attribute should not be sent as custom attribute</param>
        /// <returns>True if found, false otherwise</returns>
        public static bool TryGetAttributeInfo(string name, out byte type, out AttributeDataType dataType, out bool isInternalOnly)
        {
            // The defaults for a miss are type 0, String and not internal-only. They match what
            // GetDefaultDataType returns for an unknown type.
            type = 0;
            dataType = AttributeDataType.String;
            isInternalOnly = false;
            
            // Same empty-name rule as TryGetTypeByName, so both lookups fail on the same inputs.
            if (string.IsNullOrWhiteSpace(name))
                return false;

            // Normalize the name: uppercase and underscores to dashes
            string normalizedName = name.ToUpperInvariant().Replace('_', '-');

            // Normalisation matches TryGetTypeByName, so a name that resolves there also resolves
            // here and gives the same type.
            if (StandardAttributeNames.TryGetValue(normalizedName, out AttributeInfo info))
            {
                type = info.Type;
                dataType = info.DataType;
                isInternalOnly = info.IsInternalOnly;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Get the default data type for an attribute by its type number
        /// </summary>
        public static AttributeDataType GetDefaultDataType(byte type)
        {
            // This is a linear scan over about 100 entries, because the table is keyed by name,
            // not by type. Each type number appears once in the table, so the first match is the
            // only one.
            foreach (var kvp in StandardAttributeNames)
            {
                if (kvp.Value.Type == type)
                    return kvp.Value.DataType;
            }
            // Numbers missing from the table fall back to String, for example 17, 54, 56-59 and
            // 92-94.
            return AttributeDataType.String; // Default to String for unknown attributes
        }

        /// <summary>
        /// Check if an attribute type is internal-only (shouldn't be sent as custom attribute)
        /// </summary>
        /// <param name="type">The attribute type number</param>
        /// <returns>True if internal only, false otherwise</returns>
        public static bool IsInternalOnlyType(byte type)
        {
            // This uses the separate InternalOnlyTypes set, not the table's IsInternalOnly flags.
            // Both currently list types 1, 2, 3, 18, 24, 33 and 80, and they must be kept in step
            // by hand.
            return InternalOnlyTypes.Contains(type);
        }

        /// <summary>
        /// Get all known standard attribute names
        /// </summary>
        public static IEnumerable<string> GetKnownAttributeNames()
        {
            // Returns the live key collection in the table's upper-case-with-dashes form, not the
            // title-case form shown by GetConfigurableAttributeNames.
            return StandardAttributeNames.Keys;
        }

        /// <summary>
        /// Gets the configurable (non-internal-only) known attribute names
        /// </summary>
        public static List<string> GetConfigurableAttributeNames()
        {
            // A new list is built on each call, so callers may change it freely.
            var names = new List<string>();
            foreach (var kvp in StandardAttributeNames)
            {
                // Internal-only entries are left out, so names such as User-Name and State can
                // never be chosen as custom attributes.
                if (!kvp.Value.IsInternalOnly)
                {
                    // Convert from UPPER-CASE-WITH-DASHES to Title-Case-With-Dashes
                    names.Add(FormatAttributeName(kvp.Key));
                }
            }
            // Sorting uses the default culture comparison on the formatted names, so the order
            // does not follow type numbers.
            names.Sort();
            return names;
        }

        // Manual formatting: convert "FRAMED-IP-ADDRESS" -> "Framed-Ip-Address"
        private static string FormatAttributeName(string upperName)
        {
            // Splitting on '-' keeps the dash positions, so the result still normalises back to
            // the table key. For example, "NAS-IPV6-ADDRESS" becomes "Nas-Ipv6-Address", which
            // maps back to "NAS-IPV6-ADDRESS".
            var parts = upperName.Split('-');
            for (int i = 0; i < parts.Length; i++)
            {
                // An empty part comes from a leading, trailing or doubled dash. It is skipped so
                // that indexing [0] cannot throw.
                if (parts[i].Length > 0)
                {
                    parts[i] = char.ToUpper(parts[i][0]) + parts[i].Substring(1).ToLower();
                }
            }
            return string.Join("-", parts);
        }

        /// <summary>
        /// The data type of this attribute
        /// </summary>
        public AttributeDataType DataType { get; set; }

        /// <summary>
        /// Data type of an attribute value
        /// </summary>
        public enum AttributeDataType
        {
            String,
            Integer,
            IPv4,
            Octets
        }

        /// <summary>
        /// Vendor ID for Vendor-Specific attributes (0 for standard IETF attributes)
        /// </summary>
        public int VendorId { get; set; }

        /// <summary>
        /// Vendor-Specific attribute type within the vendor's namespace
        /// </summary>
        public byte VendorType { get; set; }

        /// <summary>
        /// Create a copy of this attribute
        /// </summary>
        /// <returns>A new instance with the same values</returns>
        public CustomRadiusAttribute Clone()
        {
            // All properties are strings, bytes, ints or enums, so this member-by-member copy
            // shares no mutable state with the original.
            return new CustomRadiusAttribute
            {
                Type = this.Type,
                Name = this.Name,
                Value = this.Value,
                DataType = this.DataType,
                VendorId = this.VendorId,
                VendorType = this.VendorType
            };
        }

        /// <summary>
        /// Returns a string representation suitable for display in a UI
        /// </summary>
        public string ToDisplayString()
        {
            // Vendor-specific attributes are shown by VendorType, not Type. Type stays whatever
            // was set and is not shown here.
            if (IsVendorSpecific)
            {
                string vendorName = GetVendorName(VendorId);
                // Without a Name, the fallback text is built from the number, for example "Type 1"
                // for VendorType 1.
                string subType = !string.IsNullOrEmpty(Name) ? Name : $"Type {VendorType}";
                return $"[VSA] {vendorName} ({VendorId}) {subType} = \"{Value}\" ({DataType})";
            }
            else
            {
                string attrName = !string.IsNullOrEmpty(Name) ? Name : $"Type {Type}";
                return $"{attrName} = \"{Value}\" ({DataType})";
            }
        }

        /// <summary>
        /// True when a vendor ID is set, i.e. this is a Vendor-Specific attribute
        /// </summary>
        public bool IsVendorSpecific => VendorId > 0;

        /// <summary>
        /// Get vendor name from vendor ID (for common vendors)
        /// </summary>
        /// <returns>Vendor name or "Vendor" if not recognized</returns>
        public static string GetVendorName(int vendorId)
        {
            // Only these IDs have names. Any other ID, including 0, shows as "Vendor".
            switch (vendorId)
            {
                case 9: return "Cisco";
                case 311: return "Microsoft";
                case 2636: return "Juniper";
                case 4874: return "Unisphere";
                case 25506: return "HP/H3C";
                case 14988: return "MikroTik";
                case 2352: return "Redback";
                case 529: return "Ascend";
                case 1584: return "Bay Networks";
                case 3076: return "Altiga/Cisco VPN";
                default: return "Vendor";
            }
        }
    }
}
