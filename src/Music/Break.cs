/*
 * A rest that sends NoteOff for the channel's last note.
 */
using System;
using Sanford.Multimedia.Midi;

namespace EVTELIO.Music {
    [Serializable]
    public class Break : NoteBase {
        public override int Play(OutputDevice device, int channel, int volume, int last) {
            device.Send(new ChannelMessage(ChannelCommand.NoteOff, channel, last, 0));
            // Zero becomes the channel's new last note, stored by Tootle.
            return 0;
        }
    }
}
