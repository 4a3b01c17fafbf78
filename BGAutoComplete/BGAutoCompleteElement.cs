using System;
using System.Drawing;
using System.Collections.Generic;
using PopupControls.AutoCompleteTextBox;
using PopupPlatform;

namespace BGAutoComplete
{
    /// <summary>
    /// One suggestion parsed from a single record of the cache string; SetMatch rebuilds its
    /// display parts for each search hit, so each call replaces the previous layout.
    /// </summary>
    public class BGAutoCompleteElement : AutoCompleteElement 
    {
        // Separators for data items
        private const string ITEMS_SEPARATOR = "!^";
        // Other strings
        private const string CATEGORY_START_STR = "(";
        private const string CATEGORY_END_STR = ")";
        private const string ALT_ABBR_SEPARATOR = ", ";
        private const string ABBR_SEPARATOR = "  ";

        // Colors and font attributes
        private readonly Color STD_TEXT_COLOR = Color.Black;
        private readonly Color TEXT_MATCH_COLOR = Color.Black;
        private readonly Color CATEGORY_TEXT_COLOR = Color.Gray;
        private readonly Color ABBR_TEXT_COLOR = Color.FromArgb(80, 80, 80);
        private readonly bool CATEGORY_FONT_ITALICS = true;
        private readonly bool ABBR_FONT_ITALICS;


        //
        // Data fields .
        //
        private string fId = "";  
        private string fTermName = "";  
        private string fTermNameUpper = "";  
        private string fCategoryName = "";  
        private string fCategoryNameDesc = "";  
        private string fAbbr = "";
        private string fAbbrUpper = "";  
        private string fAbbrDesc = "";  
        private string fAltAbbr = "";  
        private string fAltAbbrUpper = "";  
        private string fAltAbbrDesc = "";  

        /// <summary>
        /// The part components of the list view item .
        /// </summary>
        private List<AutoCompleteElementTextPart> fTextParts = new List<AutoCompleteElementTextPart>(); 
        private string fMatchText = ""; 

        //
        // Constructor. 
        //
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="data">Auto complete element values.</param>
        public BGAutoCompleteElement(string data)
        {
            // The record holds term name, abbreviation, alternate abbreviation and category in
            // that order; missing trailing fields load as empty strings.
            LoadFromString(data);
        }

        //
        // Internal functions.
        //
        public override string ToString()
        {
            // Plain-text form built from the display fields; an empty abbreviation, alternate
            // abbreviation or category adds nothing, including its separator.
            string str = fTermName;
            if(fAbbrDesc != String.Empty) 
                str += ABBR_SEPARATOR + fAbbrDesc;
            if(fAltAbbrDesc != String.Empty)
            {
                // The alternate abbreviation gets the comma separator only after a main
                // abbreviation, otherwise the wider gap that starts the abbreviation group.
                if (fAbbrDesc != String.Empty) 
                    str += ALT_ABBR_SEPARATOR + fAltAbbrDesc;
                else 
                    str += ABBR_SEPARATOR + fAltAbbrDesc;
            }
            if(fCategoryNameDesc != String.Empty) 
                str += " " + fCategoryNameDesc;

            return str;
        }

        private void AddDefaultTypeTextPart(string text)
        {
            AutoCompleteElementTextPart result = new AutoCompleteElementTextPart();
            result.textColor  = STD_TEXT_COLOR;
            result.text = text;
            // Group 0 is the term name, 1 the category, 2 the abbreviation and 3 the alternate
            // abbreviation.
            result.fieldGroupIx = 0;

            fTextParts.Add(result);
        }

        private void AddCategoryTextPart()
        {
            // An empty category adds no part at all, so no stray "()" is drawn.
            if(CategoryName != string.Empty)
            {
                AutoCompleteElementTextPart result = new AutoCompleteElementTextPart();
                result.italic  = CATEGORY_FONT_ITALICS;
                result.textColor  = CATEGORY_TEXT_COLOR;
                result.text = " " + CATEGORY_START_STR + CategoryName + CATEGORY_END_STR;
                result.fieldGroupIx = 1;

                fTextParts.Add(result);
            }
        }

        private void AddMatchTextPart(string text)
        {
            // Records the bolded text; the abbreviation parts later compare its first strong
            // character against their own to decide which side the separator goes on.
            fMatchText = text;

            AutoCompleteElementTextPart result = new AutoCompleteElementTextPart();
            result.bold= true;
            result.textColor  = TEXT_MATCH_COLOR;
            result.text = text;
            result.fieldGroupIx = 0;

            fTextParts.Add(result);
        }

