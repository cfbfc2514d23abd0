// Stand-in for Android: the main looper, one thread that runs every UI callback in order (plain C#).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.ExceptionServices;
using System.Threading;

namespace Android.Host
{
    internal sealed class UiLooper : IDisposable
    {
        public static readonly CultureInfo Culture = CultureInfo.GetCultureInfo("nb-NO");

        readonly object gate = new object();
        readonly Queue<Action> queue = new Queue<Action>();
        readonly Thread thread;
        readonly Action<Exception> onError;
        bool busy, stopped;
        long posted;

        public UiLooper(Action<Exception> onError)
        {
            this.onError = onError;
            // The main thread's culture is fixed to Norwegian Bokmål in this stub, where Android
            // follows the device's locale.
            thread = new Thread(Run) { IsBackground = true, Name = "main", CurrentCulture = Culture, CurrentUICulture = Culture };
            thread.Start();
        }

        public bool IsCurrent => Thread.CurrentThread == thread;
        public long PostedCount { get { lock (gate) return posted; } }

        public void Post(Action work)
        {
            lock (gate)
            {
                if (stopped) return;
                queue.Enqueue(work);
                posted++;
                Monitor.PulseAll(gate);
            }
        }

        void Run()
        {
            while (true)
            {
                Action work;
                lock (gate)
                {
                    while (true)
                    {
                        if (stopped) return;
                        if (queue.Count > 0) break;
                        busy = false;
                        Monitor.PulseAll(gate);
                        Monitor.Wait(gate);
                    }
                    work = queue.Dequeue();
                    busy = true;
                }
                try { work(); }
                catch (Exception e) { onError(e); }
            }
        }

        /// <summary>Runs <paramref name="f"/> on the looper and waits for it; exceptions come back to the caller.</summary>
        public T Invoke<T>(Func<T> f)
        {
            if (IsCurrent) return f();
            T result = default;
            ExceptionDispatchInfo error = null;
            using var done = new ManualResetEventSlim();
            Post(() =>
            {
                try { result = f(); }
                catch (Exception e) { error = ExceptionDispatchInfo.Capture(e); }
                finally { done.Set(); }
            });
            while (!done.Wait(100))
                lock (gate) if (stopped) return default;
            error?.Throw();
            return result;
        }

        /// <summary>Waits until the queue is empty and nothing runs.</summary>
        public bool WaitIdle(TimeSpan timeout)
        {
            if (IsCurrent) return true;
            var end = DateTime.UtcNow + timeout;
            lock (gate)
            {
                while (!stopped && (busy || queue.Count > 0))
                {
                    var left = end - DateTime.UtcNow;
                    if (left <= TimeSpan.Zero) return false;
                    Monitor.Wait(gate, left < TimeSpan.FromMilliseconds(50) ? left : TimeSpan.FromMilliseconds(50));
                }
                return true;
            }
        }

        public void Dispose()
        {
            lock (gate)
            {
                stopped = true;
                Monitor.PulseAll(gate);
            }
            if (!IsCurrent) thread.Join(2000);
        }
    }
}
