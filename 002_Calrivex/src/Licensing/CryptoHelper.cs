/*
 * Hashes a string by encoding it as UTF-7, taking its SHA-1 digest and returning the 20 digest
 * bytes as a 28-character Base64 string.
 */
using System;
using System.Text;
using System.Security.Cryptography;

namespace Calrivex.Licensing
{
    public class CryptoHelper
    {
        public static string Hash(string data)
        {
            SHA1CryptoServiceProvider sha1CSP = new SHA1CryptoServiceProvider();
            UTF7Encoding utf7Encoding = new UTF7Encoding();
            byte[] raw = utf7Encoding.GetBytes(data);
            byte[] sha1Data = sha1CSP.ComputeHash(raw);
            string sha1Hash = Convert.ToBase64String(sha1Data);
            return sha1Hash;
        }
    }
}