        private void AddAbbrTextPart(bool isMatch)
        {
            if(fAbbr != string.Empty)
            {
                // On an abbreviation match the abbreviation itself becomes the text used for the
                // direction check below.
                if(isMatch)
                    fMatchText = fAbbr;
                AutoCompleteElementTextPart result = new AutoCompleteElementTextPart();
                result.textColor  = ABBR_TEXT_COLOR;
                // When the separator would land on the wrong side visually, because the
                // abbreviation's direction differs from the matched text in contextual mode or is
                // left-to-right in right-to-left mode, the separator is placed after the text
                // instead of before it.
                if(((BidiTextDirection.BidiTextDir == BidiTextDirection.BIDI_DIR_CONTEXTUAL) && 
                    ((!BidiUtils.isFirstStrongRTLChar(fAbbrDesc) && BidiUtils.isFirstStrongRTLChar(fMatchText)) ||
                     (BidiUtils.isFirstStrongRTLChar(fAbbrDesc) && !BidiUtils.isFirstStrongRTLChar(fMatchText)))) ||
                    ((BidiTextDirection.BidiTextDir == BidiTextDirection.BIDI_DIR_RTL) && 
                    (BidiUtils.analyzeBidiTextDirection(fAbbrDesc) == BidiTextDirection.BIDI_DIR_LTR)))
                    result.text = fAbbrDesc + ABBR_SEPARATOR;
                else
                    result.text = ABBR_SEPARATOR + fAbbrDesc;
                if(isMatch)
                    result.bold= true;
                result.italic  = ABBR_FONT_ITALICS;
                result.fieldGroupIx = 2;

                fTextParts.Add(result);
            }
        }

        private void AddAltAbbrTextPart(bool isMatch)
        {
            if(fAltAbbr != string.Empty)
            {
                if(isMatch)
                    fMatchText = fAltAbbr;
                AutoCompleteElementTextPart result = new AutoCompleteElementTextPart();
                result.textColor  = ABBR_TEXT_COLOR;
                // The separator choice mirrors ToString: a comma only follows a main abbreviation.
                if(fAbbrDesc != String.Empty)  
                {
                    result.text = ALT_ABBR_SEPARATOR;  
                }
                else
                {
                    result.text = ABBR_SEPARATOR; 
                }
                // Same direction rule as the abbreviation part, but tested against the alternate
                // abbreviation; the chosen separator is then put after or before it.
                if(((BidiTextDirection.BidiTextDir == BidiTextDirection.BIDI_DIR_CONTEXTUAL) && 
                    ((!BidiUtils.isFirstStrongRTLChar(fAltAbbrDesc) && BidiUtils.isFirstStrongRTLChar(fMatchText)) ||
                     (BidiUtils.isFirstStrongRTLChar(fAltAbbrDesc) && !BidiUtils.isFirstStrongRTLChar(fMatchText)))) ||
                    ((BidiTextDirection.BidiTextDir == BidiTextDirection.BIDI_DIR_RTL) && 
                    (BidiUtils.analyzeBidiTextDirection(fAltAbbrDesc) == BidiTextDirection.BIDI_DIR_LTR)))
                    result.text = fAltAbbrDesc  + result.text;  
                else
                    result.text += fAltAbbrDesc;  
                result.italic  = ABBR_FONT_ITALICS;
                if(isMatch)
                    result.bold= true;
                result.fieldGroupIx = 3;

                fTextParts.Add(result);
            }
        }

        /// <summary>
        /// A negative start bolds the whole string, as exact matches pass -1. Otherwise str is
        /// split into plain, bold and plain parts; startIndex plus matchLen must not exceed
        /// str.Length or Substring throws. Example: "Net Income" with start 4 and length 3 gives
        /// "Net ", bold "Inc", "ome".
        /// </summary>
        private void SetMatchText(string str, int startIndex, int matchLen)
        {
            if(startIndex < 0)
            {
                AddMatchTextPart(str);
                return;
            }

            // A match at the start has no empty leading part.
            if(startIndex == 0) 
            {
                AddMatchTextPart(str.Substring(0, matchLen));
                AddDefaultTypeTextPart(str.Substring(matchLen, str.Length - matchLen));
                return;
            }

            AddDefaultTypeTextPart(str.Substring(0, startIndex));
            AddMatchTextPart(str.Substring(startIndex, matchLen));

            int rightSideStartIndex = startIndex + matchLen;
            AddDefaultTypeTextPart(str.Substring(rightSideStartIndex, str.Length - rightSideStartIndex));
        }

        //
        // Public functions implementing the AutoCompleteElementInterface. 
        //
        /// <summary>
        /// Get the element id.
        /// </summary>
        /// <returns> Required. Unique element id. </returns>
        public string GetId()
        {
            return fId;
        }

        /// <summary>
        /// Get the element text for searching.
        /// </summary>
        /// <returns> Required. Search text. </returns>
        public string GetSearchText()
        {
            return fTermName;
        }

        /// <summary>
        /// Get the element text components.
        /// </summary>
        /// <returns> Required. Text parts. </returns>
        public List<AutoCompleteElementTextPart> GetTextParts()
        {
            return fTextParts;
        }

        /// <summary>
        /// Load the element from a data string.
        /// </summary>
        /// <param name="data">
        /// String containing element data.
        /// </param>
        public void LoadFromString(string data) 
        {
            int index = 0;
            // The fields share one index, so the read order fixes the field order; once the data
            // runs out GetElement keeps returning empty strings.
            TermName = BGAutoCompleteElementLoader.GetElement(data, ITEMS_SEPARATOR, ref index);
            Abbr = BGAutoCompleteElementLoader.GetElement(data, ITEMS_SEPARATOR, ref index);
            AltAbbr = BGAutoCompleteElementLoader.GetElement(data, ITEMS_SEPARATOR, ref index);
            CategoryName = BGAutoCompleteElementLoader.GetElement(data, ITEMS_SEPARATOR, ref index);
        }

