using System;

namespace EVTELIO.Music {
    [Serializable]
    public enum NoteDuration{
    /// <summary>
    /// Lengths are counted in 32nd notes, so a crotchet is 8; NoteBase.Ticks doubles them into
    /// clock ticks.
    /// </summary>
    Semibreve=32, Minim=16, Crotchet=8, Quaver=4, Semiquaver=2, Demisemiquaver=1
    }
}
