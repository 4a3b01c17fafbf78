namespace PopupControls.AutoCompleteTextBox
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;

    public static class AutoComplemeteElementRightToLeftFix
    {
        private static bool IsCharRightToLeftLang( char ch )
        {
            return
                ( ch >= 0x0600 && ch <= 0x06FF ) || // Arabic
                ( ch >= 0x0750 && ch <= 0x077F ) || // Arabic Supplement
                ( ch >= 0xFB50 && ch <= 0xFDFF ) || // Arabic Presentation Forms-A
                ( ch >= 0xFE70 && ch <= 0xFEFF ) || // Arabic Presentation Forms-B
                ( ch >= 0x0590 && ch <= 0x05FF ) || // Hebrew
                ( ch >= 0xFB00 && ch <= 0xFB4F );   // Alphabetic Presentation Forms
        }

        /// <summary>
        /// When no letter or digit exists this returns the last index, or -1 for an empty string,
        /// so callers must check the range.
        /// </summary>
        private static int GetFirstAlphaCharIx( string str )
        {
            for (int i = 0; i < str.Length; i++)
            {
                if (Char.IsLetterOrDigit( str[i] ))
                    return i;
            }
            return str.Length - 1;
        }

        /// <summary>
        /// Empty text yields a space so the right-to-left test on the result is simply false.
        /// </summary>
        private static Char GetFirstAlphaChar( string str )
        {
            if (str.Length == 0)
                return ' ';

            return str[GetFirstAlphaCharIx(str)];
        }

        private static int GetLastAlphaCharIx( string str )
        {
            for ( int i = str.Length - 1; i >= 0; i--)
            {
                if (Char.IsLetterOrDigit( str[i] ))
                    return i;
            }
            return -1;
        }

        private static Char GetLastAlphaChar( string str )
        {
            if ( str.Length == 0 )
                return ' ';

            int i = GetLastAlphaCharIx( str );
            if ( i >= 0 )
                return str[i];
            else
                return ' ';
        }

        /// <summary>
        /// Whitespace-only input trims to empty and counts as all digits, but a truly empty string
        /// does not.
        /// </summary>
        private static bool IsAllDigits( string str )
        {
            if ( str.Length == 0 )
                return false;

            str = str.Trim();
            for ( int i = 0; i < str.Length; i++ )
            {
                if ( !Char.IsDigit( str[i] ) )
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Punctuation and digits count as non-letters, so "5/25" or " - " qualify; whitespace-only
        /// also qualifies after trimming.
        /// </summary>
        private static bool IsAllNonLetters( string str )
        {
            if ( str.Length == 0 )
                return false;

            str = str.Trim();
            for ( int i = 0; i < str.Length; i++ )
            {
                if ( Char.IsLetter( str[i] ) )
                    return false;
            }

            return true;
        }

        /// <summary>
        /// The copy keeps the original part's other fields, such as its field group, so split
        /// pieces stay in the same group.
        /// </summary>
        private static AutoCompleteElementTextPart CreateNewTextPartText( AutoCompleteElementTextPart originalPart, string newText )
        {
            AutoCompleteElementTextPart result = new AutoCompleteElementTextPart();
            result.Assign( originalPart );
            result.text = newText;
            return result;
        }

        /// <summary>
        /// we some times need 2 different text parts in the same group
        /// because one if left to right and the other right to left
        /// if there are different we split they i different parts
        /// for when we reverse it
        /// 
        /// note we don't part if there are things like 0 spaces :::
        /// like 0 like that because later we may need to reverse only
        /// 'right to left' but not spaces or dash , 
        /// </summary>
        private static void SplitMixLeftRightParts( List<AutoCompleteElementTextPart> textParts )
        {
            for ( int tpIx = 0; tpIx < textParts.Count; tpIx++ )
            {
                AutoCompleteElementTextPart thisTextPart = textParts[tpIx];
                string text = thisTextPart.text;
                bool firstCharChecked = false;
                bool isRightToLeftLang = false;
                // The loop starts at the first letter or digit so leading spaces and punctuation
                // never set the direction; -1 from an empty string skips the loop.
                for ( int charIx = GetFirstAlphaCharIx( text ); charIx >= 0 && charIx < text.Length; charIx++ )
                {
                    if ( !firstCharChecked )
                    {
                        isRightToLeftLang = IsCharRightToLeftLang( text[charIx] );
                        firstCharChecked = true;
                    }
                    else
                    {
                        // Only letters and digits can trigger a split; spaces and punctuation stay
                        // with the part they follow.
                        if ( Char.IsLetterOrDigit( text[charIx] ) && IsCharRightToLeftLang( text[charIx] ) != isRightToLeftLang )
                        {
                            // we need to split this text in 2 from this poition
                            
                            // before char ix in first part 
                            AutoCompleteElementTextPart firstPart = CreateNewTextPartText( thisTextPart, text.Substring( 0, charIx ) );
                            // insert it before
                            textParts.Insert( tpIx, firstPart );

                            // everyting from charIx excluding in this part
                            thisTextPart.text = text.Substring( charIx, text.Length - charIx );
                            
                            // After inserting the left piece at tpIx, the shortened part moves to
                            // tpIx+1 and the outer loop revisits it, so a part with several
                            // direction changes is split repeatedly. The direction found belongs
                            // to the left piece, so the check below works on that piece.
                            thisTextPart = firstPart;
                            break;
                        }
                    }
                }


                if ( isRightToLeftLang )
                {
                    text = thisTextPart.text;

                    int lastAlphaCharIx = GetLastAlphaCharIx( text );
                    // Trailing non-letters after a right-to-left run are split off, e.g. "abc :"
                    // becomes "abc" and " :", so they are not reversed with the words.
                    if ( lastAlphaCharIx > 0 && lastAlphaCharIx < text.Length - 1 )
                    {
                        AutoCompleteElementTextPart firstPart = CreateNewTextPartText( thisTextPart, text.Substring( 0, lastAlphaCharIx + 1 ) );
                        textParts.Insert( tpIx, firstPart );
                        thisTextPart.text = text.Substring( lastAlphaCharIx + 1, text.Length - lastAlphaCharIx - 1 );
                        // Skips the inserted piece so the same remainder is not examined again.
                        tpIx++; // since we added one more
                    }
                    else
                    {
                        // check front
                        int first = GetFirstAlphaCharIx( text );
                        // Only tried when no trailing split happened; leading non-letters are
                        // split off the front in the same way.
                        if ( first > 0 && first < text.Length - 1 )
                        {
                            AutoCompleteElementTextPart  firstPart = CreateNewTextPartText( thisTextPart, text.Substring( 0, first ) );
                            textParts.Insert( tpIx, firstPart );
                            thisTextPart.text = text.Substring( first, text.Length - first );
                            tpIx++; // since we added one more
                        }
                    }
                }
            }
        }


        /// <summary>
        /// this function convert each right to left part/line 
        /// from logic to visual presentation
        /// so it will be shown correctly on the screen
        /// maybe the ugliest code i ever made , 
        /// anyway while it works thats enough !
        /// </summary>
        public static void FixVisualRightToLeft( AutoCompleteElement acElement )
        {
            // ? i personaly prefer to get acutall objects instead of GetTextParts here 

            List<AutoCompleteElementTextPart> textParts = acElement.GetTextParts();

            // if right to left and left to right parts are in same text part
            // correct behave will be reversing them in seperated way
            SplitMixLeftRightParts( textParts );

            // we don't reverse left to right parts
            for ( int tpIx = 0; tpIx < textParts.Count; )
            {
                // first we need to check if this is a right to left language
                // in a eazier way then using microsoft 
                // we check if the last alphanumeric character is
                // in right to left list

                // i guess we can check by group index trick
                // if group indexes are not same confrim the text part fit
                // the right to left rule

                // we don't relate all text parts that are in a group
                // that beacuse in right to left languages with combining spaces with numbers or english words
                // "1000 تومان". Toman means in the aboove example character ت... is appended after the number 1000 
                // but correct visual form is not reverse of "1000 تومان" "most texboxes re able to detect right to left lang"
                // correct visual form should be "تومان 1000". in our example sometimes it should be without spaces because we pospend in enries thus
                // i.e 1000تومان

                AutoCompleteElementTextPart thisTextPart = textParts[tpIx];
                string text = thisTextPart.text;
                // Direction is taken from the last letter or digit of the part, so a part ending
                // in a right-to-left letter starts a run.
                if ( text.Length > 0 && IsCharRightToLeftLang( GetLastAlphaChar( text) ) )
                {
                    // search all next text parts untill we see a non right to left lang text part
                    int sameGroupLastRightToLeftTextPartIx = tpIx;
                    int sameFieldGroupIx = thisTextPart.fieldGroupIx;

                    // IMPORTANT THING TO ATTENTION : we don't check the length of the group because in right to left languages
                    // combining a number at end of words for countin ordinaty numbers (i.e 1000 تومان or 1000 dollar) is very common
                    // so part will be combiend but visual form will be in same group we don't check group length as us !
                    for ( int tpIx2 = tpIx+1; tpIx2 < textParts.Count; tpIx2++ )
                    {
                        AutoCompleteElementTextPart tp = textParts[tpIx2];
                        text = tp.text;

                        // The run continues while parts share the field group and start with a
                        // right-to-left letter or have no letter at all; all-digit parts always
                        // join, even from another group.
                        if ( ( tp.fieldGroupIx != sameFieldGroupIx || 
                            ( !IsCharRightToLeftLang( GetFirstAlphaChar( text ) ) && GetLastAlphaCharIx( text ) != -1 ) )
                            && !IsAllDigits(text))
                        {                            
                            break;
                        }
                        else
                        {
                            sameGroupLastRightToLeftTextPartIx = tpIx2;   
                        }
                    }

                    // if sameGroupLastRightToLeftTextPartIx  is grater them tpIx,
                    // it means maybethere is sonething to reverse visualy
                    if ( sameGroupLastRightToLeftTextPartIx > tpIx )
                    {
                        // we reverse 3 part like
                        // hi 5/25 من به امروز when there are same group we reverse tehm visually , so we get

                        textParts.Reverse( tpIx, sameGroupLastRightToLeftTextPartIx - tpIx + 1 );

                        // after this we have such this for example
                        // "من", "5/25",  "به", "امروز", "hi" in a same group
                        // the visual form should be "hi", "5/25", "من", "به", "امروز" for right to left languages
                        // also "10" "" "تومان" should beocume "تومان" "" "10" thus we need
                        // to reverse elements that are non letters only 
                        
                        // what we do read from start to end , if we find letters we ignore them , if we fin non letters only 
                        // we remember the position of last one and the reverse all 
                        // so if we in above example we reach 5/25 we reverse it so we will get
                        // hi 5/25 من به امروز , we reach "" again we don't have any non letter item
                        // before "" so we don't reverse it again then we reah عشنر , we

                        // The start and the end of the current run of non-letter parts.
                        int nonLetterRunStart = -1;
                        int nonLetterRunEnd = -1;

                        for ( int tpIx2 = tpIx; tpIx2 <= sameGroupLastRightToLeftTextPartIx; tpIx2++ )
                        {
                            text = textParts[tpIx2].text;

                            // note: maybe parts begins with a space 
                            // if it is this part is not treated like a left to right

                            if ( text.Trim().Length > 0 )
                            {
                                // if there is space at begining we will fix it by move it to the end
                                bool isMoved = false;
                                // Leading whitespace is rotated to the end; after Remove the next
                                // space lands at index i, so "  x" becomes "x  ".
                                for ( int i = 0; i < text.Length && Char.IsWhiteSpace( text[i] ); )
                                {
                                    isMoved = true;
                                    char whiteSpace = text[i];
                                    text = text.Remove( i,1 );
                                    text = text + whiteSpace;
                                }

                                if ( isMoved )
                                    textParts[tpIx2].text = text;
                            }

                            // Consecutive non-letter parts, such as a number and its separators,
                            // are reversed back so they read left to right inside the reversed
                            // run.
                            if ( IsAllNonLetters( text ) )
                            {
                                if ( nonLetterRunStart == -1 )
                                    nonLetterRunStart = tpIx2;
                                nonLetterRunEnd = tpIx2;
                            }
                            else
                            {
                                if ( nonLetterRunStart != -1 )
                                {
                                    if ( nonLetterRunEnd > nonLetterRunStart )
                                    {
                                        textParts.Reverse( nonLetterRunStart, nonLetterRunEnd - nonLetterRunStart + 1 );
                                    }
                                    nonLetterRunStart = nonLetterRunEnd = -1;
                                }
                            }
                        }

                        // Flushes a non-letter run that reaches the end of the reversed range.
                        if ( nonLetterRunStart != -1 && nonLetterRunEnd > nonLetterRunStart )
                        {
                            textParts.Reverse( nonLetterRunStart, nonLetterRunEnd - nonLetterRunStart + 1 );
                        }

                       
                        // maybe if we are lucky code reach here,
                        tpIx = sameGroupLastRightToLeftTextPartIx + 1;
                    }
                    else
                    {
                        // If we reached here it means
                        // this textpart is the only right to left text part in that group (i.e a line or breacked line)
                        // so there is nothing to reverse

                        tpIx++;
                    }
                }
                else
                {
                    // it is a left to right language no need to do visual reverse
                    tpIx++;
                }
            }



        }
    }
}
