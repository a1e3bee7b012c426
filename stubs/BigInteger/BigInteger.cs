// Replacement for the radix-aware BigInteger class that FixedNumberGenerator is written against:
// only the two members it calls, handing the arithmetic to System.Numerics.BigInteger.
using System;
using System.Text;

public class BigInteger {
    const string Digits = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";
    System.Numerics.BigInteger m_Value;
    /// <summary>
    /// Reads value digit by digit in radix (2 to 36); letters count from 10 in either case.
    /// </summary>
    public BigInteger(string value, int radix) {
        foreach (char c in value.Trim()) {
            int digit = Digits.IndexOf(Char.ToUpperInvariant(c));
            if (digit < 0 || digit >= radix) {
                throw new FormatException("'" + c + "' is no digit in base " + radix);
            }
            m_Value = m_Value * radix + digit;
        }
    }
    public string ToString(int radix) {
        if (m_Value.IsZero) {
            return "0";
        }
        StringBuilder text = new StringBuilder();
        for (System.Numerics.BigInteger rest = m_Value; !rest.IsZero; rest /= radix) {
            text.Insert(0, Digits[(int)(rest % radix)]);
        }
        return text.ToString();
    }
}
