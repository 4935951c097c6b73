/*
 * Walks the monitor device entries under the local machine DISPLAY enumeration key and yields
 * ExtractEDIDInformation objects for device instances that have both Control and Device Parameters
 * subkeys, each tagged with its monitor key name. Along the way it reads the EDID byte block from
 * Device Parameters and searches four 18-byte slots of it for marker strings to pick out a name.
 * The class is exposed as a WMI management entity, with GetMonitorDetails as its enumerator.
 * IsLGMonitor answers a separate question through a WMI query on monitor display parameters.
 */
using System;
using System.Collections.Generic;
using System.Management.Instrumentation;
using System.Linq;
using System.Text;
using System.Management;
using System.Collections;
using Microsoft.Win32;


namespace Dual_Controller.EDID

{
    [ManagementEntity(Name = "Win32_MonitorDetails")]
    public class ExtractEDIDInformation

    {
        /// <summary>
        /// Exposed to WMI as a read-only probe property of each instance.
        /// </summary>
        [ManagementProbe]
        public string MonitorID { get; set; }


        public ExtractEDIDInformation(string sMonitorID)

        {

            MonitorID = sMonitorID;

        }

        /// <summary>
        /// Because this method is an iterator, the registry walk runs only as the caller
        /// enumerates, and if enumeration stops early the remaining keys are never visited.
        /// </summary>
        [ManagementEnumerator]

        public static IEnumerable GetMonitorDetails()

        {

            // The variable starts as the hive root, so it is assigned even if the open below
            // throws.
            RegistryKey registryKey = Registry.LocalMachine;

            bool IsPermissionGranted = false;



            try

            {
                registryKey = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Enum\DISPLAY");

            }

            catch

            {

                // True here means opening the key threw, for example for lack of access, and the
                // method then yields nothing.
                IsPermissionGranted = true;

            }



            if (!IsPermissionGranted && registryKey != null)

            {

                foreach (string monitorKey in registryKey.GetSubKeyNames())

                {

                    RegistryKey displayKey = registryKey.OpenSubKey(monitorKey);

                    if (displayKey == null) continue;



                    foreach (string device in displayKey.GetSubKeyNames())

                    {

                        RegistryKey subDeviceKey = displayKey.OpenSubKey(device);



                        if (subDeviceKey == null) continue;



                        string[] deviceKeyNames = subDeviceKey.GetSubKeyNames();



                        // Instances lacking either subkey are skipped, so only entries carrying
                        // both are reported.
                        if (!deviceKeyNames.Contains("Control") || !deviceKeyNames.Contains("Device Parameters")) continue;



                        RegistryKey deviceParamsKey = subDeviceKey.OpenSubKey("Device Parameters");



                        string monitorFriendlyName = "";

                        var monitorSerialPNumber = new String(new char[] { '\x0000', '\x0000', '\x0000', '\x00ff' });

                        var monitorName = new String(new char[] { '\x0000', '\x0000', '\x0000', '\x00fc' });



                        byte[] EDID = deviceParamsKey.GetValue("EDID", null) as byte[];



                        if (EDID != null)

                        {
                            // The four strings are the 18-byte blocks at offsets 54, 72, 90 and
                            // 108, decoded with the system default code page. An EDID shorter than
                            // 126 bytes makes GetString throw out of the enumeration.
                            var headers = new string[] { 
                            System.Text.Encoding.Default.GetString(EDID, 54, 18),
                                      System.Text.Encoding.Default.GetString(EDID, 72, 18),
                                      System.Text.Encoding.Default.GetString(EDID, 90, 18),                                              
                                      System.Text.Encoding.Default.GetString(EDID, 108, 18) };

                            for (int i = 0; i < headers.Length; i++)

                            {

                                string Header = headers[i];



                                if (Header.Contains(monitorSerialPNumber))

                                {

                                    string SerialNumber = Header.Substring(4).Replace("\0", "").Trim();

                                }



                                // A block containing the monitorName marker supplies the friendly
                                // name: its first four characters are dropped, NULs are removed
                                // and whitespace is trimmed. If several blocks match, the last one
                                // wins.
                                if (Header.Contains(monitorName))

                                {

                                    monitorFriendlyName = Header.Substring(4).Replace("\0", "").Trim();

                                }

                            }

                        }



                        if (string.IsNullOrEmpty(device + monitorSerialPNumber + monitorFriendlyName + monitorKey))

                        {

                            continue;

                        }

                        
                       // Each qualifying instance yields its own object, so a monitor key with
                       // several instances appears several times.
                       yield return new ExtractEDIDInformation(monitorKey);

                    }

                }

            }

        }

        /// <summary>
        /// Returns true as soon as one WmiMonitorBasicDisplayParams instance has an InstanceName of
        /// exactly three backslash-separated parts, the first equal to DISPLAY and the second
        /// containing GSM. Otherwise, or when the query raises a ManagementException, it returns
        /// false.
        /// </summary>
        public static bool IsLGMonitor()
        {
            bool bIsLGMonitor = false;
            
            try
            {
                var query = new ManagementObjectSearcher(@"root\WMI", "SELECT * FROM WmiMonitorBasicDisplayParams");

                foreach (ManagementObject manageObject in query.Get())
                {
                    string InstanceName = manageObject["InstanceName"].ToString();
                    string[] InstanceNames = InstanceName.Split('\\');
                    if (InstanceNames.Length == 3 && InstanceNames[0].CompareTo("DISPLAY") == 0 && InstanceNames[1].Contains("GSM") == true)
                    {
                        string deviceid = InstanceNames[1];

                        bIsLGMonitor = true;
                        return bIsLGMonitor;
                    }
                }
            }
            catch (ManagementException)
            {

            }
            

            return false;
        }
    }

}
