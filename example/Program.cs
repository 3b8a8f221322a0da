/*
 * Runs each Jalmera.Core helper once on two command-line arguments, a text and a key, and prints
 * what it gives. The text is DES-encrypted as a string and as a temporary file, split by an end
 * tag, stored under HKEY_CURRENT_USER and read back; the key is then checked as a registration
 * code, and a form's corners are cut. The temporary files, the registry key and the form are
 * removed afterwards.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using Jalmera.Core;
using Jalmera.Core.SocketHelper;

namespace Example
{
    /// <summary>
    /// 用法: Example.exe 文本 密钥(8个字符)
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            string text = args[0];
            string key = args[1];

            //Crypt: DES 字符串加密、解密
            string cipher = Crypt.Encrypt(Crypt.EncryptType.DES, text, key);
            Console.WriteLine("DES: " + cipher + " -> " + Crypt.Decrypt(Crypt.EncryptType.DES, cipher, key));

            //Crypt: 文件加密、解密
            string plainFile = Path.GetTempFileName();
            string cipherFile = plainFile + ".des";
            File.WriteAllText(plainFile, text);
            Crypt.EncryptFile(plainFile, cipherFile, key);
            // Decrypting back onto plainFile overwrites the original, so the text printed on the
            // next line comes from the round trip.
            Crypt.DecryptFile(cipherFile, plainFile, key);
            Console.WriteLine("File: " + new FileInfo(cipherFile).Length + " bytes encrypted -> " + File.ReadAllText(plainFile));
            File.Delete(plainFile);
            File.Delete(cipherFile);

            //DatagramResolver: 以结束标记拆分数据报
            string raw = text + "<EOF>" + text + "<EOF>" + text;
            // Resolve returns each datagram with its end tag and leaves the unfinished tail in
            // raw: text "a" gives "a<EOF>", "a<EOF>" and rest "a".
            string[] datagrams = new DatagramResolver("<EOF>").Resolve(ref raw);
            Console.WriteLine("Datagrams: " + string.Join(" | ", datagrams) + "; rest: " + raw);

            //RegistryHelper: 写入、读取、删除
            RegistryHelper registry = new RegistryHelper();
            registry.SetRegistryData(Registry.CurrentUser, @"Software\JalmeraExample", "Text", text);
            Console.WriteLine("Registry: " + registry.GetRegistryData(Registry.CurrentUser, @"Software\JalmeraExample", "Text"));
            // Unlike Set and Get, DeleteRegist and IsRegistryExist take the parent path and the
            // key name as separate arguments.
            registry.DeleteRegist(Registry.CurrentUser, "Software", "JalmeraExample");
            Console.WriteLine("Registry key left: " + registry.IsRegistryExist(Registry.CurrentUser, "Software", "JalmeraExample"));

            //Register: 机器码与注册码校验
            Console.WriteLine("UserId: " + Register.UserId);
            string date = string.Empty;
            Console.WriteLine("Key accepted as registration code: " + Register.GetUserRule(key, ref date));

            //CutAngle: 切割窗体圆角
            using (Form form = new Form { Width = 200, Height = 100 })
            {
                new CutAngle().Type(form, 0.1);
                Console.WriteLine("Form corner (0,0) inside Region: " + form.Region.IsVisible(0, 0));
            }
        }
    }
}
