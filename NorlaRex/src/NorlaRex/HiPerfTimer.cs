using System.Diagnostics;

namespace NorlaRex
{
    /// <summary>
    /// Measures the time between Start and Stop with the high-resolution counter.
    /// </summary>
    public class HiPerfTimer
    {
        private readonly Stopwatch _watch = new Stopwatch();

        public void Start()
        {
            _watch.Restart();
        }

        public void Stop()
        {
            _watch.Stop();
        }

        /// <summary>
        /// Seconds between the last Start and Stop.
        /// </summary>
        public double Duration
        {
            get { return _watch.Elapsed.TotalSeconds; }
        }
    }
}
