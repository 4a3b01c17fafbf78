using System;
using System.Collections.Generic;

namespace PopupPlatform
{
    public static class BGConsts
    {
        public const string BUSINESS_TERM_CLASS = "eclass:ASCLModel*BusinessTerm";

        /// <summary>
        /// The classes a search may cover, in the settings dialog's order: class id to display
        /// name. An empty name is a gap between groups.
        /// </summary>
        public static Dictionary<string, string> GetSearchableClasses()
        {
            Dictionary<string, string> classes = new Dictionary<string, string>();
            classes.Add(BUSINESS_TERM_CLASS, "Terms");
            classes.Add("eclass:ASCLModel*BusinessCategory", "Categories");
            classes.Add("gap1", String.Empty);
            classes.Add("eclass:ASCLModel*DataCollection", "Database tables");
            classes.Add("eclass:ASCLModel*DataField", "Database columns");
            return classes;
        }
    }
}
