using System;
using System.ComponentModel.DataAnnotations;
using System.Text.RegularExpressions;
using SWConfigDataSharedLib.Helpers;

namespace IpPbx.Configuration.Controller.Model
{   
    /// <summary>
    /// A block of numbers on a port. Type 0 is built from country, area and head number plus a tail
    /// range; type 1 is a SIP head number with a realm.
    /// </summary>
    public class PortNumberRange
    {
        public int PortNumberRangeID { get; set; }
        public int PortID { get; set; }
        public int NumberType { get; set; }
        public string CountryCode { get; set; }
        public string AreaCode { get; set; }
        public string HeadNumber { get; set; }
        public string TailNumberStart { get; set; }
        public string TailNumberEnd { get; set; }
        public string Realm { get; set; }
    
        public virtual Port Port { get; set; }
       
        /// <summary>
        /// Checks if number is in  this range definition
        /// </summary>
        /// <param name="number"></param>
        /// <returns></returns>
        public bool IsNumberInRange(string number)
        {            
            // Any NumberType other than 0 or 1 always returns false.
            if (NumberType == 0) // Only Config.Port.PORT_NUMBER_TYPE_MSISDN is supported in old version of Velvodex
            {
                string headingPart;

                // For example CountryCode "420", AreaCode "2", HeadNumber "55" gives the heading
                // "+420255".
                if (string.IsNullOrEmpty(HeadNumber))
                {
                    headingPart = string.Format("+{0}{1}", CountryCode, AreaCode);
                }
                else
                {
                    headingPart = string.Format("+{0}{1}{2}", CountryCode, AreaCode, HeadNumber);
                }
               

                // Keeps the Substring below inside bounds; a number shorter than its heading can
                // never match.
                if (headingPart.Length > number.Length)
                {
                    return false;
                }

                // No tail to match
                if (string.Compare(headingPart, number, StringComparison.InvariantCultureIgnoreCase) == 0 && string.IsNullOrEmpty(TailNumberStart) && string.IsNullOrEmpty(TailNumberEnd))
                {
                    return true;
                }

                // headings does not match, incompatible
                if (string.Compare(headingPart, number.Substring(0, headingPart.Length),
                    StringComparison.InvariantCultureIgnoreCase) != 0)
                {
                    return false;
                }            

                // actual number checked to range without heading part
                string actualNumberTail = number.Substring(headingPart.Length);

                if (TailNumberStart == null)
                {
                    return false;
                }

                // A short tail is padded with zeros up to the start length: tail "12" with
                // TailNumberStart "1000" becomes "1200".
                int zerosToPad = TailNumberStart.Length - (number.Length - headingPart.Length);
                if (zerosToPad > 0)
                {
                    actualNumberTail += "000000000000000000000000000".Substring(0, zerosToPad);
                }
                else
                {
                    // Otherwise the tail is cut to the end length; a tail shorter than
                    // TailNumberEnd makes this Substring throw.
                    actualNumberTail = actualNumberTail.Substring(0, TailNumberEnd.Length);
                }  

                // The whole number must be "+", a nonzero digit, then 1 to 30 digits.
                if (!Regex.IsMatch(headingPart + actualNumberTail, @"^[+][1-9][0-9]{1,30}$"))
                {
                    return false;
                }

                // TRICK HERE - TailNumberStart and TailNumberEnd could contain just numbers so they are compared as strings, but these needs to be the same length, if not error is returned
                if (string.CompareOrdinal(actualNumberTail, TailNumberStart) >= 0 &&  string.CompareOrdinal(actualNumberTail, TailNumberEnd) <= 0)
                {
                    return true;                   
                }

                return false;
            }
            
            if (NumberType == 1)
            {
                // For example HeadNumber "100" and Realm "@host" give "SIP:100@host"; the input is
                // matched with NumberHelper.IsSqlLikeMatch.
                string testedNumber = string.Format("SIP:{0}{1}", this.HeadNumber, this.Realm);

                // TRICK: If headnumber is not defined, it equals all range to all users (empty or * is specialy test case -true wild card mask, "%" is just SQL like specialized mask that has same numbers of chars as "*")
                if (string.IsNullOrEmpty(HeadNumber) || HeadNumber.Equals("*"))
                {
                    // With no head number, or "*", any user part is matched under the realm.
                    testedNumber = string.Format("SIP:%{0}", this.Realm);

                    if (NumberHelper.IsSqlLikeMatch(number, testedNumber))
                    {
                        return true;
                    }
                }

                // "*" is turned into the "%" wildcard so the two masks behave alike.
                testedNumber = testedNumber.Replace('*', '%');

                if (NumberHelper.IsSqlLikeMatch(number, testedNumber))
                {
                    return true;
                }

                // Number is not in inbound range
                return false;
            }
            
            return false;
        }

