/*
 * Small extension helpers for splitting a list into chunks, converting between Unix seconds and
 * local DateTime, and running an action on a control's UI thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Share
{
    public static class Extensions
    {
        public static IEnumerable<IEnumerable<T>> Split<T>(this List<T> array, int size)
        {
            // Float division rounds the chunk count up: 10 items with size 3 gives 3.33, so i runs
            // from 0 to 3 and yields four chunks, the last holding one item.
            for (var i = 0; i < (float)array.Count / size; i++)
            {
                yield return array.Skip(i * size).Take(size);
            }
        }

        // Conver unix timestamp to datetime
        public static DateTime UnixTimeStampToDateTime(this long unixTimeStamp)
        {
            DateTime dateTime = new DateTime(1970, 1, 1, 0, 0, 0, 0, System.DateTimeKind.Utc);
            dateTime = dateTime.AddSeconds(unixTimeStamp).ToLocalTime();
            return dateTime;
        }

        // Conver datetime to unix time stamp
        public static long DateTimeToUnixTimestamp(this DateTime dateTime)
        {
            return new DateTimeOffset(dateTime).ToUnixTimeSeconds();
        }

        public static void InvokeIfNeeded(this Control target, Action action)
        {
            if (target.InvokeRequired && !target.IsDisposed)
            {
                try
                {
                    // Invoke blocks until the UI thread has run action, and any exception it
                    // raises is caught and discarded.
                    target.Invoke(action);
                }
                catch
                {
                }
            }
            else
            {
                action();
            }
        }
    }
}
