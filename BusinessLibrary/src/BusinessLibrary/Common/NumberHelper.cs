/*
 * Tests oddness by halving: 7 / 2 = 3.5 differs from its truncation 3, so 7 counts as odd.
 */
namespace BusinessLibrary.Common
{
    public class NumberHelper
    {
        public static bool IsOdd(decimal number)
        {
            decimal temporaryNumber = number / 2;
            return temporaryNumber != (int)temporaryNumber;
        }
    }
}
