/*
 * Reads hardware identifiers through WMI once, in the constructor, and combines them into a hashed
 * machine identifier. The constructor takes the processor ID, the BIOS serial number and the video
 * controller PNP device ID. From each class it keeps the first non-empty value. ComputerIDSource
 * joins the three values, and ComputerID hashes that string with CryptoHelper.Hash.
 */
using System;
using System.Management;

namespace Calrivex.Licensing
{
    public class ComputerInfo
    {
        /// <summary>
        /// An empty string marks "not found yet" for the loops in the constructor.
        /// </summary>
        private string processorID = "";
        private string biosID = "";
        private string videoAdapterID = "";
        private string discID = "";

        public ComputerInfo()
        {

            // GetInstances lists every instance of a class, so a machine with several processors
            // or video adapters gives several entries.
            ManagementClass dickInfoClass = new ManagementClass("win32_processor"); 
            ManagementClass biosClass = new ManagementClass("win32_bios");
            ManagementClass videoAdapter = new ManagementClass("win32_VideoController");

            ManagementObjectCollection dickInfoCollection = dickInfoClass.GetInstances();
            foreach (var dickInfoProp in dickInfoCollection)
            {
                ManagementObject dickInfo = (ManagementObject)dickInfoProp;
                // Convert.ToString of a null property gives an empty string, so the loop moves on;
                // with two video controllers where the first has no PNPDeviceID, the second
                // controller's value is used.
                if (processorID == "")
                {
                    processorID = Convert.ToString(dickInfo.Properties["processorID"].Value);
                }
            }

            dickInfoCollection = biosClass.GetInstances();
            foreach (var biosProp in dickInfoCollection)
            {
                ManagementObject biosInfo = (ManagementObject)biosProp;
                if (biosID == "")
                {
                    biosID = Convert.ToString(biosInfo.Properties["SerialNumber"].Value);
                }
            }

            dickInfoCollection = videoAdapter.GetInstances();
            foreach (var videoProp in dickInfoCollection)
            {
                ManagementObject videoInfo = (ManagementObject)videoProp;
                if (videoAdapterID == "")
                {
                    videoAdapterID = Convert.ToString(videoInfo.Properties["PNPDeviceID"].Value);
                }
            }
        }

        public string ProcessorID
        {
            get { return processorID; }
        }

        public string BIOSID
        {
            get { return biosID; }
        }

        public string VideoAdapterID
        {
            get { return videoAdapterID; }
        }

        public string DiscID
        {
            get { return discID; }
        }

        /// <summary>
        /// Joins the values with no separator, in a fixed order; changing the order or adding a
        /// part changes ComputerID on every machine.
        /// </summary>
        public string ComputerIDSource
        {
            get
            {
                string f = "";
                f += this.ProcessorID;
                f += this.BIOSID;
                f += this.VideoAdapterID;
                return f;
            }
        }

        /// <summary>
        /// Computed again on each read, from the values captured at construction.
        /// </summary>
        public string ComputerID
        {
            get
            {
                string hashSource = this.ComputerIDSource;
                string hash = CryptoHelper.Hash(hashSource);
                return hash;
            }
        }
    }
}
