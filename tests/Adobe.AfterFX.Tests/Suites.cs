using System;
using System.Runtime.InteropServices;
using Adobe.AfterFX;
using AfterEffectsHost;
using Xunit;

namespace Adobe.AfterFX.Tests
{
    /// <summary>What every test does as a plug-in: read a suite from the host's table, read host texts.</summary>
    static class Suites
    {
        public const int NONE = (int)A_Err.A_Err_NONE;
        public const int PARAMETER = (int)A_Err.A_Err_PARAMETER;

        public static T Read<T>(this Host host, string name, int version) => Marshal.PtrToStructure<T>(host.AcquireSuite(name, version));

        /// <summary>Locks a memory handle of UTF-16 text, reads it, unlocks and frees it.</summary>
        public static string Text(this AEGP_MemorySuite1 memory, IntPtr memH)
        {
            Assert.Equal(NONE, memory.AEGP_LockMemHandle(memH, out IntPtr text));
            string value = Marshal.PtrToStringUni(text);
            Assert.Equal(NONE, memory.AEGP_UnlockMemHandle(memH));
            Assert.Equal(NONE, memory.AEGP_FreeMemHandle(memH));
            return value;
        }

        public static A_Time Time(int value, uint scale = 30) => new A_Time { value = value, scale = scale };
    }
}
