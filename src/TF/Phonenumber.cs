/*
 * Splits one raw phone number string into a country code and the remaining number, recording in
 * Results which case applied. All the work happens in the constructor. Inputs shorter than three
 * characters are rejected. Numbers not starting with +, 00, (+ or (00 are treated as local and
 * lose a leading trunk 0. The rest are matched against Countries.List by trying their first one,
 * two and three digits. The static WashPhonenumbers switch decides whether Number keeps the
 * original punctuation or is stripped of parentheses, plus signs, spaces and hyphens.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Peldalio.Modules.Core;

namespace Peldalio.TF
{
    public class Phonenumber
    {
        #region Variables
            public enum DetectResultType
            {
                NotVerified = 0,
                CountrycodeFound = 1,
                HasNoCountrycode = 2,
                UnableToDetermineEndOfCountrycode = 3,
                NoNumber = 4
            }

            /// <summary>
            /// Shared by every instance and read during construction, so it must be set before
            /// numbers are parsed.
            /// </summary>
            public static bool WashPhonenumbers = false;

            private DetectResultType _results;
         #endregion

        #region Properties
            public string CountrycodePrefix
            {
                get;
                set;
            }
        
            public string Countrycode
            {
                get;
                set;
            }

            public string Trunccode
            {
                get;
                set;
            }

            public string Number
            {
                get;
                set;
            }

            public string Original
            {
                get;
                set;
            }

            /// <summary>
            /// Set once by the constructor. Every path through it assigns one of the four outcomes
            /// other than NotVerified.
            /// </summary>
            public DetectResultType Results
            {
                get
                {
                    return _results;
                }
            }
         #endregion

        #region CTor
            public Phonenumber(string OriginalPhonenumber)
            {
                Original = OriginalPhonenumber;
                Number = "";
                Countrycode = "";
                // Computed before the length check, so a null input throws here.
                string justNumber = Original.Replace("(", "").Replace(")", "").Replace("+", "").Replace(" ", "").Replace("-", "");
                // The length test counts punctuation too. It also keeps the Substring(0, 3) calls
                // below within range.
                if (OriginalPhonenumber.Length < 3)
                {
                    _results = DetectResultType.NoNumber;
                    return;
                }
                //determine if phonenumber needs to be analyzed

                //If number does not start with "+" or "00" or "(+" or "(00" it is a phonenumber without countrycode
                if (OriginalPhonenumber.Substring(0, 1) != "+" 
                    && OriginalPhonenumber.Substring(0, 2) != "00" 
                    && OriginalPhonenumber.Substring(0, 2) != "(+" 
                    && OriginalPhonenumber.Substring(0, 3) != "(00") 
                {
                    //set value
                    _results = DetectResultType.HasNoCountrycode;

                     if (WashPhonenumbers)
                     {
                         // With washing on, a trunk 0 is dropped from the stripped digits when
                         // more than four remain, so (0)12345 becomes 12345.
                         if (justNumber.Length > 4 && justNumber.Substring(0, 1) == "0")
                         {
                             Number = justNumber.Substring(1, justNumber.Length - 1).Trim();
                         }
                         else
                         {
                             Number = justNumber;
                         }
                         return;
                     }

                    //Remove a leading "(0)"
                    if (Original.Length > 5 && Original.Substring(0, 3) == "(0)")
                     {
                         // Without washing, the original text is kept after removing a leading (0)
                         // or a single leading 0: (0) 1234 gives 1234 and 012345 gives 12345.
                         // Inputs too short for these tests keep their 0.
                         Number = Original.Substring(3, Original.Length - 3).Trim();
                         return;
                     }

                    //Remove a leading "0"
                     if (Original.Length > 4 && Original.Substring(0, 1) == "0")
                     {
                         Number = Original.Substring(1, Original.Length - 1).Trim();
                         return;
                     }

                      Number = Original;
                      return;
                }

                //Remove a leading "00"
                if (justNumber.Length > 2 && justNumber.Substring(0, 2) == "00")
                {
                    // Input starting with 00 or (00 still has its 00 in justNumber. Dropping it
                    // leaves the code digits first, so (0047) 123 gives 47123.
                    justNumber = justNumber.Substring(2, justNumber.Length - 2);
                }

                //Determine end of CC
                int Max = 3; //Countrycode is 1-3 numbers long.
                // Prefixes of length 1 up to 3 are tried in turn, and the loop stops at the first
                // listed dial code, so the shortest match wins.
                if (Max > justNumber.Length)  //If not 3 chars left, make sure Length parameter to method not crashes
                {
                    Max = justNumber.Length;
                }
                string aux;
                for (int i = 1; i <= Max; i++)
                {
                    aux = Countries.List.Where(cc => cc.DialCode == justNumber.Substring(0, i)).Select(cc => cc.DialCode).FirstOrDefault();
                    if (aux != null)
                    {
                        if (WashPhonenumbers)
                        {
                            Number = justNumber.Substring(i, justNumber.Length - i);
                        }
                        else
                        {
                            // Outside washing, the rest keeps its original formatting. The first
                            // occurrence of the code in Original marks its end, and one closing
                            // parenthesis right after it is skipped. For (+47) 123 the code starts
                            // at index 2, ends at 4, and skipping the ) gives 5, leaving 123 after
                            // trimming.
                            int startOfNumber = Original.IndexOf(aux) + aux.Length;
                            if (startOfNumber < Original.Length && Original.Substring(startOfNumber, 1) == ")")
                            {
                                startOfNumber = startOfNumber + 1;
                            }
                            Number = Original.Substring(startOfNumber, Original.Length - startOfNumber).Trim();
                        }
                        Countrycode = aux;
                        _results = DetectResultType.CountrycodeFound;
                        return;
                    }
                }

                // No prefix of one to three digits matched a listed dial code, so Countrycode and
                // Number stay empty.
                _results = DetectResultType.UnableToDetermineEndOfCountrycode;
            }
                

            /// <summary>
            /// Returns the index of the first digit at or after StartPos by recursing one character
            /// at a time, or the last index if no digit follows. StartPos must lie inside the
            /// string.
            /// </summary>
            private int FirstDigitAfterPos(string Number, int StartPos)
            {
                if (Peldalio.Modules.Core.Convert.IsDigitsOnly(Number.Substring(StartPos, 1)))
                {
                    return StartPos;
                }

                if (Number.Length > StartPos + 1)
                {
                    return FirstDigitAfterPos(Number, StartPos + 1);
                }
                else
                {
                    return StartPos;
                }

            }


        #endregion

    }
}
