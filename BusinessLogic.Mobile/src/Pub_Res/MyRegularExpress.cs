/*
 * Reports whether findString matches pattern as a whole, by wrapping pattern in ^ and $ and
 * checking for any match.
 */
using System.Text.RegularExpressions;

namespace BusinessLogic.Mobile.Pub_Res
{
    public class MyRegularExpress
    {
        public static bool FindString(string pattern, string findString)
        {
            Regex rx = new Regex("^" + pattern + "$");
            if (rx.Matches(findString).Count == 0)
            {
                return false;
            }
            return true;
        }
    }
}
