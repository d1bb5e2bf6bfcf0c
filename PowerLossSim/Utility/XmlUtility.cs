/*
 * Reads the text of the first node an XPath selects under an element, then optionally parses it as
 * a decimal, an int or a defined enum value through ConvertUtility. Each reader builds on the
 * string reader, so its argument checks apply to all of them, and the parsing readers leave a
 * result of 0 on failure.
 */
using System;
using System.Xml;

namespace Jp.Co.GalleRex.PowerLossSim.Utility
{
    public static class XmlUtility
    {
        public static bool TryGetElementTextAsString(XmlElement baseElement, string xPath, out string result)
        {
            if (baseElement == null) throw new ArgumentNullException("baseElement");
            if (xPath == null) throw new ArgumentNullException("xPath");

            result = null;

            // The XPath is evaluated relative to baseElement and only the first match is used.
            // InnerText joins all descendant text, so an empty element yields "" and true.
            var node = baseElement.SelectSingleNode(xPath);
            if (node == null) return false;

            result = node.InnerText;
            return true;
        }

        /// <summary>
        /// Returns false both when the node is missing and when its text does not parse; in either
        /// case the result stays 0.
        /// </summary>
        public static bool TryGetElementTextAsDecimal(XmlElement baseElement, string xPath, out decimal result)
        {
            result = 0;

            string xmlValue;
            if (!TryGetElementTextAsString(baseElement, xPath, out xmlValue)) return false;

            decimal tempResult;
            if (!ConvertUtility.TryParseAsDecimal(xmlValue, out tempResult)) return false;

            result = tempResult;
            return true;
        }

        public static bool TryGetElementTextAsInt32(XmlElement baseElement, string xPath, out int result)
        {
            result = 0;

            string xmlValue;
            if (!TryGetElementTextAsString(baseElement, xPath, out xmlValue)) return false;

            int tempResult;
            if (!ConvertUtility.TryParseAsInt32(xmlValue, out tempResult)) return false;

            result = tempResult;
            return true;
        }

        public static bool TryGetElementTextAsEnum<TEnum>(XmlElement baseElement, string xPath, out int result)
        {
            result = 0;

            int tempResult;
            if (!TryGetElementTextAsInt32(baseElement, xPath, out tempResult)) return false;

            // Rejects ints that are not a declared member of TEnum, such as a combination of flag
            // values. The result is returned as an int, not as TEnum.
            if (!Enum.IsDefined(typeof(TEnum), tempResult)) return false;

            result = tempResult;
            return true;
        }
    }
}
