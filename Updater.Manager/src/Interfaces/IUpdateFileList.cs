/*
 * Declares a collection of update files that can be enumerated and indexed, and that also exposes
 * a file path and a most-recent lookup.
 */
using System.Collections.Generic;
using Updater.Manager.Classes;

namespace Updater.Manager.Interfaces
{
    /// <summary>
    /// Indexed access runs from 0 to Count - 1.
    /// </summary>
    public interface IUpdateFileList : IEnumerable<UpdateFile>
    {
        int Count
        {
            get;
        }

        /// <summary>
        /// The setter lets callers replace an entry in place.
        /// </summary>
        UpdateFile this[int index]
        {
            get;
            set;
        }

        string FilePath
        {
            get;
        }

        UpdateFile MostRecentUpdate();
    }
}
