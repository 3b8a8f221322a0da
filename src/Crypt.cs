/*
 * Provides static string encryption and hashing plus whole-file DES encryption, all keyed by
 * caller-supplied strings with built-in fallbacks when the key is null or empty. Encrypt
 * dispatches on EncryptType: DES returns Base64, TripleDES returns lowercase hex, and MD5 and SHA1
 * return Base64 digests. Decrypt reverses only the two cipher cases and expects the matching text
 * format. The string DES path turns the key and IV into 8-byte keys from the first eight hex
 * characters of GetMD5String, while the file methods use the raw ASCII key bytes, so output from
 * one path cannot be read by the other. No state is shared between calls.
 */
using System;
using System.Text;
using System.IO;
using System.Security.Cryptography;
namespace Jalmera.Core
{
    public class Crypt
    {
        /// <summary>
        /// MD5 and SHA1 take the implicit values 3 and 4. They select one-way digests, so Decrypt
        /// has no branch for them and returns an empty string when given either.
        /// </summary>
        public enum EncryptType
        {
            DES = 1,
            TripleDES = 2,
            MD5,
            SHA1
        }
        //加密
        public static string Encrypt(EncryptType _EncryptType, string strEncrypt, string sKey)
        {
            // Null or empty input returns early, before any key handling, so an empty string is
            // never turned into a padding-only block. Decrypt does the same, which keeps the round
            // trip consistent.
            if (string.IsNullOrEmpty(strEncrypt)) return string.Empty;
            string result = string.Empty;
            switch (_EncryptType)
            {
                case EncryptType.DES:
                    try
                    {
                        DESCryptoServiceProvider cryptoservice = new DESCryptoServiceProvider();
                        // Text bytes come from the machine's default code page, so Decrypt must
                        // run with the same default encoding for characters outside ASCII to
                        // survive the round trip.
                        byte[] inputByte = Encoding.Default.GetBytes(strEncrypt);
                        if (string.IsNullOrEmpty(sKey) || sKey == "")
                        {
                            sKey = "YOUR_KEY";
                        }
                        string sIV = "YOUR_IV_";
                        // GetMD5String yields 32 lowercase hex characters, and the first 8 of
                        // them, taken as ASCII, form the 8-byte DES key, so every key byte is one
                        // of 0-9 or a-f. The IV is derived the same way from a fixed string, so
                        // the same input and key always give the same output.
                        cryptoservice.Key = Encoding.ASCII.GetBytes(GetMD5String(sKey).Substring(0, 8));
                        cryptoservice.IV = Encoding.ASCII.GetBytes(GetMD5String(sIV).Substring(0, 8));
                        MemoryStream ms = new MemoryStream();
                        CryptoStream cs = new CryptoStream(ms, cryptoservice.CreateEncryptor(), CryptoStreamMode.Write);
                        cs.Write(inputByte, 0, inputByte.Length);
                        // FlushFinalBlock writes the final padded block. With the default PKCS7
                        // padding and 8-byte blocks, 3 input bytes become 8 output bytes (12
                        // Base64 characters), and 8 input bytes become 16.
                        cs.FlushFinalBlock();
                        result = Convert.ToBase64String(ms.ToArray());
                    }
                    catch (Exception e)
                    {
                        // Any failure in this branch surfaces as a plain Exception carrying the
                        // original message.
                        throw new Exception(e.Message);
                    }
                    break;
                case EncryptType.MD5:
                    // Hashes the UTF-16 bytes of the text, so "a" is hashed as the two bytes 61
                    // 00. The SHA1 branch uses UTF-8 instead, so the two digests are not taken
                    // over the same bytes.
                    byte[] signDataBytes = Encoding.Unicode.GetBytes(strEncrypt.ToCharArray());
                    HashAlgorithm hashAlgorithm = new MD5CryptoServiceProvider();
                    byte[] hashBytes = hashAlgorithm.ComputeHash(signDataBytes);
                    // The 16-byte digest becomes 24 Base64 characters, the last two being padding.
                    result = Convert.ToBase64String(hashBytes);
                    break;
                case EncryptType.SHA1:
                    HashAlgorithm sha1 = new SHA1CryptoServiceProvider();
                    byte[] sha1InputBytes = Encoding.UTF8.GetBytes(strEncrypt);
                    byte[] sha1HashBytes = sha1.ComputeHash(sha1InputBytes);
                    // The 20-byte SHA1 digest becomes 28 Base64 characters.
                    result = Convert.ToBase64String(sha1HashBytes);
                    break;
                case EncryptType.TripleDES:
                    try
                    {
                        //待加密字节数据 
                        byte[] bytIn = Encoding.Default.GetBytes(strEncrypt);

                        //初始化支持3次data加密的类
                        TripleDESCryptoServiceProvider cryptotedes = new TripleDESCryptoServiceProvider();
                        if (string.IsNullOrEmpty(sKey) || sKey == "")
                        {
                            sKey = "YOUR_24_CHAR_TRIPLE_KEY!";
                        }
                        // The key string's ASCII bytes are used directly. TripleDES accepts only
                        // 16- or 24-byte keys, so any other length fails when Key is set and is
                        // rewrapped by the catch below.
                        string sIV = "YOUR_IV_";
                        //sKey必须为长度24的字符串
                        cryptotedes.Key = Encoding.ASCII.GetBytes(sKey);
                        //sIV必须为长度8的字符串
                        cryptotedes.IV = Encoding.ASCII.GetBytes(sIV);
                        MemoryStream ms = new MemoryStream();
                        CryptoStream cs = new CryptoStream(ms, cryptotedes.CreateEncryptor(), CryptoStreamMode.Write);
                        cs.Write(bytIn, 0, bytIn.Length);
                        cs.FlushFinalBlock();
                        // Each ciphertext byte becomes two hex digits, so the output is twice the
                        // padded length. For example, 5 input bytes pad to 8 and give 16
                        // characters. Decrypt parses this form back in pairs.
                        StringBuilder ret = new StringBuilder();
                        foreach (byte b in ms.ToArray())
                        {
                            ret.AppendFormat("{0:x2}", b);//x: 转化为16进制,x2: 两位数的16进制数
                        }
                        result = ret.ToString();
                    }
                    catch (Exception e)
                    {
                        throw new Exception(e.Message);
                    }
                    break;
            }
            return result;
        }

