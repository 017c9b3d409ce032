// Stand-in for Steema TeeChart (a commercial chart control no registry serves): the table of
// date-time axis steps, in days (used for Axis.Increment).
namespace Steema.TeeChart
{
	public static class Utils
	{
		private const double Second = 1.0 / 86400.0, Minute = 60 * Second, Hour = 60 * Minute;

		/// <summary>Axis increments in days: [14] 30 minutes, [16] one hour, [19] one day, [21] half a year.</summary>
		public static readonly double[] DateTimeStep = {
			Second / 1000, Second / 100, Second / 10, Second, 5 * Second, 10 * Second, 15 * Second, 30 * Second,
			Minute, 2 * Minute, 5 * Minute, 10 * Minute, 15 * Minute, 20 * Minute, 30 * Minute, 45 * Minute,
			Hour, 6 * Hour, 12 * Hour, 1, 30, 182.5, 365 };
	}
}
