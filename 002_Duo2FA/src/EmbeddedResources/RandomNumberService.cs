/*
 * Returns random integers in [0, maxInt) from one reused Random instance.
 */
using System;
using Duo;

namespace EmbeddedResources
{
  class RandomNumberService : RandomService
  {
    Random random = new Random();

    public int GetInt(int maxInt)
    {
      return random.Next(maxInt);
    }
  }
}
