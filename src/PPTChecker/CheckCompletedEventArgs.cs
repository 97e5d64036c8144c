/*
 * Event data for a finished check run, carrying a single pass flag.
 */
using System;

namespace PPTChecker
{
    public class CheckCompletedEventArgs:EventArgs
    {
        public bool IsOk { get; set; }
        
        public CheckCompletedEventArgs(bool isOk)
        {
            IsOk = isOk;
        }
    }
}
