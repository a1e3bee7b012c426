using System;
using System.Threading;
using Sanford.Multimedia.Midi;
using Timer = Sanford.Multimedia.Timers.Timer;
using TimerMode = Sanford.Multimedia.Timers.TimerMode;
using EVTELIO.Toolkit;

namespace EVTELIO.Music {
    /// <summary>
    /// One queue, tick counter and last-note slot per mapper entry; the entry index is the MIDI
    /// channel.
    /// </summary>
    public class Tootle {
        Generator m_Generator;
        RuleSet m_RuleSet;
        PCQueue<NoteBase>[] m_Queues;
        int[] m_DeltaTicks;
        int[] m_Last;
        Timer m_Clock;
        Thread m_GenThread, m_PlayThread;
        OutputDevice m_Device;
        bool m_Run = true;
        public Tootle(string ruleFile, string generatorFile) {
            m_Generator = Generator.Load(generatorFile);
            m_RuleSet = RuleSet.Load(ruleFile);
            // Initialize generator
            m_Generator.Init(m_RuleSet.Base);
            // Initialize queues
            m_Queues = new PCQueue<NoteBase>[m_RuleSet.Mapper.Length];
            for (int i = 0; i < m_Queues.Length; i++) {
                // Caps each channel at 300 pending notes so the endless generator blocks instead
                // of growing memory.
                m_Queues[i] = new PCQueue<NoteBase>(300);
            }
            // Create ticker values (number of ticks before playing next note)
            m_DeltaTicks = new int[m_RuleSet.Mapper.Length];
            // Last value played on each channel (for long notes)
            m_Last = new int[m_RuleSet.Mapper.Length];
            // Start generator thread
            m_GenThread = new Thread(Generate);
            m_GenThread.IsBackground = true;
            m_GenThread.Start();
            // Initialize outputdevice and setup instruments for each channel
            m_Device = new OutputDevice(0); // Default MIDI device
            for (int i = 0; i < m_RuleSet.Mapper.Length; i++) {
                m_Device.Send(new ChannelMessage(ChannelCommand.ProgramChange, i, (int)m_RuleSet.Mapper[i].Instrument));
            }
            // Start a clock to play notes
            m_PlayThread = new Thread(()=> {
                m_Clock = new Timer();
                m_Clock.Tick += new EventHandler(m_Clock_Tick);
                m_Clock.Mode = TimerMode.Periodic;
                // A beat is a crotchet, TICKBASE/4 ticks: at 120 BPM a tick lasts 60000/(16*120) = 31 ms.
                m_Clock.Period = 60000/(NoteBase.TICKBASE/4*m_RuleSet.BeatsPerMinute);
                m_Clock.Resolution = 0;
                // Gives the generator thread a second to fill the queues before the first tick.
                Thread.Sleep(1000);
                m_Clock.Start();
            });
            m_PlayThread.IsBackground = true;
            m_PlayThread.Start();
        }
        void m_Clock_Tick(object sender, EventArgs e) {
            for (int i = 0; i < m_Queues.Length; i++) {
                // A channel takes its next note only when the previous one has used up its ticks;
                // Dequeue blocks the tick if the queue is empty.
                if (m_DeltaTicks[i] == 0) {
                    NoteBase nb = m_Queues[i].Dequeue();
                    m_DeltaTicks[i] = nb.Ticks;
                    m_Last[i]=nb.Play(m_Device, i, m_RuleSet.Mapper[i].Volume, m_Last[i]);
                }
                // Counts this tick, so a note of N ticks holds the channel for N ticks.
                m_DeltaTicks[i]--;
            }
        }
        void Generate() {
            // Delay start
            for (int i = 0; i < m_RuleSet.Mapper.Length; i++) {
                for (int j = 0; j < m_RuleSet.Mapper[i].DelayBeats; j++) {
                    // Each delay beat is a crotchet rest, which offsets the channel's entry.
                    m_Queues[i].Enqueue(new Break() { NoteDuration = NoteDuration.Crotchet, Punctuation = false });
                }
            }
            while (m_Run) {
                int n = m_Generator.Next();
                // Every channel gets a note for every number, so the queues stay in step.
                for (int i = 0; i < m_RuleSet.Mapper.Length; i++) {
                    m_Queues[i].Enqueue(m_RuleSet.Mapper[i].Map(n));
                }
            }
        }
        public void Stop() {
            m_Run = false;
            // Waits for the play thread, so the clock exists and has started before it is stopped.
            m_PlayThread.Join();
            m_Clock.Stop();
            m_Clock.Dispose();
            m_Device.Dispose();
        }
    }
}
