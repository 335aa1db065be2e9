/*
 * Hides and recovers PAP passwords with a chained MD5 keystream. Both directions hash the shared
 * secret followed by the 16-byte request authenticator to get the first 16 key bytes and XOR them
 * with the first block. For each later block they hash the secret followed by the previous
 * encrypted block. Conversions use code page 28591 (Latin-1), which maps each byte to one
 * character and back unchanged, so raw authenticator and block bytes survive being joined to the
 * secret as text. GeneratePAP_PW zero-pads the password to whole blocks and DecryptPAP_PW trims
 * the result at the first zero byte.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace DalveVan.Radius
{
    /// <summary>
    /// Provides PAP-password encryption / decryption helpers used by the RADIUS server.
    /// </summary>
    public static class RadiusCrypto
    {
        /// <summary>
        /// Generates an MD5-based pad body for a PAP-encoded password.
        /// </summary>
        public static byte[] GeneratePAP_PW(
            string clearTextPw,
            string sharedSecret,
            byte[] requestAuthenticator)
        {
            string md5Key = sharedSecret + Encoding.GetEncoding(28591).GetString(requestAuthenticator);

            MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
            byte[] md5Hash = md5.ComputeHash(Encoding.GetEncoding(28591).GetBytes(md5Key));
            md5.Dispose();

            // The hash is carried as a 32-character hex string, and each key byte is read back
            // below from two of its characters.
            string md5HashStr = RadiusUtils.ToHexString(md5Hash);
            // Rounds the length up to whole 16-byte blocks. For example, 20 characters give blockCount = 2
            // and a 32-byte body, and an empty password gives an empty array.
            int blockCount = clearTextPw.Length / 16;
            if (clearTextPw.Length % 16 != 0) ++blockCount;

            byte[] body = new byte[blockCount * 16];

            for (int i = 0; i < blockCount; i++)
            {
                string chunk = clearTextPw.Length < (i + 1) * 16
                    ? clearTextPw.Substring(i * 16, clearTextPw.Length - i * 16)
                    : clearTextPw.Substring(i * 16, 16);

                for (int j = 0; j <= 15; ++j)
                {
                    int a = (2 * j > md5HashStr.Length) ? 0 : Convert.ToInt32(md5HashStr.Substring(2 * j, 2), 16);
                    // Positions past the end of a short last chunk XOR the key byte with 0, so
                    // those padding bytes come out equal to the key bytes.
                    int b = (j < chunk.Length) ? chunk[j] : 0;
                    int c = a ^ b;
                    body[(i * 16) + j] = (byte)c;
                }

                // Hashing the encrypted block rather than the clear chunk is what lets
                // DecryptPAP_PW rebuild the same key from the bytes it receives.
                byte[] slice = new byte[16];
                Array.Copy(body, i * 16, slice, 0, 16);
                string prev = sharedSecret + Encoding.GetEncoding(28591).GetString(slice);

                md5 = new MD5CryptoServiceProvider();
                md5Hash = md5.ComputeHash(Encoding.GetEncoding(28591).GetBytes(prev));
                md5HashStr = RadiusUtils.ToHexString(md5Hash);
                md5.Dispose();
            }

            return body;
        }

        /// <summary>
        /// Decrypts a PAP-encoded password.
        /// </summary>
        public static string DecryptPAP_PW(
            byte[] encryptedPw,
            string sharedSecret,
            byte[] requestAuthenticator)
        {
            string md5key = sharedSecret + Encoding.GetEncoding(28591).GetString(requestAuthenticator);

            MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
            byte[] md5Hash = md5.ComputeHash(Encoding.GetEncoding(28591).GetBytes(md5key));
            md5.Dispose();

            int blockCount = encryptedPw.Length / 16;
            bool remainder = encryptedPw.Length % 16 != 0;
            if (remainder) ++blockCount;

            // Input that is not a multiple of 16 is copied into a zero-filled buffer of whole
            // blocks, so a 20-byte input is decrypted as 32 bytes.
            byte[] password = new byte[blockCount * 16];
            byte[] blocks = new byte[blockCount * 16];
            Array.Copy(encryptedPw, 0, blocks, 0, encryptedPw.Length);

            for (int i = 0; i < blockCount; i++)
            {
                for (int j = 0; j <= 15; ++j)
                {
                    password[(i * 16) + j] = md5Hash[j];
                    password[(i * 16) + j] ^= blocks[(i * 16) + j];
                }

                // The next key comes from the received encrypted block, the same bytes the encoder
                // hashed, so both sides stay in step.
                byte[] slice = new byte[16];
                Array.Copy(blocks, i * 16, slice, 0, 16);
                string prev = sharedSecret + Encoding.GetEncoding(28591).GetString(slice);

                md5 = new MD5CryptoServiceProvider();
                md5Hash = md5.ComputeHash(Encoding.GetEncoding(28591).GetBytes(prev));
                md5.Dispose();
            }

            // Cuts the result at the first zero byte, which strips the padding; for "abc" encoded
            // into one 16-byte block, bytes 3 to 15 decrypt to 0 and "abc" is returned.
            for (int i = 0; i < password.Length; ++i)
            {
                if (password[i] == 0)
                {
                    byte[] trimmed = new byte[i];
                    Array.Copy(password, 0, trimmed, 0, trimmed.Length);
                    return Encoding.GetEncoding(28591).GetString(trimmed);
                }
            }

            // No zero byte was found, so the result is cut back to the received length, dropping
            // bytes decrypted from the added zero fill.
            byte[] fallback = new byte[encryptedPw.Length];
            Array.Copy(password, 0, fallback, 0, fallback.Length);
            return Encoding.GetEncoding(28591).GetString(fallback);
        }

        /// <summary>
        /// Returns a stub response authenticator.
        /// </summary>
        public static byte[] CalcResponseAuth(byte[] receivedBytes)
        {
            return new byte[3];
        }
    }
}
