/*
 * Holds one fixed UTC moment in a public, writable static field.
 */
using System;

namespace lornelix.Plugins.Display
{
    public static class FiveMS
    {
        public static DateTime Cutover = new DateTime(2021, 9, 30, 14, 0, 0, DateTimeKind.Utc);
    }
}
