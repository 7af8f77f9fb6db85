/*
 * Holds the calling thread in a busy loop until the given number of seconds of wall-clock time has
 * passed.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace BriviTia
{
    public class TimePass
    {
        public TimePass()
        {
        }

        public void MyDelay(int seconds)
        {
            // The do-while body runs at least once, so zero or negative seconds returns at once.
            var befTime = DateTime.Now + TimeSpan.FromSeconds(seconds);
            do
            {
                //Do Nothing here
            } while (DateTime.Now < befTime);
        }
    }
}
