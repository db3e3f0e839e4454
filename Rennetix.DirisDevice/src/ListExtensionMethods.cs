/*
 * Removes fixed-size batches from the front of a list of registers.
 */
namespace Rennetix.DirisDevice
{
    using System.Collections.Generic;
    using System.Linq;

    internal static class ListExtensionMethods
    {
        public static ushort[] Pop(this List<ushort> source, int count)
        {
            ushort[] popedValues;

            // If there are too few values, the batch is padded with ushort.MaxValue: popping 4
            // from [1, 2] gives [1, 2, 65535, 65535] and leaves the list empty.
            if (source.Count >= count)
            {
                popedValues = source.Take(count).ToArray();
                source.RemoveRange(0, count);
            }
            else
            {
                // Complete batch with invalid values
                source.AddRange(Enumerable.Repeat<ushort>(ushort.MaxValue, count - source.Count).ToList());
                popedValues = source.ToArray();
                source.Clear();
            }

            return popedValues;
        }

        public static ushort Pop(this List<ushort> source)
        {
            // On an empty list this returns ushort.MaxValue.
            return source.Pop(1).First();
        }
    }
}
