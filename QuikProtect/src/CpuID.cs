/*
 * Reports whether the IsVirtualMachine value under HKLM\SOFTWARE\EMC\v.Clone is nonzero. CheckVM
 * returns the private check's result; a missing key or a value that fails to convert counts as not
 * virtual.
 */
using System;
using System.Data;
using System.Management;
using Microsoft.Win32;

namespace QuikProtect
{
    class CpuID
    {
        Settings myRegSettings = new Settings();

        public bool CheckVM()
        {
            bool result = false;
            result = isRunningInVirtualMachine();
            if (result == true)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        bool isRunningInVirtualMachine()
        {
            long retval = 1;
	        bool locVal = false;
            String regLM = "SOFTWARE\\EMC\\v.Clone";
	        RegistryKey RKl = Registry.LocalMachine.OpenSubKey(regLM, false);
	        if(RKl != null)
            {
                try
                {
                    // A missing value converts to 0; any conversion error is swallowed, leaving
                    // locVal false.
                    retval = System.Convert.ToUInt32(RKl.GetValue("IsVirtualMachine"));
                    if (retval != 0)
                    {
                        locVal = true;
                    }
                }
                catch
                {
                }
                finally
                {
                    // Closes the key whether or not the read succeeded.
                    RKl.Close();
                }
            }
            return locVal;
       }
    }
}