        /// <summary>
        /// 解密数据
        /// </summary>
        /// <param name="_EncryptType">加密方式</param>
        /// <param name="strDecrypt">被解密的数据</param>
        /// <param name="sKey">密钥</param>
        /// <returns>已解密的数据</returns>
        public static string Decrypt(EncryptType _EncryptType, string strDecrypt, string sKey)
        {
            if (string.IsNullOrEmpty(strDecrypt)) return string.Empty;
            string result = string.Empty;
            switch (_EncryptType)
            {
                case EncryptType.DES:
                    try
                    {
                        DESCryptoServiceProvider cryptoservice = new DESCryptoServiceProvider();
                        if (string.IsNullOrEmpty(sKey) || sKey == "")
                        {
                            sKey = "YOUR_KEY";
                        }
                        string sIV = "YOUR_IV_";
                        // The input must be the Base64 produced by Encrypt's DES branch. Malformed
                        // Base64 throws here and is rewrapped by the catch.
                        byte[] inputByte = Convert.FromBase64String(strDecrypt);
                        // Key and IV are derived exactly as in Encrypt. A different key usually
                        // fails the padding check in FlushFinalBlock.
                        cryptoservice.Key = Encoding.ASCII.GetBytes(GetMD5String(sKey).Substring(0, 8));
                        cryptoservice.IV = Encoding.ASCII.GetBytes(GetMD5String(sIV).Substring(0, 8));
                        MemoryStream ms = new MemoryStream();
                        CryptoStream cs = new CryptoStream(ms, cryptoservice.CreateDecryptor(), CryptoStreamMode.Write);
                        cs.Write(inputByte, 0, inputByte.Length);
                        cs.FlushFinalBlock();
                        // Decoded with the default code page, matching the encoding used when
                        // encrypting.
                        result = Encoding.Default.GetString(ms.ToArray());
                    }
                    catch (Exception e)
                    {
                        throw new Exception(e.Message);
                    }
                    break;
                case EncryptType.TripleDES:
                    try
                    {
                        //初始化支持3次data解密的类
                        TripleDESCryptoServiceProvider cryptotedes = new TripleDESCryptoServiceProvider();
                        if (string.IsNullOrEmpty(sKey) || sKey == "")
                        {
                            sKey = "YOUR_24_CHAR_TRIPLE_KEY!";
                        }
                        string sIV = "YOUR_IV_";
                        //加密后被转换为16进制的string型数据
                        byte[] inputByte = new byte[strDecrypt.Length / 2];
                        // Each pair of hex digits becomes one byte, so "0aff" gives 0x0A and 0xFF.
                        // An odd trailing character is dropped by the integer division, and a
                        // non-hex pair throws in Convert.ToInt32.
                        for (int x = 0; x < strDecrypt.Length / 2; x++)
                        {
                            inputByte[x] = (byte)Convert.ToInt32(strDecrypt.Substring(x * 2, 2), 16);
                        }
                        //sKey必须为长度24的字符串
                        cryptotedes.Key = Encoding.ASCII.GetBytes(sKey);
                        //sIV必须为长度8的字符串
                        cryptotedes.IV = Encoding.ASCII.GetBytes(sIV);
                        MemoryStream ms = new MemoryStream();
                        CryptoStream cs = new CryptoStream(ms, cryptotedes.CreateDecryptor(), CryptoStreamMode.Write);
                        cs.Write(inputByte, 0, inputByte.Length);
                        cs.FlushFinalBlock();
                        result = Encoding.Default.GetString(ms.ToArray());
                    }
                    catch (Exception e)
                    {
                        // Unlike the DES branch, this branch rethrows the caught exception itself
                        // rather than wrapping it.
                        throw e;
                    }
                    break;
            }
            return result;
        }
        /// <summary>
        /// DES加密文件
        /// </summary>
        /// <param name="filePath">被加密的文件</param>
        /// <param name="outPath">加密后的输出路径</param>
        /// <param name="sKey">密钥</param>
        /// <returns></returns>
        public static bool EncryptFile(string filePath, string outPath, string sKey)
        {
            // Returns true on success. A missing file and every failure inside throw instead, so
            // false is never returned.
            bool result = false;
            bool isExist = File.Exists(filePath);
            string sIV = string.Empty;
            if (isExist)
            {
                DESCryptoServiceProvider cryptoservice = new DESCryptoServiceProvider();
                //加密所需的key和IV都是八个传统的字符
                if (string.IsNullOrEmpty(sKey) || sKey == "")
                {
                    sKey = "YOUR_KEY";
                }
                sIV = "YOUR_IV_";
                // Key and IV are the raw ASCII bytes here, not the MD5-derived bytes used by
                // Encrypt's DES branch, so a file encrypted here cannot be decrypted with Decrypt
                // and the same key.
                byte[] IV = Encoding.ASCII.GetBytes(sIV);
                byte[] Key = Encoding.ASCII.GetBytes(sKey);
                //读取文件数据
                byte[] btEncrypt = File.ReadAllBytes(filePath);
                //加密
                FileStream fsOutput = new FileStream(outPath, FileMode.Create, FileAccess.Write);
                // CreateEncryptor throws for a key whose ASCII form is not 8 bytes. By that point
                // the output file has already been created and truncated.
                ICryptoTransform encrypto = cryptoservice.CreateEncryptor(Key, IV);
                CryptoStream encStream = new CryptoStream(fsOutput, encrypto, CryptoStreamMode.Write);
                try
                {
                    encStream.Write(btEncrypt, 0, btEncrypt.Length);
                    // The padding block makes the output 1 to 8 bytes longer than the input, so a
                    // 10-byte file becomes 16 bytes.
                    encStream.FlushFinalBlock();
                    result = true;
                }
                catch (Exception e)
                {
                    result = false;
                    throw new Exception(e.Message);
                }
                finally
                {
                    try
                    {
                        // Close errors are swallowed so they cannot replace the success result or
                        // an exception already in flight.
                        fsOutput.Close();
                        encStream.Close();
                    }
                    catch { }
                }
            }
            else
            {
                throw new FileNotFoundException("指定的加密文件没有找到!");
            }
            return result;
        }

