/*
 * Turns an object into an XML string with XmlSerializer, which writes into an in-memory
 * StringWriter.
 */
using System.IO;
using System.Xml.Serialization;
using System.Runtime.CompilerServices;
using System.Globalization;
using System.Resources;

namespace VisualWip.Core.Utils
{
	public class XmlSerializerUtil
	{
		public XmlSerializerUtil()
		{
		}

		public static string Serialize<T>(T toSerialize)
		{
			using (StringWriter str = new StringWriter(CultureInfo.InvariantCulture))
			{
				// Built from typeof(T), so the compile-time type shapes the XML, not the runtime
				// type.
				XmlSerializer serializer = new XmlSerializer(typeof(T));

				serializer.Serialize(str, toSerialize);
				// The XML declaration names utf-16, because StringWriter reports that encoding.
				return str.ToString();
			}
		}
	}
}
