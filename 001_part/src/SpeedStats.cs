using System;
using System.Collections.Generic;

namespace WelreTro.Utils
{
    /// <summary>
    /// Transfer-rate meter: Speed is the bytes pushed during the last WindowSeconds, per second.
    /// </summary>
    public sealed class SpeedStats
    {
        private const double WindowSeconds = 5.0;
        private readonly Queue<KeyValuePair<DateTime, double>> samples = new Queue<KeyValuePair<DateTime, double>>();
        private double total;

        public SpeedStats() { }

        public double Speed
        {
            get
            {
                lock (samples)
                {
                    Trim(DateTime.Now);
                    return total / WindowSeconds;
                }
            }
        }

        public void PushData(double bytes)
        {
            lock (samples)
            {
                DateTime now = DateTime.Now;
                samples.Enqueue(new KeyValuePair<DateTime, double>(now, bytes));
                total += bytes;
                Trim(now);
            }
        }

        private void Trim(DateTime now)
        {
            DateTime start = now.AddSeconds(-WindowSeconds);
            while (samples.Count > 0 && samples.Peek().Key < start)
            {
                total -= samples.Dequeue().Value;
            }
            if (samples.Count == 0)
            {
                total = 0;
            }
        }
    }
}
