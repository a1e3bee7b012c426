// Stand-in for Sanford.Multimedia.Midi, a Windows MIDI toolkit that no registry here serves:
// OutputDevice sounds nothing and writes each message it is sent to standard output instead.
using System;

namespace Sanford.Multimedia.Midi {
    /// <summary>
    /// Holds only three commands, while the library's enum also has Controller, PitchWheel and the
    /// other channel commands.
    /// </summary>
    public enum ChannelCommand { NoteOff = 0x80, NoteOn = 0x90, ProgramChange = 0xC0 }

    public class ChannelMessage {
        public ChannelMessage(ChannelCommand command, int midiChannel, int data1) : this(command, midiChannel, data1, 0) {
        }
        public ChannelMessage(ChannelCommand command, int midiChannel, int data1, int data2) {
            Command = command;
            MidiChannel = midiChannel;
            Data1 = data1;
            Data2 = data2;
        }
        public ChannelCommand Command { get; private set; }
        public int MidiChannel { get; private set; }
        public int Data1 { get; private set; }
        public int Data2 { get; private set; }
    }

    public class OutputDevice : IDisposable {
        /// <summary>
        /// The device id is ignored and nothing is opened here, whereas the library opens the
        /// Windows MIDI output with this id and throws when it cannot.
        /// </summary>
        public OutputDevice(int deviceID) {
        }
        /// <summary>
        /// Writes one line a message, such as "NoteOn 0 60 100", in place of sending it.
        /// </summary>
        public void Send(ChannelMessage message) {
            Console.WriteLine("{0} {1} {2} {3}", message.Command, message.MidiChannel, message.Data1, message.Data2);
        }
        public void Dispose() {
        }
    }

    /// <summary>
    /// The 128 programs of the General MIDI sound set, numbered 0 to 127 in the standard's order.
    /// </summary>
    public enum GeneralMidiInstrument {
        AcousticGrandPiano, BrightAcousticPiano, ElectricGrandPiano, HonkyTonkPiano,
        ElectricPiano1, ElectricPiano2, Harpsichord, Clavi,
        Celesta, Glockenspiel, MusicBox, Vibraphone, Marimba, Xylophone, TubularBells, Dulcimer,
        DrawbarOrgan, PercussiveOrgan, RockOrgan, ChurchOrgan, ReedOrgan, Accordion, Harmonica, TangoAccordion,
        AcousticGuitarNylon, AcousticGuitarSteel, ElectricGuitarJazz, ElectricGuitarClean,
        ElectricGuitarMuted, OverdrivenGuitar, DistortionGuitar, GuitarHarmonics,
        AcousticBass, ElectricBassFinger, ElectricBassPick, FretlessBass,
        SlapBass1, SlapBass2, SynthBass1, SynthBass2,
        Violin, Viola, Cello, Contrabass, TremoloStrings, PizzicatoStrings, OrchestralHarp, Timpani,
        StringEnsemble1, StringEnsemble2, SynthStrings1, SynthStrings2,
        ChoirAahs, VoiceOohs, SynthVoice, OrchestraHit,
        Trumpet, Trombone, Tuba, MutedTrumpet, FrenchHorn, BrassSection, SynthBrass1, SynthBrass2,
        SopranoSax, AltoSax, TenorSax, BaritoneSax, Oboe, EnglishHorn, Bassoon, Clarinet,
        Piccolo, Flute, Recorder, PanFlute, BlownBottle, Shakuhachi, Whistle, Ocarina,
        Lead1Square, Lead2Sawtooth, Lead3Calliope, Lead4Chiff,
        Lead5Charang, Lead6Voice, Lead7Fifths, Lead8BassAndLead,
        Pad1NewAge, Pad2Warm, Pad3Polysynth, Pad4Choir, Pad5Bowed, Pad6Metallic, Pad7Halo, Pad8Sweep,
        Fx1Rain, Fx2Soundtrack, Fx3Crystal, Fx4Atmosphere, Fx5Brightness, Fx6Goblins, Fx7Echoes, Fx8SciFi,
        Sitar, Banjo, Shamisen, Koto, Kalimba, BagPipe, Fiddle, Shanai,
        TinkleBell, Agogo, SteelDrums, Woodblock, TaikoDrum, MelodicTom, SynthDrum, ReverseCymbal,
        GuitarFretNoise, BreathNoise, Seashore, BirdTweet, TelephoneRing, Helicopter, Applause, Gunshot
    }
}
