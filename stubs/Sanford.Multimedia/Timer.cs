// Replacement for Sanford.Multimedia.Timers, which runs on the Windows multimedia timer: Timer
// raises Tick every Period milliseconds on one background thread, one tick after the other.
using System;
using System.Diagnostics;
using System.Threading;

namespace Sanford.Multimedia.Timers {
    public enum TimerMode { OneShot, Periodic }

    public class Timer : IDisposable {
        // Each Start gets a run of its own; Stop ends it by clearing this.
        volatile object m_Run;
        public event EventHandler Tick;
        public TimerMode Mode { get; set; }
        public int Period { get; set; }
        public int Resolution { get; set; }
        public void Start() {
            object run = new object();
            m_Run = run;
            Thread thread = new Thread(() => Run(run));
            thread.IsBackground = true;
            thread.Start();
        }
        void Run(object run) {
            Stopwatch watch = Stopwatch.StartNew();
            // Due times are counted from the start, so a late tick does not delay the ones after it.
            for (long due = Period; m_Run == run; due += Period) {
                int wait = (int)(due - watch.ElapsedMilliseconds);
                if (wait > 0) {
                    Thread.Sleep(wait);
                }
                if (m_Run != run) {
                    return;
                }
                if (Mode == TimerMode.OneShot) {
                    m_Run = null;
                }
                Tick?.Invoke(this, EventArgs.Empty);
            }
        }
        public void Stop() {
            m_Run = null;
        }
        public void Dispose() {
            Stop();
        }
    }
}
