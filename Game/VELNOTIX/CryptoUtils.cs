using System;
using System.Security.Cryptography;

namespace VELNOTIX
{
    /// <summary>
    /// The encryption of the files this client downloads from its server (module plug-ins,
    /// language table, net-file configs). AES-GCM with the key below; an encrypted file is
    /// nonce(12) | tag(16) | ciphertext.
    /// </summary>
    public static class CryptoUtils
    {
        private const int NonceSize = 12;
        private const int TagSize = 16;

        private static readonly byte[] Key =
        {
            0xEE, 0xAC, 0xA9, 0xDA, 0xF0, 0xD9, 0xB0, 0x30, 0xC8, 0x93, 0x65, 0x15, 0xA5, 0x4C, 0x09, 0x03,
            0x72, 0x6C, 0x2C, 0xE8, 0x53, 0xE9, 0x2C, 0x80, 0x55, 0xA7, 0x81, 0xEE, 0x1D, 0xCA, 0x39, 0xEA,
        };

        /// <summary>
        /// Replaces data with its plain bytes. Returns false and leaves data untouched when it is
        /// too short or does not decrypt with the key (wrong key, changed bytes, not encrypted).
        /// </summary>
        public static bool DecryptData(ref byte[] data)
        {
            if (data == null || data.Length < NonceSize + TagSize)
            {
                return false;
            }

            byte[] plain = new byte[data.Length - NonceSize - TagSize];
            try
            {
                using (AesGcm aes = new AesGcm(Key, TagSize))
                {
                    aes.Decrypt(new ReadOnlySpan<byte>(data, 0, NonceSize),
                        new ReadOnlySpan<byte>(data, NonceSize + TagSize, plain.Length),
                        new ReadOnlySpan<byte>(data, NonceSize, TagSize),
                        plain);
                }
            }
            catch (CryptographicException)
            {
                return false;
            }

            data = plain;
            return true;
        }

        /// <summary>
        /// Replaces data with its encrypted form under a fresh random nonce, the pair of
        /// DecryptData. Returns false for null.
        /// </summary>
        public static bool EncryptData(ref byte[] data)
        {
            if (data == null)
            {
                return false;
            }

            byte[] result = new byte[NonceSize + TagSize + data.Length];
            Span<byte> nonce = new Span<byte>(result, 0, NonceSize);
            RandomNumberGenerator.Fill(nonce);
            using (AesGcm aes = new AesGcm(Key, TagSize))
            {
                aes.Encrypt(nonce, data,
                    new Span<byte>(result, NonceSize + TagSize, data.Length),
                    new Span<byte>(result, NonceSize, TagSize));
            }

            data = result;
            return true;
        }
    }
}