        /// <summary>
        /// Encrypts in place. The source is read entirely into memory before the output stream
        /// opens with FileMode.Create, so using the same path for input and output does not
        /// truncate the data before it is read.
        /// </summary>
        public static bool EncryptFile(string filePath, string sKey)
        {
            return EncryptFile(filePath, filePath, sKey);
        }

        /// <summary>
        /// DES解密文件
        /// </summary>
        /// <param name="filePath">被解密的文件</param>
        /// <param name="outPath">解密后的输出路径</param>
        /// <param name="sKey">密钥</param>
        /// <returns></returns>
        public static bool DecryptFile(string filePath, string outPath, string sKey)
        {
            bool result = false;
            bool isExist = File.Exists(filePath);
            string sIV = string.Empty;
            if (isExist)
            {
                DESCryptoServiceProvider cryptoservice = new DESCryptoServiceProvider();
                //解密所需的key和IV都是八个传统的字符
                if (string.IsNullOrEmpty(sKey) || sKey == "")
                {
                    sKey = "YOUR_KEY";
                }
                sIV = "YOUR_IV_";
                byte[] Key = Encoding.ASCII.GetBytes(sKey);
                byte[] IV = Encoding.ASCII.GetBytes(sIV);
                FileInfo fi = new FileInfo(filePath);
                // The buffer is sized to the ciphertext file, which is at least as long as the
                // plaintext because decryption strips the 1 to 8 padding bytes.
                byte[] btFile = new byte[fi.Length];
                int readLength = 0;

                FileStream fsRead = new FileStream(filePath, FileMode.Open, FileAccess.Read);
                try
                {
                    ICryptoTransform decrypto = cryptoservice.CreateDecryptor(Key, IV);

                    CryptoStream decStream = new CryptoStream(fsRead, decrypto, CryptoStreamMode.Read);
                    int count;
                    // Reads until the stream reports 0, so readLength ends at the plaintext
                    // length. For example, a 16-byte file holding 10 bytes of data leaves
                    // readLength at 10 and the rest of the buffer zero.
                    while ((count = decStream.Read(btFile, readLength, btFile.Length - readLength)) > 0)
                    {
                        readLength += count;
                    }
                }
                catch (Exception e)
                {
                    throw new Exception(e.Message);
                }
                finally
                {
                    try
                    {
                        // The read stream is closed before the output is opened, which lets the
                        // two-argument overload overwrite its own source file.
                        fsRead.Close();
                    }
                    catch { }
                }
                //写数组到文件
                FileStream fsWrite = new FileStream(outPath, FileMode.Create, FileAccess.Write);
                // Only readLength bytes are written, so the unused tail of the buffer never
                // reaches the output.
                fsWrite.Write(btFile, 0, readLength);
                fsWrite.Close();

                result = true;
            }
            else
            {
                throw new FileNotFoundException("指定的解密文件没有找到!");
            }
            return result;
        }

        /// <summary>
        /// Decrypts in place. This relies on the full read and close above happening before
        /// FileMode.Create truncates the same path.
        /// </summary>
        public static bool DecryptFile(string filePath, string sKey)
        {
            return DecryptFile(filePath, filePath, sKey);
        }

        /// <summary>
        /// Hashes the UTF-8 bytes of the string and formats each of the 16 digest bytes as two
        /// lowercase hex digits, giving 32 characters; a byte 0x0A is written as "0a". The DES
        /// branches of Encrypt and Decrypt take their key and IV from the first 8 of these
        /// characters.
        /// </summary>
        public static string GetMD5String(string strEncrypt)
        {
            //创建哈希算法的实例
            MD5 md5 = MD5.Create();
            //计算给定字符串的哈西值,并返回字节数组
            byte[] bytesHash = md5.ComputeHash(Encoding.UTF8.GetBytes(strEncrypt));
            StringBuilder sbHashString = new StringBuilder();
            for (int i = 0; i < bytesHash.Length; i++)
            {
                //2位小写十六进制的哈希值
                sbHashString.Append(bytesHash[i].ToString("x2"));
            }
            return sbHashString.ToString();
        }
    }
}
