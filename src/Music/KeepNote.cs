/*
 * A hold: sends no message and returns the last note unchanged, so it keeps sounding.
 */
using System;
using Sanford.Multimedia.Midi;

namespace EVTELIO.Music {
    [Serializable]
    public class KeepNote : NoteBase {
        public override int Play(OutputDevice device, int channel, int volume, int last) {
            return last;
        }
    }
}
