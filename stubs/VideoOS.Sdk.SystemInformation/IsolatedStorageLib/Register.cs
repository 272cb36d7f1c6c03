// Stand-in for the video server SDK's COM registration helper (VideoOS.Sdk.IsolatedStorageLib.Register).
using System;
using Microsoft.Win32;

namespace VideoOS.Sdk.IsolatedStorageLib
{
    /// <summary>
    /// Marks a class that regasm registers for COM as an ActiveX control, and removes that mark again.
    /// </summary>
    public static class Register
    {
        /// <summary>
        /// Adds the Control key under the class's CLSID.
        /// </summary>
        public static void ComRegister(Type t)
        {
            Registry.ClassesRoot.CreateSubKey(@"CLSID\" + t.GUID.ToString("B") + @"\Control").Close();
        }

        /// <summary>
        /// Removes the Control key under the class's CLSID.
        /// </summary>
        public static void ComUnregister(Type t)
        {
            Registry.ClassesRoot.DeleteSubKeyTree(@"CLSID\" + t.GUID.ToString("B") + @"\Control", false);
        }
    }
}
