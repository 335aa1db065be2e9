using System;
using System.Security.Cryptography;
using System.Text;

namespace DalveVan.Radius
{
    /// <summary>
    /// Provides DPAPI encryption/decryption for sensitive settings values
    /// (e.g. subscriptionId), scoped to the local machine.
    ///
    /// Encrypted strings are prefixed with "enc:" so they can be distinguished
    /// from legacy plaintext values on read. When reading, "enc:" strings are
    /// unprotected; plaintext strings are returned as-is.
    ///
    /// Layout: "enc:" + BASE64(DPAPI_PROTECTED_BYTES)
    /// </summary>
    public static class DpapiHelper
    {
        /// <summary>
        /// The prefix is compared ordinally and case-sensitively, so "ENC:..." is treated as
        /// plaintext.
        /// </summary>
        public const string EncryptedPrefix = "enc:";
        /// <summary>
        /// Protect and Unprotect must use these same entropy bytes. Changing them makes every
        /// stored value undecryptable, and Decrypt then returns the raw "enc:" text.
        /// </summary>
        private static readonly byte[] Entropy = Encoding.UTF8.GetBytes("PelreZa-RADIUS-2025");

        /// <summary>
        /// Encrypts plainText with DPAPI (DataProtectionScope.LocalMachine)
        /// and returns the base64 string prefixed with "enc:".
        /// Returns the input unchanged if the call fails, so settings can always be saved.
        /// </summary>
        public static string Encrypt(string plainText)
        {
            // Null and empty values are stored unchanged, without a prefix.
            if (string.IsNullOrEmpty(plainText)) return plainText;
            try
            {
                byte[] encrypted = ProtectedData.Protect(
                    Encoding.UTF8.GetBytes(plainText), Entropy, DataProtectionScope.LocalMachine);
                // Output layout: "enc:" followed by base64. Base64 contains no ':', so the prefix
                // is unambiguous.
                return EncryptedPrefix + Convert.ToBase64String(encrypted);
            }
            catch (Exception ex)
            {
                RadiusUtils.WriteTraceFile("DPAPI Encrypt failed: " + ex.Message + ". Value will be stored as plaintext.");
                // On failure the plaintext is returned, and it will be saved without a prefix.
                return plainText;
            }
        }

        /// <summary>
        /// Decrypts a "enc:" prefixed DpapiHelper string.
        /// Returns the input unchanged if it is not prefixed (backward compat with plaintext)
        /// or if decryption fails (e.g. different machine).
        /// </summary>
        public static string Decrypt(string value)
        {
            if (string.IsNullOrEmpty(value)) return value;
            // Values without the prefix are returned unchanged, so stored plaintext still reads
            // correctly.
            if (!value.StartsWith(EncryptedPrefix, StringComparison.Ordinal)) return value;
            try
            {
                // Both bad base64 and a machine mismatch end in the catch below.
                byte[] encrypted = Convert.FromBase64String(value.Substring(EncryptedPrefix.Length));
                byte[] decrypted = ProtectedData.Unprotect(
                    encrypted, Entropy, DataProtectionScope.LocalMachine);
                return Encoding.UTF8.GetString(decrypted);
            }
            catch (Exception ex)
            {
                RadiusUtils.WriteTraceFile("DPAPI Decrypt failed: " + ex.Message + ". Returning raw value.");
                // Returning raw value allows the caller to clear the invalid credential
                // and prompt for re-entry rather than crash
                return value;
            }
        }

        /// <summary>
        /// Returns true if the value is already DPAPI-encrypted with the "enc:" prefix.
        /// </summary>
        public static bool IsEncrypted(string value)
        {
            return !string.IsNullOrEmpty(value) && value.StartsWith(EncryptedPrefix, StringComparison.Ordinal);
        }
    }
}
