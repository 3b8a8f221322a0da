/*
 * Ties a registration code to this machine, using the first processor's ProcessorId read through
 * WMI and encrypted with the Crypt helper as the machine's UserId. A code is decrypted and split
 * at "|" into a machine part and a separately decrypted date part. GetUserRule accepts the code
 * when the machine part equals UserId encrypted again under the same key that decrypts codes.
 * WriteUserInfo stores an accepted code as a one-line file that readUserInfo reads back. GetDiskID
 * reports the model of the first disk drive.
 */
using System;
using System.Linq;
using System.Text;
using System.Management;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.IO;

namespace Jalmera.Core
{
    /// <summary>
    /// 获得CPU  硬盘信息
    /// </summary>
    public class Register
    {
        /// <summary>
        /// Only the first enumerated processor counts. A null ProcessorId makes ToString throw
        /// inside the try, so it is reported like any other WMI failure: a plain Exception that
        /// carries the inner message. If WMI yields no processors, the result is an empty string.
        /// </summary>
        public static string GetCPUSerialNumber()
        {
            string strCPUSerialNumber = string.Empty;
            string strResult = string.Empty;
            try
            {
                ManagementClass mc = new ManagementClass("Win32_processor");
                ManagementObjectCollection moc = mc.GetInstances();
                foreach (ManagementObject mo in moc)
                {
                    strCPUSerialNumber = mo["ProcessorId"].ToString();                   
                    break;
                }

                mc.Dispose();
                moc.Dispose();
            }
            catch (Exception err)
            {
                throw new Exception("未能读取CPU信息！请以管理员身份运行后重试。如以管理员身份运行仍报错，请检查是否安装金山杀毒软件，如安装请卸载再试。" + err.Message);
            }

            return strCPUSerialNumber;
        }

        /// <summary>
        /// Returns the drive's Model text, not a serial number. The result is empty when no drive
        /// is enumerated, and null when the first drive's Model value is null, because casting null
        /// to string is allowed.
        /// </summary>
        public static string GetDiskID()
        {
            string disk = "";
            try
            {
                ManagementClass ManClass = new ManagementClass("Win32_DiskDrive");
                ManagementObjectCollection moc = ManClass.GetInstances();
                foreach (ManagementObject mo in moc)
                {
                    disk = (string)mo.Properties["Model"].Value;
                    break;
                }
                moc = null;
                ManClass = null;
            }
            catch (Exception err)
            {
                throw new Exception("未能读取到硬盘信息，请以管理员身份运行后重试。" + err.Message);
            }
            return disk;
        }
       
        /// <summary>
        /// DES 加密字符串
        /// </summary>
        private static string EncryptString(string encryptString)
        {
            // DES-encrypts the UTF-8 bytes of the input with a fixed key and IV and returns
            // Base64. The key string must encode to exactly 8 bytes. On any exception the
            // plaintext is returned unchanged, so the caller cannot tell failure from ciphertext.
            try
            {
                byte[] keyIV = { 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08 };
                byte[] key = System.Text.Encoding.UTF8.GetBytes("KEY_PH_1");
                byte[] data = System.Text.Encoding.UTF8.GetBytes(encryptString);
                DESCryptoServiceProvider des = new DESCryptoServiceProvider();
                MemoryStream mStream = new MemoryStream();
                using (CryptoStream cStream = new CryptoStream(mStream, des.CreateEncryptor(key, keyIV), CryptoStreamMode.Write))
                {
                    cStream.Write(data, 0, data.Length);
                    cStream.FlushFinalBlock();
                }
                // ToArray runs after the using block has closed mStream; MemoryStream.ToArray
                // still returns its bytes once closed.
                return Convert.ToBase64String(mStream.ToArray());
            }
            catch
            {
                return encryptString;
            }
        }
        public static string UserId
        {
            get 
            {
                // Recomputed on every read, so each access queries WMI again and can throw
                // whatever GetCPUSerialNumber throws.
                return Crypt.Encrypt(Crypt.EncryptType.DES, GetCPUSerialNumber(), "KEY_PH_2");
            }
        }
        
        /// <summary>
        /// 读取注册码
        /// </summary>
        /// <returns></returns>
        public static string GetUserPassWord(string userId)
        {
            // This is the same expression GetUserRule builds from UserId as str3 for its
            // comparison.
            string password = Crypt.Encrypt(Crypt.EncryptType.DES, userId, "KEY_PH_1");
            return password;         
        }

        /// <summary>
        /// 从注册码中解密出日期
        /// </summary>
        /// <param name="str">原始注册码</param>
        /// <param name="str1">解密后的日期</param>
        /// <returns>解密后的注册码</returns>
        public static string GetRegNoAndDate(string str, ref string str1)
        {

            // For a decrypted value "A|B" this returns "A" and sets str1 to B decrypted. Any
            // segments after the second "|" are ignored. Without a "|", str1 keeps its incoming
            // value and "" is returned.
            string userpwd = Crypt.Decrypt(Crypt.EncryptType.DES, str, "KEY_PH_1");

            string userStr = "";
            if (userpwd.Contains("|"))
            {
               userStr = userpwd.Split('|')[0];
               str1 = Crypt.Decrypt(Crypt.EncryptType.DES, userpwd.Split('|')[1], "KEY_PH_1");
            }
            
            return userStr;
        }

        public static bool GetUserRule(string regno, ref string strdate)
        {
            // Any exception, whether from WMI or from decryption, is swallowed and yields false.
            // strdate may already have been assigned even when the result is false.
            bool result = false;                
            try
            {
                string str1 = Register.UserId;                //获取机子固有的 锁码     
                string str2 = GetRegNoAndDate(regno, ref strdate);    //输入的注册码中解密出 机器锁码
                string str3 = Crypt.Encrypt(Crypt.EncryptType.DES, str1, "KEY_PH_1");
                   //比较  str2 str3
                if (str2 == str3)
                {                                   
                    result = true;
                }
               
            }catch{}
            return result;
        }

        /// <summary>
        /// 在本地生成注册用户信息文件 注册码
        /// </summary>
        /// <param name="passWord">密码</param>
        /// <param name="userInfoFilePath">本地用户信息文件路径</param>
        public static bool WriteUserInfo(string passWord, string userInfoFilePath)
        {
            bool blnValidInfo = false;
            try
            {
                string strDate = string.Empty;
                // The file is written only after the code passes GetUserRule. File.CreateText
                // overwrites an existing file, and any IO error is swallowed into a false result.
                bool result =  GetUserRule(passWord, ref strDate);
                if (result == true)
                {                  
                    //创建文件，并写入注册信息
                    using (StreamWriter sw = File.CreateText(userInfoFilePath))
                    {
                        sw.WriteLine(passWord);                      
                    } 
                    blnValidInfo = true;
                }
            }
            catch{}
            return blnValidInfo;
        }
        
        public static string readUserInfo(string userInfoFilePath)
        {
            // Returns only the first line; it is null when the file is missing or empty.
            // Exceptions from opening the file propagate, unlike in the other methods.
            if (File.Exists(userInfoFilePath))
            {
                using (StreamReader sr = File.OpenText(userInfoFilePath))
                {
                      string strLine = sr.ReadLine();
                      return strLine;
                }
            }
            else
            {
                return null;
            }
        }
    }
}
