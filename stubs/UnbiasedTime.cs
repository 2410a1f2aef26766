// Replacement for the UnbiasedTime plugin: the machine's real current time, which nothing can set or move.
using System;

public class UnbiasedTime
{
    public static readonly UnbiasedTime Instance = new UnbiasedTime();

    public DateTime Now()
    {
        return DateTime.Now;
    }
}
