/*
 * Settings read from the XML file, where the address is stored as IP text and parsed into Address.
 */
using System;
using System.Net;
using System.Xml.Serialization;

namespace CassiniService {
	public class CassiniSettings
	{
		public string ApplicationPath;

		public int Port;

		public string VirtualPath;

		public string HostName;

		public string IP {
			get {
				return Address.ToString();
			}
			set {
				// TryParse writes Address directly, and bad text throws, so deserialization fails.
				if (!IPAddress.TryParse(value, out Address)) {
					throw new ArgumentException();
				}
			}
		}

		[XmlIgnore]
		public IPAddress Address = IPAddress.Any;
	}
}
