/*
 * Encrypts strings to bytes, and decrypts byte arrays, files or streams back to strings, with
 * RijndaelManaged and one key and IV held on the instance. InitializeKey must run first. Until it
 * does, Key and Iv are null and each encrypt or decrypt call throws ArgumentNullException.
 * DecryptStream and DecryptFile only collect the bytes and then share DecryptBytes, and Encrypt
 * forwards to EncryptString.
 */
using System;
using System.IO;
using System.Security.Cryptography;

namespace Alrinor.Scanning.View.Model
{
    

    class StringCrypt
    {
        public byte[] Key
        {
            get { return this.key; }
            private set
            {
                this.key = value;
            }
        }
        public byte[] Iv
        {
            get { return this.iv; }
            private set
            {
                this.iv = value;
            }
        }

        byte[] key;
        byte[] iv;

        public void InitializeKey()
        {
            // 32 bytes give RijndaelManaged a 256-bit key, and the 16-byte IV below matches its
            // default 128-bit block size. Both directions use the same pair.
            this.Key = new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
            
            this.Iv = new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
        }

       
        public string DecryptStream(Stream stream)
        {
           
            byte[] bytesToBeDecrypted = ReadAllBytes(stream);
            return DecryptBytes(bytesToBeDecrypted);
        }

        public string DecryptFile(string path)
        {
            
            byte[] bytesToBeDecrypted = File.ReadAllBytes(path);
            return DecryptBytes(bytesToBeDecrypted);
        }

        public byte[] Encrypt(string plainText)
        {
            return EncryptString(plainText);
        }

       
        /// <summary>
        /// Copies from the stream's current position to its end in 16 KiB chunks, stopping when
        /// Read returns 0. An exhausted stream gives an empty array, which DecryptBytes then
        /// rejects.
        /// </summary>
        byte[] ReadAllBytes(Stream input)
        {
           
            byte[] buffer = new byte[4 * 4096]; byte[] result; 
            using (MemoryStream output = new MemoryStream())
            { 
                int bytesRead; 
                while ((bytesRead = input.Read(buffer, 0, buffer.Length)) > 0) 
                { 
                    output.Write(buffer, 0, bytesRead); 
                } 
                result = output.ToArray();
            }
            return result;

        }

        string DecryptBytes(byte[] cipherText)
        {
           
            // An empty array is rejected just like null, with ArgumentNullException.
            if (cipherText == null || cipherText.Length <= 0)
                throw new ArgumentNullException("cipherText");
            if (Key == null || Key.Length <= 0)
                throw new ArgumentNullException("Key");
            if (Iv == null || Iv.Length <= 0)
                throw new ArgumentNullException("Iv");

            
            string plaintext = null;

            using (RijndaelManaged rijAlg = new RijndaelManaged())
            {
                
                rijAlg.Key = Key;
                rijAlg.IV = Iv;

                
                ICryptoTransform decryptor = rijAlg.CreateDecryptor(rijAlg.Key, rijAlg.IV);

                
                // The chain is a MemoryStream over the cipher bytes, then a CryptoStream that
                // decrypts and strips padding, then a StreamReader that decodes the text.
                using (MemoryStream msDecrypt = new MemoryStream(cipherText))
                {
                    using (CryptoStream csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read))
                    {
                        using (StreamReader srDecrypt = new StreamReader(csDecrypt))
                        {
                            plaintext = srDecrypt.ReadToEnd();
                        }
                    }
                }
            }

            return plaintext;
        }

        byte[] EncryptString(string plainText)
        {
            // An empty string throws just like null, so no cipher text is ever produced for "".
            if (plainText == null || plainText.Length <= 0)
                throw new ArgumentNullException("plainText");
            if (Key == null || Key.Length <= 0)
                throw new ArgumentNullException("Key");
            if (Iv == null || Iv.Length <= 0)
                throw new ArgumentNullException("Iv");
            
            
            byte[] encrypted;

            using (var rijAlg = new RijndaelManaged())
            {
               
                rijAlg.Key = Key;
                rijAlg.IV = Iv;
                ICryptoTransform encryptor = rijAlg.CreateEncryptor(rijAlg.Key, rijAlg.IV);
                
                using (MemoryStream msEncrypt = new MemoryStream())
                {
                    
                    using (CryptoStream csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write))
                    {
                        using (StreamWriter swEncrypt = new StreamWriter(csEncrypt))
                        {
                            swEncrypt.Write(plainText);
                        }
                        // This is read only after the writer is disposed. Disposing it closes the
                        // CryptoStream, which writes the final padded block. MemoryStream.ToArray
                        // still works on a closed stream.
                        encrypted = msEncrypt.ToArray();
                    }
                }
            }

            
            return encrypted;
        }


    }
}
