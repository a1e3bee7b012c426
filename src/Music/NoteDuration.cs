using System;

namespace EVTELIO.Music {
    [Serializable]
    public enum NoteDuration{
    /// <summary>
    /// Lengths are counted in 32nd-note clock ticks, so a crotchet is 8 ticks.
    /// </summary>
    Semibreve=32, Minim=16, Crotchet=8, Quaver=4, Semiquaver=2, Demisemiquaver=1
    }
}
