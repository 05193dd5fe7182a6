using System;
using System.Collections.Generic;

namespace RVServer
{
    /// <summary>
    /// Hands the import thread its date range (start, end) and the lines read.
    /// </summary>
    public class Misc
    {
        public List<DateTime> DateTimes = new List<DateTime>();
        public List<string> StringList = new List<string>();
    }
}
