/*
 * A pitched note that sends MIDI messages to an output device and returns the note number it
 * started.
 */
using System;
using System.Xml.Serialization;
using Sanford.Multimedia;
using Sanford.Multimedia.Midi;

namespace EVTELIO.Music
{
	[Serializable]
	public class Note:NoteBase
	{
		private const int BaseOctave=4;
		
		[XmlAttribute]
		public NoteValue NoteValue{get;set;}
		[XmlAttribute]
		public int Octave{get;set;}
		override public int Play(OutputDevice device,int channel,int volume,int last)
		{
			// Silences the previous note `last`, sent as a NoteOff with velocity 0, so that notes
			// do not overlap.
			device.Send(new ChannelMessage(ChannelCommand.NoteOff,channel,last,0));
			// MIDI number is 12*(Octave+1)+NoteValue, so Octave 4 with value 0 gives 60.
			device.Send(new ChannelMessage(ChannelCommand.NoteOn,channel,12*(Octave+1)+(int)NoteValue,volume));
			return (12*(Octave+1)+(int)NoteValue);
		}
	}
}
