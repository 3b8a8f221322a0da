/*
 * xUnit tests for Crypt: string round trips for DES and TripleDES, fixed MD5 and SHA1 digests,
 * empty and null input, file encryption both to a second file and in place, and missing source
 * files.
 */
using System;
using System.IO;
using System.Text;
using Jalmera.Core;
using Xunit;

namespace Jalmera.Core.Tests
{
    public class CryptTests
    {
        [Theory]
        [InlineData(Crypt.EncryptType.DES, "8charkey")]
        [InlineData(Crypt.EncryptType.DES, "")]
        [InlineData(Crypt.EncryptType.TripleDES, "abcdefghijklmnopqrstuvwx")]
        [InlineData(Crypt.EncryptType.TripleDES, "")]
        public void EncryptThenDecryptGivesTheTextBack(Crypt.EncryptType type, string key)
        {
            // Mixing CJK and accented Latin characters makes the round trip check the text
            // encoding as well as the cipher.
            string text = "加密 Jalmera ünïcode";
            string cipher = Crypt.Encrypt(type, text, key);
            Assert.NotEqual(text, cipher);
            Assert.Equal(text, Crypt.Decrypt(type, cipher, key));
        }

        [Fact]
        public void HashesAndEmptyTextAndBadTripleDesKey()
        {
            // The hash types ignore the key (null here) and return Base64: 24 characters for the
            // 16-byte MD5 digest, 28 for the 20-byte SHA1 one.
            Assert.Equal("l8z1niHWthVBN6PEtcYEZA==", Crypt.Encrypt(Crypt.EncryptType.MD5, "Jalmera", null));
            Assert.Equal("+vypRjpN/nd9HpoOWwoKHEx43WY=", Crypt.Encrypt(Crypt.EncryptType.SHA1, "Jalmera", null));
            // Empty text and a null cipher both give an empty string rather than an exception.
            Assert.Equal("", Crypt.Encrypt(Crypt.EncryptType.DES, "", "8charkey"));
            Assert.Equal("", Crypt.Decrypt(Crypt.EncryptType.DES, null, "8charkey"));
            // An 11-character TripleDES key must throw, although an empty one works.
            Assert.ThrowsAny<Exception>(() => Crypt.Encrypt(Crypt.EncryptType.TripleDES, "text", "tooshortkey"));
        }

        [Fact]
        public void EncryptFileThenDecryptFileGivesTheBytesBack()
        {
            byte[] bytes = Encoding.UTF8.GetBytes("odd 加密 bytes!");
            string plain = Path.GetTempFileName();
            string cipher = plain + ".des";
            string back = plain + ".back";
            try
            {
                File.WriteAllBytes(plain, bytes);
                Assert.True(Crypt.EncryptFile(plain, cipher, "8charkey"));
                Assert.NotEqual(bytes, File.ReadAllBytes(cipher));
                Assert.True(Crypt.DecryptFile(cipher, back, "8charkey"));
                Assert.Equal(bytes, File.ReadAllBytes(back));

                // The one-path overloads encrypt and decrypt in place, overwriting the file.
                Crypt.EncryptFile(plain, "8charkey");
                Assert.NotEqual(bytes, File.ReadAllBytes(plain));
                Crypt.DecryptFile(plain, "8charkey");
                Assert.Equal(bytes, File.ReadAllBytes(plain));

                // A missing source throws FileNotFoundException instead of returning false.
                Assert.Throws<FileNotFoundException>(() => Crypt.EncryptFile(plain + ".missing", cipher, "8charkey"));
                Assert.Throws<FileNotFoundException>(() => Crypt.DecryptFile(plain + ".missing", back, "8charkey"));
            }
            finally
            {
                File.Delete(plain);
                File.Delete(cipher);
                File.Delete(back);
            }
        }

        [Fact]
        public void GetMD5StringIsTheLowerCaseHexDigest()
        {
            // GetMD5String gives 32 lowercase hex characters, unlike Encrypt with MD5, which gives
            // Base64.
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", Crypt.GetMD5String("abc"));
        }
    }
}
