/*
 * Encrypts strings to Base64 AES ciphertext and decrypts them back, with both directions deriving
 * the same AES key and IV from one static key string. Each call rederives that key material,
 * configures the single shared provider under a lock, and streams the bytes through an encryptor
 * or decryptor. Because the key and IV never change, equal plaintexts always give equal
 * ciphertexts.
 */
namespace Ixvetia.EnergyServer.Framework
{
    using System.IO;
    using System.Security.Cryptography;
    using System.Text;

    public static class AESCrypto
    {
        #region Private Fields

        private const string _secretKey = "<SECRET_KEY>";
        /// <summary>
        /// Both methods share this instance and change its sizes, Key and IV on every call, so each
        /// use happens inside a lock on it.
        /// </summary>
        private static AesManaged _aesProvider;

        #endregion Private Fields

        #region Public Constructors

        static AESCrypto()
        {
            _aesProvider = new AesManaged();
        }

        #endregion Public Constructors

        #region Public Methods

        public static string AESEncrypt(string input)
        {
            // Null or empty input skips encryption, and the method returns this empty string.
            string encirpted = string.Empty;

            if (!string.IsNullOrEmpty(input))
            {
                byte[] cypherText = Encoding.UTF8.GetBytes(input);
                // The key bytes also serve as the PBKDF2 salt, so the derived bytes depend only on
                // the key string.
                byte[] secretKeyBytes = Encoding.UTF8.GetBytes(_secretKey);

                // Generate block+key from string
                Rfc2898DeriveBytes derivedBlock = new Rfc2898DeriveBytes(_secretKey, secretKeyBytes);
                lock (_aesProvider)
                {
                    _aesProvider.BlockSize = _aesProvider.LegalBlockSizes[0].MaxSize;
                    _aesProvider.KeySize = _aesProvider.LegalKeySizes[0].MaxSize;
                    // The key takes the first 32 derived bytes and the IV the next 16, because AES
                    // allows keys of up to 256 bits and uses 128-bit blocks. AESDecrypt must read
                    // them in the same order.
                    _aesProvider.Key = derivedBlock.GetBytes(_aesProvider.KeySize / 8);
                    _aesProvider.IV = derivedBlock.GetBytes(_aesProvider.BlockSize / 8);

                    using (var ict = _aesProvider.CreateEncryptor())
                    {
                        using (MemoryStream mStream = new MemoryStream())
                        {
                            using (CryptoStream cStream = new CryptoStream(mStream, ict, CryptoStreamMode.Write))
                            {
                                cStream.Write(cypherText, 0, cypherText.Length);
                                cStream.Flush();
                                // Closing the stream writes the final padded block. ToArray still
                                // works on the closed MemoryStream. For example, 3 UTF-8 bytes pad
                                // to one 16-byte block, which encodes to 24 Base64 characters.
                                cStream.Close();

                                var cryptedBytes = mStream.ToArray();
                                encirpted = System.Convert.ToBase64String(cryptedBytes);
                            }
                        }
                    }
                }
            }
            return encirpted;
        }

        public static string AESDecrypt(string input)
        {
            string decrypted = string.Empty;

            if (!string.IsNullOrEmpty(input))
            {
                try
                {
                    // Input that is not valid Base64 throws here and is handled by the catch
                    // below.
                    byte[] cypherText = System.Convert.FromBase64String(input);
                    byte[] secretKeyBytes = Encoding.UTF8.GetBytes(_secretKey);

                    Rfc2898DeriveBytes derivedBlock = new Rfc2898DeriveBytes(_secretKey, secretKeyBytes);
                    lock (_aesProvider)
                    {
                        _aesProvider.BlockSize = _aesProvider.LegalBlockSizes[0].MaxSize;
                        _aesProvider.KeySize = _aesProvider.LegalKeySizes[0].MaxSize;
                        _aesProvider.Key = derivedBlock.GetBytes(_aesProvider.KeySize / 8);
                        _aesProvider.IV = derivedBlock.GetBytes(_aesProvider.BlockSize / 8);

                        using (var ict = _aesProvider.CreateDecryptor())
                        {
                            using (MemoryStream mStream = new MemoryStream())
                            {
                                using (CryptoStream cStream = new CryptoStream(mStream, ict, CryptoStreamMode.Write))
                                {
                                    // Disposing the CryptoStream when this block ends finishes
                                    // decryption and removes the padding, so mStream must be read
                                    // after this point.
                                    cStream.Write(cypherText, 0, cypherText.Length);
                                }

                                byte[] arrDecrypted = mStream.ToArray();

                                decrypted = Encoding.UTF8.GetString(arrDecrypted, 0, arrDecrypted.Length);
                            }
                        }
                    }
                }
                catch
                {
                    // On any failure, such as bad Base64, bad padding or a wrong key, the input is
                    // returned unchanged.
                    decrypted = input;
                }
            }

            return decrypted;
        }

        #endregion Public Methods
    }
}
