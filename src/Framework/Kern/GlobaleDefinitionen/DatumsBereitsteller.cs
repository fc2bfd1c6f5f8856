/*
 * Single source for the current local time, used here for edit stamps.
 */
using System;

namespace GlobaleDefinitionen
{
    public static class DatumsBereitsteller
    {
        public static DateTime Jetzt()
        {
            return DateTime.Now;
        }
    }
}
