/*
 * Reads and writes single bits and unsigned bit fields in a byte array. Bit position p lives in
 * byte p / 8, at the bit worth 2 to the power of p % 8. Writes past the end of the array are
 * skipped and reads there return false, so a field that runs off the end is cut short without an
 * error.
 */
using UnityEngine;

public static class BitArreyUtil
{

    static readonly byte[] theBitTableP = new byte[] { 1, 2, 4, 8, 16, 32, 64, 128 };
    /// <summary>
    /// Complements of theBitTableP, used to clear a single bit.
    /// </summary>
    static readonly byte[] theBitTableN = new byte[] { 0xFE, 0xFD, 0xFB, 0xF7, 0xEF, 0xDF, 0xBF, 0x7F };

    public static void SetBit(byte[] theByteArrey, int thePosition, bool theValue)
    {
        int theByteIX = thePosition / 8;
        int theBitIX = thePosition % 8;

        if (theByteIX < theByteArrey.Length)
        {
            if (theValue)
                theByteArrey[theByteIX] |= theBitTableP[theBitIX];
            else
                theByteArrey[theByteIX] &= theBitTableN[theBitIX];
        }
    }

    public static bool GetBit(byte[] theByteArrey, int thePosition)
    {
        bool theValue = false;

        int theByteIX = thePosition / 8;
        int theBitIX = thePosition % 8;
        if (theByteIX < theByteArrey.Length)
        {
            theValue = (0 < (theByteArrey[theByteIX] & theBitTableP[theBitIX]));
        }
        return theValue;
    }

    /// <summary>
    /// Writes the low theLength bits of theValue, most significant bit first at thePosition, and
    /// drops any higher bits; SetInt(a, 3, 4, 5) writes 0, 1, 0, 1 to bits 3 to 6.
    /// </summary>
    public static void SetInt(byte[] theByteArrey, int thePosition, int theLength, int theValue)
    {
        int theParamP = thePosition + theLength - 1;
        int theParamV = theValue;

        for (int i = 0; i < theLength; i++)
        {
            SetBit(theByteArrey, theParamP - i, 0 < (theParamV % 2));
            theParamV /= 2;
        }
    }

    /// <summary>
    /// Reads bits in the same order SetInt writes them, so GetInt(a, 3, 4) after the example above
    /// returns 5.
    /// </summary>
    public static int GetInt(byte[] theByteArrey, int thePosition, int theLength)
    {
        int theProduct = 0;
        for (int i = 0; i < theLength; i++)
        {
            theProduct *= 2;
            if (GetBit(theByteArrey, thePosition + i)) theProduct++;
        }
        return theProduct;
    }

}
