/*
 * Holds the program directory and the rebar database file path, and trims trailing decimal zeros
 * from numeric text in place.
 */
using Caliburn.Micro;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace FRPDesign_Demo.UI.Source
{
    public class FRPDesignApp
    {
        public string ProgramDirectory { get; set; }
        public string strRebarDataBaseFile;
        /// <summary>
        /// Removes zeros from the end one at a time, then a bare trailing dot. "2.500" becomes
        /// "2.5", and "3.00" goes to "3." and then "3". Text without a '.' is left as is, so "100"
        /// keeps its zeros.
        /// </summary>
        public void RemoveTrailingZeroes(ref string strBuffer)
        {
            int indexCharacterZero = -1;
            int indexDotChar = -1;
            int indexNextChar = -1;
            int indexLastChar = 0;
            int length = 0;
            if (!strBuffer.Contains('.')) return;
            indexDotChar = strBuffer.LastIndexOf('.');
            // When the last '=' comes after the last '.', the text is left unchanged; "x=1.50"
            // still becomes "x=1.5".
            if (indexDotChar < strBuffer.LastIndexOf('=')) return;
            while (strBuffer.Length > 0)
            {
                length = strBuffer.Length;
                indexCharacterZero = strBuffer.LastIndexOf('0');

                if (indexCharacterZero != -1 && (indexCharacterZero + 1) == length)
                {
                    strBuffer = strBuffer.Remove(indexCharacterZero);
                    indexNextChar = indexCharacterZero;
                    continue;
                }
                else
                {
                    if (indexCharacterZero == -1)
                    {
                        indexLastChar = strBuffer.Length - 1;
                        if (strBuffer[indexLastChar] == '.')
                        {
                            strBuffer = strBuffer.Remove(indexLastChar);
                            break;
                        }
                        else break;
                    }

                    // This branch handles a zero that remains in the integer part. For "10.0",
                    // removing the end zero leaves "10.", and the last '0' is then at index 1.
                    // Because the removed zero sat just after the dot, the text is cut at the dot,
                    // giving "10".
                    if ((indexCharacterZero < indexDotChar) && indexNextChar == (indexDotChar + 1))
                    {
                        strBuffer = strBuffer.Remove(indexDotChar);
                        break;
                    }
                    else break;
                }
            }
        }    
    }
}
