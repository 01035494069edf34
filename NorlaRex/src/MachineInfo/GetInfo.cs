/*
 * Reads three hardware identifiers through WMI: a logical drive's volume serial, the MAC address
 * of the first IP-enabled network adapter, and the first processor's ProcessorId. Each method runs
 * its own query and returns a string.
 */
using System;
using System.Management;

namespace MachineInfo
{
    public class GetInfo
    {
        public GetInfo()
        {
        }
        public string GetVolumeSerial(string strDriveLetter) 
        {
            // An empty or null letter defaults to drive C, giving the key
            // win32_logicaldisk.deviceid="C:".
            if(strDriveLetter == "" || strDriveLetter == null) strDriveLetter = "C";
            
            ManagementObject disk = new ManagementObject("win32_logicaldisk.deviceid=\"" + strDriveLetter + ":\"");
            disk.Get();
            string volumeSerial = disk["VolumeSerialNumber"].ToString();
            return volumeSerial;
        }
        public string GetMACAddress()
        {
            ManagementClass mc = new ManagementClass("Win32_NetworkAdapterConfiguration");
            ManagementObjectCollection moc = mc.GetInstances();
            string strRet = string.Empty;
            // Only the first IP-enabled adapter's MAC is kept, but every object is still disposed
            // as the loop goes on.
            foreach(ManagementObject mo in moc)
            {
                if(strRet == string.Empty)
                {
                    if((bool)mo["IPEnabled"] == true)
                        strRet = mo["MacAddress"].ToString();
                }
                mo.Dispose();
            }
            // For example, "00:1A:2B:3C:4D:5E" becomes "001A2B3C4D5E"; with no IP-enabled adapter
            // the result is empty.
            strRet = strRet.Replace(":", "");
            return strRet;
        }
        public string GetCPUId() 
        {
            string cpuInfo = String.Empty;
            ManagementClass mc = new ManagementClass("Win32_Processor");
            ManagementObjectCollection moc = mc.GetInstances();
            // Only the first processor's ID is taken; later instances don't overwrite it.
            foreach(ManagementObject mo in moc) 
            {
                if(cpuInfo == String.Empty) {
                    cpuInfo = mo.Properties["ProcessorId"].Value.ToString();
                }
            }
            return cpuInfo;
        }
    }
}
