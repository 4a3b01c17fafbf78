using System;
using PopupControls.AutoCompleteTextBox;
using PopupPlatform;

namespace BGAutoComplete
{
    /// <summary>
    /// Load a cache instance with BGAutoCompleteElements.
    /// </summary>
    public static class BGAutoCompleteItemsLoader
    {
    
        /// <summary>
        /// Records are split on this marker; fields within a record use a different separator, so
        /// the two must not be confused.
        /// </summary>
        private const string ITEMS_SEPERATOR = "^<br>";
        private const string ITEMS_START_TAG = "*^*";

        /// <summary>
        /// Load the AutoComplete cache.
        /// </summary>
        /// <param name="strData">
        /// String containing the cache data.
        /// </param>
        /// <param name="writeableCache">
        /// Cache to update.
        /// </param>
        public static void LoadFromString(string strData, AutoCompleteCache writeableCache)
        {
            // The lock keeps readers of the same cache from seeing it half cleared or half filled.
            lock (writeableCache)
            {
                // Look for the items data start tag.
                int i = strData.IndexOf(ITEMS_START_TAG);
                // Without the start tag the existing items and timestamp are kept unchanged.
                if (i == -1)
                    return;

                // Clear existing items.
                writeableCache.Items.Clear();

                // The text before the start tag is the timestamp sent on the next request, so the
                // service can reply only when its list is newer.
                if (i > 0)
                    writeableCache.CacheTimestamp = strData.Substring(0, i);
                else
                    writeableCache.CacheTimestamp = "";

                //
                // Load items.
                //
                i += ITEMS_START_TAG.Length;  // Skip the items tag.
				int strLen = strData.Length; // Cache the length.

                // GetElement moves i past each separator; a trailing separator leaves i at Length
                // and ends the loop without an empty item.
                for (; i < strLen; )
                {
                    string item = BGAutoCompleteElementLoader.GetElement(strData, ITEMS_SEPERATOR, ref i);
                    writeableCache.Items.Add(new BGAutoCompleteElement(item));
                }
            }
        }

        /// <summary>
        /// Load the AutoComplete search values from the service.
        /// </summary>
        /// <param name="writeableCache">
        /// Cache to update.
        /// </param>
        /// <param name="errorStr">
        /// Returned. Error message.
        /// </param>
        /// <returns>
        /// True if cache loaded, false otherwise.
        /// </returns>
        public static bool LoadSearchValues(AutoCompleteCache writeableCache, out string errorStr)
        {
            try
            {
                //
                // Get the current list.
                //
                string[] parms = { writeableCache.CacheTimestamp };
                // Sends the stored timestamp; the timeout is in the units MakeServiceRequest
                // expects.
                string listStr = PopupNetUtils.MakeServiceRequest("com.ibm.is.bg.services.BGAResource", "retrieveAutoCompleteCacheIfNewer",
                    parms, 150000);

                // Load the values from the string.
                LoadFromString(listStr, writeableCache);
                errorStr = "";
                return true;
            }
            catch (Exception e)
            {
                // Any failure, including a parse error, is reported through errorStr and a false
                // result, and is not rethrown.
                errorStr = e.Message;
                Console.WriteLine("Error - " + e.Message);
                return false;
            }
        }
    }
}
