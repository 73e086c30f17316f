using System;
using System.Management;
using SeoSuitDLL.Common;
namespace SeoSuitDLL {
	public class Elnonix {
		public static string Net = "http://www.seotools.example/";
		public static string Cn = "http://www.seotools-cn.example/";
		public static string Name = "Alex Doe";
		public static string DllVer = "091208";
		/// <summary>
		/// The year is read once, when the class's static fields are initialized.
		/// </summary>
		public static string Copyright = "Copyright 1999 - " + DateTime.Now.Year + " By Example Software,All Rights Reserved.";
		public static string MacCode(){
            // The MAC comes before the CPU ID in the hash input. This needs Utils.MD5 output of at
            // least 13 characters, since eight are taken from index 5.
            return Utils.MD5(GetNetworkID() + GetCPUID()).Substring(5,8).ToUpper();
		}
		private static String GetCPUID(){
            try{
                string strID = null;
                using (ManagementClass cimobject = new ManagementClass("Win32_Processor"))
                using (ManagementObjectCollection moc = cimobject.GetInstances()){
                    foreach (ManagementObject mo in moc){
                        // Only the first processor is read. A null ProcessorId makes ToString
                        // throw, which falls to the "0" fallback.
                        strID = mo.Properties["ProcessorId"].Value.ToString();
                        break;
                    }
                }
                // This is null when there are no processor instances, and MacCode's concatenation
                // then treats it as an empty string.
                return strID;
            }catch(Exception){
                return "0";
            }
		}
		private static String GetNetworkID(){
            try{
                string macaddress = null;
                using (ManagementObjectSearcher query = new ManagementObjectSearcher("SELECT * FROM Win32_NetworkAdapterConfiguration"))
                using (ManagementObjectCollection moc = query.Get()){
                    foreach (ManagementObject mo in moc){
                        object value = mo["MACAddress"];
                        if(value == null){
                            continue;
                        }
                        macaddress = value.ToString().Trim();
                        // The search stops at the first non-blank MAC. If every MAC is blank, the
                        // last blank value is returned, or null if none existed.
                        if(macaddress!=""){
                            break;
                        }
                    }
                }
                return macaddress;
            }catch(Exception){
                // Any WMI failure yields "0", so MacCode still produces a code.
                return "0";
            }
		}
	}
}
