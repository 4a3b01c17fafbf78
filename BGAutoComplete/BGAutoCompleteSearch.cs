using System;
using System.Collections.Generic;
using PopupControls.AutoCompleteTextBox;

namespace BGAutoComplete
{

    /// <summary>
    /// Abstract class for BGAsset' search interface implementations.
    /// </summary>
    abstract class BGAutoCompleteSearchInterfaceBase : AutoCompleteSearchInterface
    {
        protected abstract bool BgMatches(string str, string strUpper, BGAutoCompleteElement bgItem);

        public bool Matches(string str, string strUpper, AutoCompleteElement item)
        {
            // Items of other types never match, so mixed caches are tolerated.
            if(!(item is BGAutoCompleteElement))
                return false;
            return BgMatches(str, strUpper, (BGAutoCompleteElement)item);
        }
    }

    /// <summary>
    /// Do an exact searvh on the term name.
    /// </summary>
    class BGSearchExactMatch : BGAutoCompleteSearchInterfaceBase
    {
        protected override bool BgMatches(string str, string strUpper, BGAutoCompleteElement bgItem)
        {
            if(bgItem.TermNameUpper == strUpper)
            {
                // -1 makes SetMatch bold the whole term name.
                bgItem.SetMatch(BGAutoCompleteElement.MatchField.mfTermName, -1, -1);
                return true;
            }
            else
                return false;
        }
    }

    /// <summary>
    /// Do an exact search on the abbr values.
    /// </summary>
    class BGSearchAbbrExactMatch : BGAutoCompleteSearchInterfaceBase
    {
        protected override bool BgMatches(string str, string strUpper, BGAutoCompleteElement bgItem)
        {
            // The main abbreviation is checked first; an item matching both fields shows the main
            // abbreviation as the match.
            if(bgItem.AbbrUpper == strUpper)
            {
                bgItem.SetMatch(BGAutoCompleteElement.MatchField.mfAbbr, -1, -1);
                return true;
            }
            if(bgItem.AltAbbrUpper == strUpper)
            {
                bgItem.SetMatch(BGAutoCompleteElement.MatchField.mfAltAbbr, -1, -1);
                return true;
            }

            return false;
        }
    }

    /// <summary>
    /// Do a "begins with" search on the term name. Match result 
    /// specifies to match the full string.
    /// </summary>
    class BGSearchNameBeginsWith : BGAutoCompleteSearchInterfaceBase
    {
        protected override bool BgMatches(string str, string strUpper, BGAutoCompleteElement bgItem)
        {
            if(bgItem.TermNameUpper.StartsWith(strUpper) )
            {
                // The bold length comes from the typed text with trailing U+202C pop-directional
                // marks removed, so these marks are not counted as matched characters.
                bgItem.SetMatch(BGAutoCompleteElement.MatchField.mfTermName, 0, str.TrimEnd('\u202C').Length);
                return true;
            }
            else
                return false;
        }
    }

    /// <summary>
    /// Do a "begins with" search on the abbr values.
    /// </summary>
    class BGSearchAbbrBeginsWith : BGAutoCompleteSearchInterfaceBase
    {
        protected override bool BgMatches(string str, string strUpper, BGAutoCompleteElement bgItem)
        {
            if(bgItem.AbbrUpper.StartsWith(strUpper))
            {
                bgItem.SetMatch(BGAutoCompleteElement.MatchField.mfAbbr, 0, str.TrimEnd('\u202C').Length);
                return true;
            }
            if(bgItem.AltAbbrUpper.StartsWith(strUpper))
            {
                bgItem.SetMatch(BGAutoCompleteElement.MatchField.mfAltAbbr, 0, str.TrimEnd('\u202C').Length);
                return true;
            }
            
            return false;
        }
    }

    /// <summary>
    /// Do a "begins with" search on the term name words. White space and 
    /// punctuation delimits the words in a term name.
    /// </summary>
    class BGSearchWordBeginsWith : BGAutoCompleteSearchInterfaceBase
    {
        char[] data_delims = new char[] {
			' ', '(', '[', '{', '"', '<', '%', '#', '$', '&', '/', '\\', '@', '*', '~', '\'', '!', '?', '^', '_', '-', '.', ',', 'ˆ', '|', '\r', '\n'};

        /// <summary>
        /// Finds the first occurrence of the typed text that follows a delimiter character and
        /// bolds it. A match at position 0 is left to the name begins-with search.
        /// </summary>
        protected override bool BgMatches(string str, string strUpper, BGAutoCompleteElement bgItem)
        {
            // Loop through the word starts.
            int startPos, nameLen = bgItem.TermNameUpper.Length;
            bool retVal = false;
            for( startPos = 0 ; startPos < nameLen && retVal == false; )
            {
                // Look for the search string.
                startPos = bgItem.TermNameUpper.IndexOf(strUpper, startPos);
                // Stops on no match, and also on a match at 0, since that has no preceding
                // character to test.
                if(startPos <= 0)
                    break;

                // Is the character before the match a word delim.
                char ch = bgItem.TermNameUpper[startPos-1];
                for(int i=0 ; i < data_delims.Length && retVal == false ; i++)
                {
                    if(data_delims[i] == ch)
                        retVal = true;
                }
                // Without a delimiter before it, the search resumes one character later, so
                // overlapping later occurrences are still found.
                if(!retVal)
                    startPos++;
            }

            if(retVal)
            {
                bgItem.SetMatch(BGAutoCompleteElement.MatchField.mfTermName, startPos, str.TrimEnd('\u202C').Length);
                return true;
            }
            else
                return false;
        }
    }

    /// <summary>
    /// Static search (AutoComplete) interface functions.
    /// </summary>
    public static class BGAutoCompleteSearch
    {

        /// <summary>
        /// Get the current list of search implementations.
        /// </summary>
        /// <returns>
        /// The list of search implementations.
        /// </returns>
        public static List<AutoCompleteSearchInterface> GetSearchInterfaces()
        {
            // The order sets precedence: exact name, name prefix, exact abbreviation, abbreviation
            // prefix, then word prefix.
            List<AutoCompleteSearchInterface> si = new List<AutoCompleteSearchInterface>();
            si.Add(new BGSearchExactMatch());
            si.Add(new BGSearchNameBeginsWith());
            si.Add(new BGSearchAbbrExactMatch());
            si.Add(new BGSearchAbbrBeginsWith());
            si.Add(new BGSearchWordBeginsWith());
            return si;
        }
    }
}
