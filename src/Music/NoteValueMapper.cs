/*
 * Dictionary from integer values to notes that also holds an instrument, a delay and a volume,
 * with its own XML format. The three settings are attributes on the outer element. Each entry
 * becomes a Mapping child whose Value attribute is the key and whose content is one serialized
 * NoteBase.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Sanford.Multimedia;
using Sanford.Multimedia.Midi;

namespace EVTELIO.Music
{
	[Serializable]
	public class NoteValueMapper:Dictionary<int,NoteBase>,IXmlSerializable
	{
		[XmlAttribute]
		public GeneralMidiInstrument Instrument{get;set;}
		[XmlAttribute]
		public int DelayBeats{get;set;}
		[XmlAttribute]
		public int Volume{get;set;}
		
		public NoteBase Map(int value)
		{
			return this[value];
		}
		public XmlSchema GetSchema()
		{
			return null;
		}
		public void ReadXml(XmlReader reader)
		{
			XmlSerializer s=new XmlSerializer(typeof(NoteBase));
			// Read this before Read moves the reader off the start tag.
			bool isEmpty=reader.IsEmptyElement;
			// All three attributes are required; a missing one makes the parse throw.
			Instrument=(GeneralMidiInstrument)Enum.Parse(typeof(GeneralMidiInstrument),reader.GetAttribute("Instrument"));
			DelayBeats=int.Parse(reader.GetAttribute("DelayBeats"));
			Volume=int.Parse(reader.GetAttribute("Volume"));

			reader.Read();
			if(isEmpty)
			{
				return;
			}
			while(reader.NodeType!=XmlNodeType.EndElement)
			{
				// Taken before ReadStartElement moves past the Mapping tag.
				int val=int.Parse(reader.GetAttribute("Value"));
				
				reader.ReadStartElement("Mapping");
				
				NoteBase nb=(NoteBase)s.Deserialize(reader);
				// A repeated Value makes Add throw.
				Add(val,nb);
				reader.ReadEndElement();
				// Skips whitespace so that the loop test sees the next Mapping or the closing tag.
				reader.MoveToContent();
			}
			reader.ReadEndElement();
		}
		public void WriteXml(XmlWriter writer)
		{
			XmlSerializer s=new XmlSerializer(typeof(NoteBase));
			// The caller has already opened the element, so these become its attributes.
			writer.WriteAttributeString("Instrument",Instrument.ToString());
			writer.WriteAttributeString("DelayBeats",DelayBeats.ToString());
			writer.WriteAttributeString("Volume",Volume.ToString());
			foreach(int value in this.Keys)
			{
				writer.WriteStartElement("Mapping");
				writer.WriteAttributeString("Value",value.ToString());
				s.Serialize(writer,this[value]);
				writer.WriteEndElement();
			}
		}
	}
}