        //
        // Asset Mapping BG specific Functions.
        //

        /// <summary>
        /// The match types in search result. .
        /// </summary>
        public enum MatchField { mfTermName = 0, mfAbbr, mfAltAbbr };

        /// <summary>
        /// SetMatch .
        /// </summary>
        public void SetMatch(BGAutoCompleteElement.MatchField matchField, int startIndex, int matchLen)
        {
            // Clearing first keeps parts and the text of an earlier match out of this layout.
            ClearTextParts();
            fMatchText = "";

            if(matchField == MatchField.mfTermName)
                SetMatchText(TermName, startIndex, matchLen);
            else    
                AddDefaultTypeTextPart(TermName);
            // The abbreviation groups are always added after the name, bolded only for their own
            // match type, and skipped when empty.
            AddAbbrTextPart(matchField == MatchField.mfAbbr);
            AddAltAbbrTextPart(matchField == MatchField.mfAltAbbr);
            AddCategoryTextPart();
        }

        /// <summary>
        /// ClearTextParts .
        /// </summary>
        public void ClearTextParts()
        {
            fTextParts.Clear();
        }

        /// <summary>
        /// The asset mapping element term name.  
        ///
        /// This is the primary search field.
        /// </summary>
        public string TermName
        {
            get { return fTermName; } 
            set 
            { 
                fTermName = value; 
                // The upper-case copy is kept in step here so the searches compare it with the
                // upper-cased typed text.
                fTermNameUpper = fTermName.ToUpper();
            }
        }

        /// <summary>
        /// The asset mapping element term name upper case.  Used for searches.  
        /// </summary>
        public string TermNameUpper
        {
            get { return fTermNameUpper; } 
        }

        /// <summary>
        /// The asset mapping element category.
        /// </summary>
        public string CategoryName
        {
            get { return fCategoryName; } 
            set 
            { 
                fCategoryName = value; 
                // Keeps the parenthesised description in step; an empty category gives an empty
                // description, not "()".
                if(fCategoryName == "") 
                    fCategoryNameDesc = ""; 
                else
                    fCategoryNameDesc = CATEGORY_START_STR + fCategoryName + CATEGORY_END_STR; 
            }
        }

        /// <summary>
        /// The asset mapping element abbreviation.
        /// </summary>
        public string Abbr
        {
            get { return fAbbr; } 
            set 
            { 
                fAbbr = value; 
                fAbbrUpper = fAbbr.ToUpper();
                // Abbreviation text is shown unchanged; the upper-case copy is for searching only.
                fAbbrDesc = fAbbr; 
            }
        }

        /// <summary>
        /// The asset mapping element abbreviation upper case.  Used for searches.  
        /// </summary>
        public string AbbrUpper
        {
            get { return fAbbrUpper; } 
        }

        /// <summary>
        /// The asset mapping element alternate abbreviation.
        /// </summary>
        public string AltAbbr
        {
            get { return fAltAbbr; } 
            set 
            { 
                fAltAbbr = value; 
                fAltAbbrUpper = fAltAbbr.ToUpper();
                // Same as Abbr: shown as given, upper-cased for searching.
                fAltAbbrDesc = fAltAbbr; 
            }
        }

        /// <summary>
        /// The asset mapping element alternative abbreviation upper case.  Used for searches.  
        /// </summary>
        public string AltAbbrUpper
        {
            get { return fAltAbbrUpper; } 
        }
    }

    /// <summary>
    /// Contains helper functions for parsing data strings for the  BGAutoCompleteElement.
    /// </summary>
    static class BGAutoCompleteElementLoader
    {
        /// <summary>
        /// Get the next element of data in the string.
        /// </summary>
        /// <param name="strData"> The data string. </param>
        /// <param name="itemsSeparator"> The field separator. </param>
        /// <param name="startIndex"> The current parsing index. Updated to the next parsing index. </param>
        /// <returns> The next element. </returns>
        internal static string GetElement(string strData, string itemsSeparator, ref int startIndex)
        {
            // Past the end, returns empty and moves the index beyond Length so a loop testing
            // index < Length stops.
            if(startIndex >= strData.Length)
            {
                startIndex = strData.Length + 1; // Done with parse.
                return "";
            }

            string item;
            int index = strData.IndexOf(itemsSeparator, startIndex);
            // With no further separator the rest of the string is the last item, and the index is
            // left at Length to end the parse.
            if(index == -1)
            {
                item = strData.Substring(startIndex, strData.Length - startIndex);
                startIndex = strData.Length; // Done with parse.
            }
            else
            {
                item  = strData.Substring(startIndex, index - startIndex);
                // Skips the whole separator, which may be several characters long.
                startIndex = index + itemsSeparator.Length;
            }



            // Whitespace around each field is dropped, so padding in the data does not change
            // matching.
            return item.Trim();
        }
    }
}
