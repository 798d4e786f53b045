using System;
using System.Collections.Generic;
using System.Linq;

namespace JalriMex.Shared.Extension {
    /// <summary>
    /// Collection extenion methods
    /// </summary>
    public static class CollectionExtension {
        /// <summary>
        /// Check whether the list is null or empty.
        /// </summary>
        public static bool IsNullOrEmpty<T>(this List<T> list) {
            // A null list counts as empty, so callers need no separate null check.
            return list == null || list.Count == 0;
        }

        /// <summary>
        /// Check whether the dictrionary is null or empty.
        /// </summary>
        public static bool IsNullOrEmpty<TKey, TValue>(this Dictionary<TKey, TValue> dictionary) {
            return dictionary == null || dictionary.Count == 0;
        }

        /// <summary>
        /// Get the count of the items in the specified array.
        /// </summary>
        public static int GetCount<T>(this T[] array) {
            // A null array counts as zero items instead of throwing.
            if (array != null) {
                return array.Length;
            }
            return 0;
        }

        /// <summary>
        /// Check whether the array is null or empty.
        /// </summary>
        public static bool IsNullOrEmpty<T>(this T[] array) {
            return array == null || array.Length == 0;
        }

        /// <summary>
        /// Using all items in the array, perform a deep equals with a compared array.
        /// The equals is true if the current array has all items of the target array.
        /// </summary>
        public static bool DeepEquals<T>(this T[] array, T[] target) {
            // Two nulls are equal. A null and a non-null are not.
            if (array == null) {
                return target == null;
            } else if (target == null) {
                return array == null;
            } else {
                // A length mismatch is rejected first, before any item is checked.
                if (array.Length != target.Length) {
                    return false;
                }
                //if the target has an item that does not exist in the current array, false.
                return !target.Any(item => !array.Contains(item));
            }
        }
    }
}
