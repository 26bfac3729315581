/*
 * Adds 0.5 and truncates toward zero, so 2.5 gives 3 and 2.4 gives 2.
 */
namespace Utilities
{
    public class RoundValue
    {
        public static int round(double expression)
        {
            return (int)(expression + 0.5d);
        }

        public static int round(float expression)
        {
            return (int)(expression + 0.5f);
        }
    }
}
