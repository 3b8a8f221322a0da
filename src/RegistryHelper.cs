/*
 * Wraps RegistryKey operations that open a subkey under a caller-supplied root, act on it and
 * close the opened subkey, never the root. Reads and existence checks open the subkey read-only
 * and return "" or false when it is missing. Writes create the subkey path as needed, and deletion
 * removes a named child tree.
 */
using Microsoft.Win32;

namespace Jalmera.Core
{
    public class RegistryHelper
    {
        /// <summary>
        /// 根据根目录，子目录，获取注册表键值
        /// </summary>
        /// <param name="root"></param>
        /// <param name="subkey"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public string GetRegistryData(RegistryKey root, string subkey, string name)
        {
            string registData = "";
            // A missing subkey and a missing value both give "", which looks the same as a stored
            // empty string. Non-string values come back through ToString, so a DWORD 5 becomes
            // "5".
            RegistryKey myKey = root.OpenSubKey(subkey, false);
            if (myKey != null)
            {
                object value = myKey.GetValue(name);
                if (value != null)
                {
                    registData = value.ToString();
                }
                myKey.Close();

            }
            return registData;
        }

        /// <summary>
        /// 根据父目录，子目录写入指定的键名，键值
        /// </summary>
        /// <param name="root"></param>
        /// <param name="subkey"></param>
        /// <param name="name"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public void SetRegistryData(RegistryKey root, string subkey, string name, string value)
        {
            // CreateSubKey opens the existing key or creates the whole path with write access.
            // Passing a string to SetValue stores it as a string value.
            RegistryKey myKey = root.CreateSubKey(subkey);
            myKey.SetValue(name, value);
            myKey.Close();
        }

        /// <summary>
        /// 根据根目录，子目录，删除对应的子目录
        /// </summary>
        /// <param name="root"></param>
        /// <param name="subkey"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public void DeleteRegist(RegistryKey root, string subkey, string name)
        {
            string[] subkeyNames;
           
           
                // Opened writable because DeleteSubKeyTree needs write access on the parent. A
                // missing subkey returns silently, and no match deletes nothing.
                RegistryKey myKey = root.OpenSubKey(subkey, true);
                if (myKey == null)
                {
                    return;
                }
                subkeyNames = myKey.GetSubKeyNames();
                foreach (string subName in subkeyNames)
                {
                    // The match ignores case, and deleting by the name as given still works
                    // because registry key names are case-insensitive.
                    if (subName.ToLower() == name.ToLower())

                        myKey.DeleteSubKeyTree(name);
                }
                myKey.Close();
         
        }
        /// <summary>
        /// Looks for a direct child subkey called name, ignoring case. A value with that name does
        /// not count.
        /// </summary>
        public bool IsRegistryExist(RegistryKey root, string subkey, string name)
        {
            bool result = false;

            string[] subkeyNames;
            RegistryKey myKey = root.OpenSubKey(subkey, false);
            if (myKey == null)
            {
                return result;
            }
            subkeyNames = myKey.GetSubKeyNames();
            foreach (string subName in subkeyNames)
            {
                if (subName.ToLower() == name.ToLower())
                {
                    result = true;
                    myKey.Close();
                    return result;
                }


            }
            myKey.Close();
            return result;
        }
    }
}
