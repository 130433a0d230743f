// Stand-in for System.Management (WMI). Mono's System.Management throws NotImplementedException,
// and this machine has no WMI: every query answers with no objects, so Form1.GetSerialPortA lists
// the port names alone. Only the members that Form1 uses.
using System.Collections;

namespace System.Management
{
    public class ManagementBaseObject
    {
        public object this[string propertyName] => GetPropertyValue(propertyName);

        public object GetPropertyValue(string propertyName) => null;
    }

    public class ManagementObject : ManagementBaseObject
    {
    }

    public class ManagementObjectCollection : IEnumerable
    {
        public IEnumerator GetEnumerator() => new ManagementObject[0].GetEnumerator();
    }

    public class ManagementObjectSearcher : IDisposable
    {
        public ManagementObjectSearcher(string query)
        {
        }

        public ManagementObjectSearcher(string scope, string query)
        {
        }

        public ManagementObjectCollection Get() => new ManagementObjectCollection();

        public void Dispose()
        {
        }
    }

    public class ManagementClass : ManagementObject
    {
        public ManagementClass(string path)
        {
        }

        public ManagementObjectCollection GetInstances() => new ManagementObjectCollection();
    }

    public class ManagementException : Exception
    {
    }
}
