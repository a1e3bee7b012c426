/*
 * Abstract number source that is seeded with Init and then read with Next; Load rebuilds a
 * subclass instance from an XML file.
 */
using System;
using System.Xml.Serialization;
using System.IO;

namespace EVTELIO.Music
{
	[XmlInclude(typeof(FixedNumberGenerator))]
	[Serializable]
	abstract public class Generator
	{
		abstract public void Init(int b);
		abstract public int Next();
		
		/// <summary>
		/// FileMode.Open throws when the file does not exist, and the stream is closed once
		/// deserialization returns.
		/// </summary>
		static public Generator Load(string filename)
		{
			using(FileStream fs=new FileStream(filename, FileMode.Open))
			{
				XmlSerializer s=new XmlSerializer(typeof(Generator));
				return (Generator)s.Deserialize(fs);
			}
		}
		
	}
}
