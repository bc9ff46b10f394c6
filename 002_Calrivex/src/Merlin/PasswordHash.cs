/*
 * Creates and checks salted PBKDF2 password hashes, stored as one string of the form
 * iterations:salt:hash with the salt and hash in Base64. CreateHash draws a random salt, derives
 * the key and writes all three parts. ValidatePassword reads the parts back and derives again from
 * the candidate password, using the stored salt, iteration count and length. It then compares the
 * bytes in a time that does not depend on where they first differ.
 */
using System;
using System.Security.Cryptography;

namespace Calrivex.Merlin
{
    public class PasswordHash
    {
        // The following constants may be changed without breaking existing hashes.
        public const int SALT_BYTE_SIZE = 24;
        public const int HASH_BYTE_SIZE = 24;
        public const int PBKDF2_ITERATIONS = 1000;

        public const int ITERATION_INDEX = 0;
        public const int SALT_INDEX = 1;
        public const int PBKDF2_INDEX = 2;

        public static string CreateHash(string password)
        {
            // Generate a random salt
            RNGCryptoServiceProvider csprng = new RNGCryptoServiceProvider();
            byte[] salt = new byte[SALT_BYTE_SIZE];
            csprng.GetBytes(salt);

            // Hash the password and encode the parameters
            byte[] hash = PBKDF2(password, salt, PBKDF2_ITERATIONS, HASH_BYTE_SIZE);
            // Example: with 1000 iterations and a 24-byte salt and hash, each Base64 part is 32
            // characters long, giving 1000, then 32 characters, then 32 characters, joined by
            // colons.
            return PBKDF2_ITERATIONS + ":" +
                   Convert.ToBase64String(salt) + ":" +
                   Convert.ToBase64String(hash);
        }
        public static bool ValidatePassword(string password, string correctHash)
        {
            // Extract the parameters from the hash
            char[] delimiter = {':'};
            string[] split = correctHash.Split(delimiter);
            int iterations = int.Parse(split[ITERATION_INDEX]);
            byte[] salt = Convert.FromBase64String(split[SALT_INDEX]);
            byte[] hash = Convert.FromBase64String(split[PBKDF2_INDEX]);

            // Using the stored hash's length rather than HASH_BYTE_SIZE lets hashes of another
            // size still validate.
            byte[] testHash = PBKDF2(password, salt, iterations, hash.Length);
            return SlowEquals(hash, testHash);
        }
        private static bool SlowEquals(byte[] a, byte[] b)
        {
            // Seeding diff with the XOR of the lengths makes arrays of unequal length fail, even
            // though the loop stops at the shorter one. OR-ing every byte difference avoids an
            // early exit.
            uint diff = (uint)a.Length ^ (uint)b.Length;
            for (int i = 0; i < a.Length && i < b.Length; i++)
                diff |= (uint)a[i] ^ (uint)b[i];
            return diff == 0;
        }
        private static byte[] PBKDF2(string password, byte[] salt, int iterations, int outputBytes)
        {
            Rfc2898DeriveBytes pbkdf2 = new Rfc2898DeriveBytes(password, salt);
            pbkdf2.IterationCount = iterations;
            return pbkdf2.GetBytes(outputBytes);
        }
    }
}
