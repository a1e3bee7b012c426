/*
 * Base for playable notes: carries a duration and a dotted flag, derives a tick length from them,
 * and leaves Play to subclasses.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using Sanford.Multimedia;
using Sanford.Multimedia.Midi;

namespace EVTELIO.Music
{
	/// <summary>
	/// These includes let a NoteBase serializer read and write Break, Note and KeepNote elements.
	/// </summary>
	[XmlInclude(typeof(Break))]
	[XmlInclude(typeof(Note))]
	[XmlInclude(typeof(KeepNote))]
	[Serializable]
	abstract public class NoteBase
	{
		
		public const int TICKBASE=64;
		
		[XmlAttribute]
		public NoteDuration NoteDuration{get;set;}
		[XmlAttribute]
		public bool Punctuation{get;set;}
		[XmlIgnore]
		public int Ticks
		{
			// A dotted duration is scaled by 1.5 and truncated before doubling: 16 gives 48, and 3
			// gives 4.5, then 4, then 8.
			get{return 2*(int)((int)NoteDuration*(Punctuation?1.5:1));}
		}
		
		abstract public int Play(OutputDevice device,int channel,int volume,int last);
	}
}
