/*
 * Round-trips two string values through RegistryHelper under HKEY_CURRENT_USER, then checks
 * existence and deletion of the key.
 */
using System;
using Microsoft.Win32;
using Jalmera.Core;
using Xunit;

namespace Jalmera.Core.Tests
{
    public class RegistryHelperTests
    {
        [Fact]
        public void SetGetExistAndDeleteAMixedCaseKey()
        {
            RegistryHelper registry = new RegistryHelper();
            string parent = @"Software\JalmeraTests";
            string subkey = parent + @"\MySettings";
            try
            {
                registry.SetRegistryData(Registry.CurrentUser, subkey, "Colour", "blue");
                registry.SetRegistryData(Registry.CurrentUser, subkey, "Size", "12");
                Assert.Equal("blue", registry.GetRegistryData(Registry.CurrentUser, subkey, "Colour"));
                Assert.Equal("12", registry.GetRegistryData(Registry.CurrentUser, subkey, "Size"));
                // A value name that does not exist reads as an empty string, not null.
                Assert.Equal("", registry.GetRegistryData(Registry.CurrentUser, subkey, "Missing"));

                // IsRegistryExist and DeleteRegist take the parent path and the key name
                // separately, while Set and Get take the full path.
                Assert.True(registry.IsRegistryExist(Registry.CurrentUser, parent, "MySettings"));
                registry.DeleteRegist(Registry.CurrentUser, parent, "MySettings");
                Assert.False(registry.IsRegistryExist(Registry.CurrentUser, parent, "MySettings"));
                // A parent key that does not exist gives false rather than an exception.
                Assert.False(registry.IsRegistryExist(Registry.CurrentUser, parent + @"\NoSuchKey", "MySettings"));
            }
            finally
            {
                // Passing false lets cleanup run without an exception when the key is already
                // gone, as it is after a passing run.
                Registry.CurrentUser.DeleteSubKeyTree(parent, false);
            }
        }
    }
}
