using System.Management;

namespace LorusFree
{
    /// <summary>
    /// A serial port as the Plug and Play entity describes it; ToString gives its name, for
    /// example "USB-Serial Controller (COM7)".
    /// </summary>
    public class SerialPortInfo
    {
        public string Name = "";

        public SerialPortInfo(ManagementObject entity)
        {
            Name = entity.GetPropertyValue("Name")?.ToString() ?? "";
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
