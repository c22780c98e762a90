/*
 * Turns raw numbers into display strings. Money becomes a dollar amount scaled to K, M, B or T
 * with a chosen count of decimals, and seconds become a clock or a given ready text. The scale
 * step lives in static fields that every call shares, so Currency resets it before each use.
 */
using UnityEngine;

namespace EvnoTra
{
    /******************************
     * Function for everything which is based on numbers
     * Formating numbers and time into prefered forms
     *******************************/
    public static class NumberFormater
    {
        #region Fields

        private static  double[]  dividers  =  { 1.0, 1000.0, 1000000.0, 1000000000.0, 1000000000000.0 };
        private static  string[]  sufixes   =  { string.Empty, "K", "M", "B", "T"};
        private static  double    newValue  =  0.0;
        private static  int       level     =  0;

        #endregion

        #region Methods

        #region Currency Handling

        /// <summary>
        /// Walks the dividers until the quotient drops below 1000. For example, 1,500,000 gives
        /// 1500 at level 1, then 1.5 at level 2, so the result is "$1.5M". An accuracy of 1 or 2
        /// sets the decimals, and any other value gives none.
        /// </summary>
        public static string Currency(double value, int accuracy=1)
        {
            level = 0;
            if (value > 999)
            {
                foreach (double a in dividers)
                {
                    newValue= value / a;
                    if (newValue < 1000)
                        break;
                    level++;
                }
                // Past a trillion the loop runs off the end, so the level is pinned to T and 5e15
                // prints as "$5000.0T".
                if (level >= dividers.Length)
                    level = dividers.Length - 1;
            }

            if (accuracy == 1)
                return "$" + (value / dividers[level]).ToString("0.0")+ sufixes[level];

            if (accuracy == 2)
                return "$" + (value / dividers[level]).ToString("0.00") + sufixes[level];

            return "$" + (value / dividers[level]).ToString("0") + sufixes[level];
        }


        #endregion

        #region Time Handling

        public static string Time(float time, string whenReady)
        {
            if(time <= 0)
                return whenReady;
            // Above an hour the result is H:MM:SS, so 3725 gives "1:02:05". Exactly 3600 falls to
            // the minute form as "60:00".
            if (time > 3600)
                return Mathf.Floor(time/3600).ToString("0") +":"+ Mathf.Floor((time%3600)/60).ToString("00") + ":" +Mathf.Floor(time%60).ToString("00");
            if(time > 0)
                return Mathf.Floor(time / 60).ToString("00") + ":" + Mathf.Floor(time % 60).ToString("00");
            return time.ToString("0");
        }
        #endregion

        #endregion
    }
}
