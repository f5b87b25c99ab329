/*
 * Computes the MD5 digest of a string's UTF-8 bytes as text; Criptografia.GerarMD5 only forwards
 * to CryptoUtil.GetMD5Hash.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace JalneVik.Helpers
{
    public class Criptografia
    {
        internal static string GerarMD5(string prodSTR)
        {
            return CryptoUtil.GetMD5Hash(prodSTR);
        }
    }

    public class CryptoUtil
    {
        public static string GetMD5Hash(string input)
        {
            // Convert the input string to a byte array and compute the hash.
            using (MD5 md5Hash = MD5.Create())
            {
                var data = md5Hash.ComputeHash(Encoding.UTF8.GetBytes(input));
                // The 16-byte digest becomes 32 lowercase hex characters, so equal inputs give
                // identical strings.
                return Convert.ToHexStringLower(data);
            }
        }

    }
}
