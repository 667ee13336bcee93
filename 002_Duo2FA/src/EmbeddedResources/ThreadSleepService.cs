/*
 * Blocks the calling thread for the given number of milliseconds.
 */
using System.Threading;
using Duo;

namespace EmbeddedResources
{
  class ThreadSleepService : SleepService
  {
    public void Sleep(int ms)
    {
      Thread.Sleep(ms);
    }
  }
}
