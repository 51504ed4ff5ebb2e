/*
 * Offers a static Time hook that accepts a message and returns without doing anything.
 */
using System;

namespace QuabeLor.SIGE3.POS.App
{
    public static class Otimizer
    {
        private static DateTime dt = DateTime.Now;
        private static int Count = 0;
        public static void Time(string msg) { } 
    }
}
