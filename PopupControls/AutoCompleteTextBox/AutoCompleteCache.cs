using System.Collections.Generic;

namespace PopupControls.AutoCompleteTextBox {
	// An AutocompleteCache can be used to share lists of items with other instances
	// of the control or to retain a list over a session.
	// It uses the cache until you reset the timestamp associated with it.
	public class AutoCompleteCache {
		/// <summary>
		/// Starts as null, so it differs from the "-1" set by resetTimestamp; a newly created cache
		/// and a reset cache are distinguishable.
		/// </summary>
		private string fCacheTimestamp = null;
		private List<AutoCompleteElement> fItems = new List<AutoCompleteElement>();

		/// <summary>
		/// The list itself is returned, not a copy, so every holder of this cache sees changes made
		/// through it.
		/// </summary>
		public List<AutoCompleteElement> Items {
			get { return fItems; }
		}

		public string CacheTimestamp {
			get { return fCacheTimestamp; }
			set { fCacheTimestamp = value; }
		}

		//Resetting the timestamp will cause a clear followed by a reload of the items 
		//when the dropdown appears.
		public void resetTimestamp() {
			//Use a text string that will never occur as the original timestamps -1 means "never load initially"
			fCacheTimestamp = "-1";
		}
	}
}
