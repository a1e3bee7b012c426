/*
 * Holds a number parsed in Base, rewrites it in the base given to Init, and hands out its digits
 * one by one from the left. Each digit is returned as an int, wrapping around at the end. Init
 * must run before Next.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace EVTELIO.Music {
    public class FixedNumberGenerator : Generator {
        BigInteger m_Value;
        string m_StrValue;
        int m_OutBase;
        int m_Ind;
        [XmlAttribute]
        public int Base { get; set; }
        public string Value {
            get { return m_Value.ToString(Base); }
            set { m_Value = new BigInteger(value.Trim(), Base); }
        }
        public override int Next() {
            BigInteger digit = new BigInteger(m_StrValue.Substring(m_Ind,1),m_OutBase);
            // For example, 11 with Init(3) gives "102", so Next returns 1, 0, 2, 1, …
            m_Ind = (m_Ind + 1) % m_StrValue.Length;
            return int.Parse(digit.ToString(10));
        }
        public override void Init(int b) {
            m_OutBase = b;
            m_StrValue = m_Value.ToString(b);
        }
    }
}