        /// <summary>
        /// Gets what internal number could match this inbound range
        /// </summary>
        /// <param name="internalNumber"></param>
        /// <returns></returns>
        public string GetPossibleMappingFromRange(string internalNumber)
        {
            // Builds the public number whose ending equals the internal number within the range;
            // it returns null for non-0 types or when out of range.
            if (NumberType == 0)
            {               
                // Null area, head and tail parts become empty strings; CountryCode is taken as it
                // is.
                string rangeStart = string.Format("{0}{1}{2}{3}", CountryCode, AreaCode ?? "", HeadNumber ?? "", TailNumberStart ?? "");
                string rangeEnd = string.Format("{0}{1}{2}{3}", CountryCode, AreaCode ?? "", HeadNumber ?? "", TailNumberEnd ?? "");


                // Throws when internalNumber is longer than the full range string.
                string endOfRangeStart = rangeStart.Substring(rangeStart.Length - internalNumber.Length);
                string endOfRangeEnd = rangeEnd.Substring(rangeEnd.Length - internalNumber.Length);

                // not in same range
                if (string.Compare(internalNumber, endOfRangeStart, StringComparison.Ordinal) < 0 || string.Compare(internalNumber, endOfRangeEnd, StringComparison.Ordinal) > 0)
                {
                    return null;
                }

                // For range "4202551000" to "4202551999" and internal "1234", the head is "420255"
                // and the result is "+4202551234"; "0500" lies below the start and returns null.
                string possibleHeadPart = rangeEnd.Substring(0, rangeStart.Length - internalNumber.Length);

                return string.Format("+{0}{1}", possibleHeadPart, internalNumber); 
            }            
           
            return null;
        }

        /// <summary>
        /// Gets what public number could match this inbound range of numbers based on skip number. E.g wheer internal number is not defined. 
        /// </summary>
        /// <param name="skip"></param>
        /// <returns></returns>
        public string GetPossibleMappingFromRange(int skip)
        {
            if (NumberType == 0) // Msisdn type of number range
            {
                string rangeStart = string.Format("{0}{1}{2}{3}", CountryCode, AreaCode ?? "", HeadNumber ?? "",
                        TailNumberStart ?? "");

                string rangeEnd = string.Format("{0}{1}{2}{3}", CountryCode, AreaCode ?? "", HeadNumber ?? "",
                        TailNumberEnd ?? "");

                // The loop indexes rangeStart by the length of rangeEnd, so rangeStart must be at
                // least as long.
                int l = rangeEnd.Length; 
                int i = 0;
                // Get position when rangeStart and rangeEnd starts to be different
                while ((i < l) && (rangeEnd[i] == rangeStart[i]))
                {
                    i++;
                }

                // Ranges are same: the one number is returned for skip 0, past it the range is used up
                if (i == l)
                {
                    return skip == 0 ? string.Format("+{0}", rangeEnd) : null;
                }

                string sameConsPartOfNumber = rangeStart.Substring(0, i);
                // Throws when the differing part is not numeric or does not fit in a long.
                long variableNumberPart = long.Parse(rangeStart.Substring(i));
                long variableNumberPartEnd = long.Parse(rangeEnd.Substring(i));

                // For start "4202551000" and end "4202551999" the common prefix is "42025510" and
                // the parts are 0 and 99, so skip 5 gives "+4202551005" and skip 100 gives null.
                if (variableNumberPart + skip > variableNumberPartEnd)
                {
                    return null;
                }
                
                // Zero-pads to the width of the differing part so leading zeros survive.
                string format = string.Format("D{0}", rangeEnd.Length - i);

                return string.Format("+{0}{1}", sameConsPartOfNumber, (variableNumberPart + skip).ToString(format));
            }
            
            return null;
        }
    }
}
