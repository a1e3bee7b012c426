/*
 * Semitone offsets from C; enharmonic spellings such as Cis and Des share a value.
 */
using System;

namespace EVTELIO.Music {
    [Serializable]
    public enum NoteValue {
        C=0, Cis=1, Des=1, D=2, Dis=3, Es=3, E=4, F=5, Fis=6, Ges=6, G=7, Gis=8, As=8, A=9, Ais=10, B=10, H=11
    }
}
