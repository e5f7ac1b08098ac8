// Stand-in for UnbiasedTime (Unbiased Time asset, global namespace): Now() is the machine's clock.
using System;

public class UnbiasedTime
{
    public static UnbiasedTime Instance { get; } = new UnbiasedTime();
    public DateTime Now() => DateTime.Now;
}
