/*
 * Formats a byte count as a signed one-decimal size with a base-1024 suffix.
 */
using System;

namespace VelveRia
{
    public static class HumanReadable
    {
        static readonly string[] SizeSuffixes =
              { "B", "KB", "MB", "GB", "TB", "PB", "EB" };

        public static string Size(double bytes)
        {
            if (bytes == 0)
                return $"0 {SizeSuffixes[0]}";

            double bytes_abs = Math.Abs(bytes);
            // The index is the floor of the base-1024 logarithm: 1536 gives 1, so the result reads
            // 1.5 KB.
            int i = Convert.ToInt32(Math.Floor(Math.Log(bytes_abs, 1024)));
            double num = Math.Round(bytes_abs / Math.Pow(1024, i), 1);
            return $"{Math.Sign(bytes) * num:f1} {SizeSuffixes[i]}";
        }
    }
}
