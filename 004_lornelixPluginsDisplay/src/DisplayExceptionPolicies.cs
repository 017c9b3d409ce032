/*
 * Holds the name of the exception policy used by the display plugin.
 */
namespace lornelix.Plugins.Display
{
    public class DisplayExceptionPolicies
    {
        private DisplayExceptionPolicies()
        {
        }

        public const string Low = "Display Low";
    }
}
