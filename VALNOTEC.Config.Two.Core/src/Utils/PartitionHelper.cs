/*
 * Turns partition states into lists of ListItemPartitionModel, or into a single line of filled and
 * empty circles. The overloads taking a collection or a dictionary build a dense list indexed by
 * partition number from 0 up to the highest number, marking missing numbers unchecked. The
 * overloads taking a plain sequence keep its order and length. Null or empty input gives an empty
 * list or an empty string.
 */
using Application.Core.MvvmApp.Models.ListModels;
using VALNOTEC.Config.Two.Core.Models.ListModels;
using System.Collections.Generic;
using System.Linq;

namespace VALNOTEC.Config.Two.Core.Utils
{
    public static class PartitionHelper
    {
        /// <summary>
        /// Builds one entry for each Id from 0 to the highest Id, so gaps become unchecked entries.
        /// For example, items with Id 0 checked and Id 3 unchecked give [true, false, false,
        /// false]. Negative Ids are never reached, and with duplicate Ids the first item wins.
        /// </summary>
        public static IList<ListItemPartitionModel> CreatePartitionInfo(ICollection<CheckableListItemModel> partitions)
        {
            var result = new List<ListItemPartitionModel>();

            if (partitions == null || !partitions.Any())
            {
                return result;
            }
            var max = partitions.Max(p => p.Id);

            for (var i = 0; i <= max; i++)
            {
                var current = partitions.FirstOrDefault(p => p.Id == i);
                result.Add(new ListItemPartitionModel(current?.Checked == true));
            }

            return result;
        }

        public static IList<ListItemPartitionModel> CreatePartitionInfo(IDictionary<short, bool> partitions)
        {
            var result = new List<ListItemPartitionModel>();

            if (partitions == null || !partitions.Any())
            {
                return result;
            }
            // Adding 1 to the short key promotes it to int, making the loop bound exclusive. For
            // example, {1: true} gives max 2 and entries [false, true].
            var max = partitions.Keys.Max() + 1;

            for (var i = 0; i < max; i++)
            {
                // A missing key makes FirstOrDefault return the default pair, whose Value is
                // false.
                var current = partitions.FirstOrDefault(p => p.Key == i);
                result.Add(new ListItemPartitionModel(current.Value));
            }

            return result;
        }

        public static IList<ListItemPartitionModel> CreatePartitionInfo(IEnumerable<bool> partitions)
        {
            // Uses a fixed colour name for the default lower partition line.
            return CreatePartitionInfo(partitions, "ListItemLineLowerPartitions");
        }

        public static IList<ListItemPartitionModel> CreatePartitionInfo(IEnumerable<bool> partitions, string colorToUse)
        {
            var result = new List<ListItemPartitionModel>();

            if (partitions == null || !partitions.Any())
            {
                return result;
            }

            result = partitions.Select(p => new ListItemPartitionModel(p, colorToUse)).ToList();

            return result;
        }

        public static string CreatePartitionInfoAsUnicodeString(IEnumerable<bool> partitions)
        {
            if (partitions == null || !partitions.Any())
            {
                return string.Empty;
            }
            // Each state maps to a filled or an empty circle, joined by spaces; for example,
            // [true, false, true] gives "⚫ ⚪ ⚫".
            var partitionInfo = partitions.Select(p => p ? '⚫' : '⚪');
            return string.Join(" ", partitionInfo);
        }
    }
}
