// Stand-in for System.Management (WMI), whose Mono build throws (stubs/Management): a ManagementObject for
// Win32_LogicalDisk="<drive or any path>" answers FreeSpace (bytes, ulong) for the disk that holds the path,
// from DriveInfo.
using System.IO;

namespace System.Management
{
	public class ManagementObject
	{
		readonly string key;

		public ManagementObject(string path)
		{
			int eq = path.IndexOf('=');
			key = eq < 0 ? path : path.Substring(eq + 1).Trim().Trim('"');
		}

		public PropertyDataCollection Properties { get { return new PropertyDataCollection(this); } }

		internal object Get(string name)
		{
			if (name != "FreeSpace")
				throw new ManagementException("Not found");
			// the mounted disk whose root is the longest start of the path
			string full = Path.GetFullPath(key.Replace('\\', '/'));
			DriveInfo best = null;
			foreach (DriveInfo d in DriveInfo.GetDrives())
			{
				string root = d.RootDirectory.FullName;
				if (full.StartsWith(root) && (best == null || root.Length > best.RootDirectory.FullName.Length))
					best = d;
			}
			if (best == null)
				throw new ManagementException("Not found");
			return (ulong)best.AvailableFreeSpace;
		}
	}

	public class PropertyDataCollection
	{
		readonly ManagementObject owner;

		internal PropertyDataCollection(ManagementObject owner) { this.owner = owner; }

		public PropertyData this[string propertyName] { get { return new PropertyData(owner.Get(propertyName)); } }
	}

	public class PropertyData
	{
		internal PropertyData(object value) { Value = value; }

		public object Value { get; private set; }
	}

	public class ManagementException : SystemException
	{
		public ManagementException(string message) : base(message) { }
	}
}
