/*
 * Sorts an NMEA sentence into ZDA or unknown and checks its checksum. The type is found whether or
 * not the checksum holds.
 */
using System;
using System.Globalization;
using System.Linq;

namespace Alrinor.Scanning.Control
{
    /// <summary>
    /// Decodes NMEA 0183 sentences ("$GPZDA,hhmmss.ss,dd,mm,yyyy,zh,zm*CS"): the checksum is the XOR of
    /// the characters between '$' and '*', written as two hex digits.
    /// </summary>
    public static class NmeaDecoder
    {
        public static NmeaSentence Decode(string message)
        {
            // Null becomes empty, which gives Unknown with an invalid checksum.
            string sentence = (message ?? string.Empty).Trim();
            if (sentence.StartsWith("$", StringComparison.Ordinal))
            {
                sentence = sentence.Substring(1);
            }

            int star = sentence.IndexOf('*');
            string body = star >= 0 ? sentence.Substring(0, star) : sentence;
            int expected;
            // The checksum is invalid when there is no '*' or when non-hex text follows it. For
            // "$A*41" the body "A" XORs to 65, which is hex 41, so the checksum holds.
            bool validChecksum = star >= 0 &&
                int.TryParse(sentence.Substring(star + 1), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out expected) &&
                body.Aggregate(0, (sum, c) => sum ^ c) == expected;

            string address = body.Split(',')[0];
            // "GPZDA" gives "ZDA"; an address shorter than three characters is compared whole.
            string kind = address.Length >= 3 ? address.Substring(address.Length - 3) : address;
            NmeaType type = string.Equals(kind, "ZDA", StringComparison.OrdinalIgnoreCase) ? NmeaType.Zda : NmeaType.Unknown;
            return new NmeaSentence(type, validChecksum);
        }
    }
}
