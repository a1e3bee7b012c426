/*
 * Tests the music player and its parts with xUnit. Files writes rule sets and generators to
 * temporary files. ConsoleTests runs Tootle and reads back the MIDI messages that the stub
 * OutputDevice prints as text lines. RuleTests checks the XML round trip, generator digits, note
 * ticks and the blocking queue. Tootle plays as soon as it is constructed, and Stop ends playback,
 * so each player test waits for output, or for a fixed time, before it asserts.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Serialization;
using EVTELIO.Music;
using EVTELIO.Toolkit;
using Sanford.Multimedia.Midi;
using Xunit;

static class Files {
    public static string Write(string text) {
        string path = Path.GetTempFileName();
        File.WriteAllText(path, text);
        return path;
    }
    /// <summary>
    /// Each note is set to a crotchet and mapped to the digit equal to its position, so the first
    /// note answers digit 0 and the second digit 1.
    /// </summary>
    public static NoteValueMapper Voice(GeneralMidiInstrument instrument, int delayBeats, int volume, params NoteBase[] notes) {
        NoteValueMapper voice = new NoteValueMapper { Instrument = instrument, DelayBeats = delayBeats, Volume = volume };
        for (int digit = 0; digit < notes.Length; digit++) {
            notes[digit].NoteDuration = NoteDuration.Crotchet;
            voice.Add(digit, notes[digit]);
        }
        return voice;
    }
    public static Note Note(NoteValue value, int octave) {
        return new Note { NoteValue = value, Octave = octave };
    }
    /// <summary>
    /// Writes the rule set with XmlSerializer, the same format RuleSet.Load reads back in
    /// RuleSetReadsBackWhatWasWritten.
    /// </summary>
    public static string Save(RuleSet rules) {
        string path = Path.GetTempFileName();
        using (FileStream fs = File.Create(path)) {
            new XmlSerializer(typeof(RuleSet)).Serialize(fs, rules);
        }
        return path;
    }
    public const string Xsi = "xmlns:xsi='http://www.w3.org/2001/XMLSchema-instance'";
    /// <summary>
    /// Base is the radix in which Value is written. Value goes into the XML untouched, so any
    /// spaces around it stay in the file.
    /// </summary>
    public static string Generator(int numberBase, string value) {
        return Write("<Generator " + Xsi + " xsi:type='FixedNumberGenerator' Base='" + numberBase + "'><Value>" + value + "</Value></Generator>");
    }
}

// Every test that redirects Console stands in this class, so none runs beside another.
public class ConsoleTests : IDisposable {
    /// <summary>
    /// Kept so Dispose can restore the real console after the test.
    /// </summary>
    readonly TextWriter m_Console = Console.Out;
    readonly StringWriter m_Output = new StringWriter();
    public ConsoleTests() {
        Console.SetOut(m_Output);
    }
    public void Dispose() {
        Console.SetOut(m_Console);
    }
    // Takes the lock of the synchronized writer that Console.Out wraps, as the player threads still write.
    string Output() {
        lock (Console.Out) {
            return m_Output.ToString();
        }
    }
    /// <summary>
    /// Keeps the lines whose second space-separated field is the channel, matching the stub's
    /// "Command channel data1 data2" format. Empty lines have no second field and are dropped.
    /// </summary>
    string[] Lines(string channel) {
        return Output().Split(Environment.NewLine).Where(line => line.Split(' ').ElementAtOrDefault(1) == channel).ToArray();
    }

    [Fact]
    public void PlaysProgramChangesThenEachVoiceFromTheDigits() {
        // The digits are 1,0,1,1. Violin plays D5 (74), Break, D5, D5: each note turns off the one
        // before (0 at first) and turns on, and a Break only turns off. Cello has an extra leading
        // NoteOff from its one-beat delay; KeepNote sends nothing.
        RuleSet rules = new RuleSet {
            BeatsPerMinute = 960, Base = 3, Mapper = new[] {
                Files.Voice(GeneralMidiInstrument.Violin, 0, 90, new Break(), Files.Note(NoteValue.D, 5)),
                Files.Voice(GeneralMidiInstrument.Cello, 1, 70, new KeepNote(), Files.Note(NoteValue.E, 3))
            }
        };
        // 1F is 1011 in base 3.
        Tootle tootle = new Tootle(Files.Save(rules), Files.Generator(16, "1F"));
        // Polls for at most 50 × 100 ms, stopping once channel 1 has the six lines checked below.
        for (int i = 0; i < 50 && Lines("1").Length < 6; i++) {
            Thread.Sleep(100);
        }
        tootle.Stop();
        Assert.Equal(new[] { "ProgramChange 0 40 0", "NoteOff 0 0 0", "NoteOn 0 74 90", "NoteOff 0 74 0", "NoteOff 0 0 0", "NoteOn 0 74 90" },
            Lines("0").Take(6));
        Assert.Equal(new[] { "ProgramChange 1 42 0", "NoteOff 1 0 0", "NoteOff 1 0 0", "NoteOn 1 52 70", "NoteOff 1 52 0", "NoteOn 1 52 70" },
            Lines("1").Take(6));
        // Both program changes (40 Violin, 42 Cello) must come before any note message.
        Assert.StartsWith("ProgramChange 0 40 0" + Environment.NewLine + "ProgramChange 1 42 0", Output());
    }

    [Fact]
    public void StopBeforeTheClockStartsPlaysNothing() {
        RuleSet rules = new RuleSet { BeatsPerMinute = 960, Base = 2, Mapper = new[] { Files.Voice(GeneralMidiInstrument.Violin, 0, 90, new Break(), Files.Note(NoteValue.D, 5)) } };
        // Stop comes right after construction; the 1.5 s sleep gives any tick time to show up, yet
        // only the program change is expected.
        new Tootle(Files.Save(rules), Files.Generator(10, "5")).Stop();
        Thread.Sleep(1500);
        Assert.Equal(new[] { "ProgramChange 0 40 0" }, Lines("0"));
    }

    [Fact]
    public void StartsNothingWithoutTwoFiles() {
        // Runs the program's entry point with one argument instead of two, reading m_Output
        // directly because no player thread is writing.
        Assembly.Load("MathTootle").EntryPoint.Invoke(null, new object[] { new[] { "rules.xml" } });
        Assert.Equal("Usage: MathTootle.exe Rulefile Generatorfile" + Environment.NewLine, m_Output.ToString());
    }
}

public class RuleTests {
    [Fact]
    public void RuleSetReadsBackWhatWasWritten() {
        RuleSet written = new RuleSet {
            BeatsPerMinute = 90, Base = 3, Mapper = new[] {
                Files.Voice(GeneralMidiInstrument.Gunshot, 0, 100, Files.Note(NoteValue.Fis, 2), new KeepNote()),
                Files.Voice(GeneralMidiInstrument.AcousticGrandPiano, 2, 60, new Break(), new KeepNote(), Files.Note(NoteValue.H, 6))
            }
        };
        string path = Files.Save(written);
        RuleSet read = RuleSet.Load(path);
        // Written again, what was read gives the same file: instruments, delays, volumes and mappings.
        Assert.Equal(File.ReadAllText(path), File.ReadAllText(Files.Save(read)));
        // The first voice maps only digits 0 and 1, so digit 2 has no mapping.
        Assert.Throws<System.Collections.Generic.KeyNotFoundException>(() => read.Mapper[0].Map(2));
    }

    [Theory]
    [InlineData("DelayBeats='0' Volume='9'><Mapping Value='0'><NoteBase xsi:type='Break' NoteDuration='Crotchet'/></Mapping><Mapping Value='0'><NoteBase xsi:type='KeepNote' NoteDuration='Crotchet'/></Mapping>")]
    [InlineData("DelayBeats='0'>")]
    public void RuleSetRefusesARepeatedValueOrAMissingAttribute(string voice) {
        // The first case repeats Value 0; the second ends the NoteValueMapper without a Volume
        // attribute or any mappings.
        string path = Files.Write("<RuleSet " + Files.Xsi + " BeatsPerMinute='60' Base='2'><Mapper><NoteValueMapper Instrument='Cello' " + voice + "</NoteValueMapper></Mapper></RuleSet>");
        // XmlSerializer wraps the error in an InvalidOperationException; the inner one must be an
        // ArgumentException or derive from it.
        Assert.IsAssignableFrom<ArgumentException>(Assert.Throws<InvalidOperationException>(() => RuleSet.Load(path)).InnerException);
    }

    [Fact]
    public void GeneratorGivesTheDigitsInTheRuleBaseAndStartsAgain() {
        // 314159 is 4CB2F in base 16, giving 4, 12, 11, 2, 15, and then 4 again as the digits
        // start over. The spaces around the value do not break reading.
        Generator generator = EVTELIO.Music.Generator.Load(Files.Generator(10, " 314159 "));
        generator.Init(16);
        Assert.Equal(new[] { 4, 12, 11, 2, 15, 4 }, Enumerable.Range(0, 6).Select(i => generator.Next()));
    }

    [Fact]
    public void TicksDoubleTheDurationAndTruncateADottedFraction() {
        Assert.Equal(8, new Break { NoteDuration = NoteDuration.Quaver }.Ticks);
        // A dot adds half, so a dotted crotchet gives 24.
        Assert.Equal(24, new Break { NoteDuration = NoteDuration.Crotchet, Punctuation = true }.Ticks);
        // For the demisemiquaver the dot's fraction is truncated away, leaving 2.
        Assert.Equal(2, new Break { NoteDuration = NoteDuration.Demisemiquaver, Punctuation = true }.Ticks);
    }

    [Fact]
    public async Task QueueKeepsOrderAndWaitsWhenFullOrEmpty() {
        PCQueue<int> queue = new PCQueue<int>(2);
        queue.Enqueue(1);
        queue.Enqueue(2);
        // A third item in a queue of capacity 2 must block; the 200 ms delay checks it is still
        // waiting.
        Task full = Task.Run(() => queue.Enqueue(3));
        await Task.Delay(200);
        Assert.False(full.IsCompleted);
        // Taking one item frees a slot, so the blocked Enqueue can finish; WaitAsync caps that
        // wait at 5 s.
        Assert.Equal(1, queue.Dequeue());
        await full.WaitAsync(TimeSpan.FromSeconds(5));
        Assert.Equal(2, queue.Dequeue());
        Assert.Equal(3, queue.Dequeue());
        // Dequeue on an empty queue blocks until the Enqueue of 4 below.
        Task<int> empty = Task.Run(() => queue.Dequeue());
        await Task.Delay(200);
        Assert.False(empty.IsCompleted);
        queue.Enqueue(4);
        Assert.Equal(4, await empty);
    }
}
