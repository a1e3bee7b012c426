/*
 * Top-level settings loaded from XML: tempo, a base value and an array of mappers. Each mapper
 * reads and writes its own XML through NoteValueMapper.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using Sanford.Multimedia;
using Sanford.Multimedia.Midi;

namespace EVTELIO.Music
{
	[Serializable]
	public class RuleSet
	{
		[XmlAttribute]
		public int BeatsPerMinute{get;set;}
		[XmlAttribute]
		public int Base{get;set;}
		public NoteValueMapper[] Mapper{get;set;}
		/// <summary>
		/// Throws when the file is missing or its XML does not match RuleSet.
		/// </summary>
		static public RuleSet Load(string filename)
		{
			using(FileStream fs=new FileStream(filename, FileMode.Open))
			{
				XmlSerializer s=new XmlSerializer(typeof(RuleSet));
				return (RuleSet)s.Deserialize(fs);
			}
		}
	}
}
