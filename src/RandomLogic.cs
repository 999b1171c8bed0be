/*
 * Dice helpers over the shared System.Random r, which must be assigned before any call; dado(p)
 * succeeds on p of 100 outcomes, and dado() on 50.
 */
using UnityEngine;
using System;

public static class RandomLogic
{
    public static System.Random r;
    public static int next(int a, int b)
    {
        return r.Next(a, b);
    }

    public static bool dado(int _prob)
    {
        return r.Next(0, 100) < _prob;
    }

    public static bool dado()
    {
        return dado(50);
    }
}
