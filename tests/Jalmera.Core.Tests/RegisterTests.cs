/*
 * Tests Register on the machine running them: the machine code values and their stability, refusal
 * of a string that is no registration code, and reading a user-info file.
 */
using System;
using System.IO;
using Jalmera.Core;
using Xunit;

namespace Jalmera.Core.Tests
{
    public class RegisterTests
    {
        [Fact]
        public void MachineCodeIsReadAndStable()
        {
            Assert.NotEqual("", Register.GetCPUSerialNumber());
            Assert.NotNull(Register.GetDiskID());
            Assert.NotEqual("", Register.UserId);
            // UserId must be the same on two reads.
            Assert.Equal(Register.UserId, Register.UserId);
        }

        [Fact]
        public void CodeThatIsNoRegistrationCodeIsRefusedAndNotWritten()
        {
            // A Guid-named file in the temp folder cannot collide with other runs.
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".reg");
            string date = string.Empty;
            Assert.False(Register.GetUserRule("not a registration code", ref date));
            // The machine code itself is no registration code, so nothing is written.
            Assert.False(Register.WriteUserInfo(Register.UserId, file));
            Assert.False(File.Exists(file));
        }

        [Fact]
        public void ReadUserInfoGivesTheFirstLineOrNull()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".reg");
            // A missing file gives null; an existing one gives only its first line.
            Assert.Null(Register.readUserInfo(file));
            try
            {
                File.WriteAllText(file, "first line\nsecond line\n");
                Assert.Equal("first line", Register.readUserInfo(file));
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
