/*
 * Turns a ModuleDataEntity into an XML tree and saves it to a file. Write checks both arguments,
 * ToXml builds a fresh tree in the _document field, and WriteFile saves that same tree, so the two
 * private steps share state and must run in that order. Under one DataSheet root come four header
 * elements and then one Module element per module. Each Module holds a fixed run of scalar
 * children followed by repeated pair elements for each curve.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using Jp.Co.GalleRex.PowerLossSim.Models;
using Jp.Co.GalleRex.PowerLossSim.Utility;

namespace Jp.Co.GalleRex.PowerLossSim.IO
{
    /// <summary>
    /// モジュールデータファイルの書き込みを行います。
    /// </summary>
    public class ModuleDataFileWriter
    {
        /// <summary>
        /// Holds the tree being built. ToXml replaces it on every call, and both AppendElement
        /// overloads and WriteFile read it, so it is meaningful only between those two steps of one
        /// Write call.
        /// </summary>
        XmlDocument _document;

        /// <summary>
        /// モジュールデータファイルに書き込みを行います。
        /// </summary>
        /// <param name="filePath">ファイルパス。</param>
        /// <param name="moduleData">モジュールデータ情報。</param>
        public void Write(string filePath, ModuleDataEntity moduleData)
        {
            // Both argument checks run before any XML is built, so a null argument leaves the
            // target file untouched.
            if (filePath == null)
            {
                throw new ArgumentNullException("filePath");
            }

            if (moduleData == null)
            {
                throw new ArgumentNullException("moduleData");
            }

            // ToXml must come first: WriteFile saves whatever _document holds, and AppendElement
            // creates its nodes through that same document.
            ToXml(moduleData);
            WriteFile(filePath);
        }

        private void ToXml(ModuleDataEntity moduleData)
        {
            // A new document per call keeps elements from an earlier Write out of this output.
            _document = new XmlDocument();

            // Appending to the document itself makes DataSheet the single root element that
            // everything else hangs below.
            var ds = AppendElement(_document, "DataSheet");

            // A null header value still yields its element, only with no text, so all four header
            // elements are present in every file.
            AppendElement(ds, "Version", moduleData.Version);
            AppendElement(ds, "Copyright", moduleData.Copyright);
            AppendElement(ds, "DataSheetUrlJa", moduleData.DataSheetUrlJa);
            AppendElement(ds, "DataSheetUrlEn", moduleData.DataSheetUrlEn);

            // One Module element per entry, in collection order; an empty collection leaves only
            // the four header elements under DataSheet.
            foreach (var module in moduleData.Modules)
            {
                var element = AppendElement(ds, "Module");

                // Division and series names are read through the module's owning series and that
                // series' owning division, so both links must be set for every module written.
                AppendElement(element, "Division", module.OwningSeries.OwningDivision.Name);
                AppendElement(element, "Series", module.OwningSeries.Name);
                AppendElement(element, "Name", module.Name);
                // The cast writes the numeric value of the segment enum, not its member name.
                AppendElement(element, "Segment", (int)module.Segment);
                AppendElement(element, "Lower", module.LowerName);
                // Element names differ from property names in places, for example FswValue is
                // written as fswFc and RthCFValue as RthCf, so the two lists cannot be matched by
                // name alone.
                AppendElement(element, "Icp", module.BaseInfo.IcpValue);
                AppendElement(element, "Vcc", module.BaseInfo.VccValue);
                AppendElement(element, "fswFc", module.BaseInfo.FswValue);
                AppendElement(element, "Tf", module.BaseInfo.TfValue);
                AppendElement(element, "RgOn", module.BaseInfo.RgOnValue);
                AppendElement(element, "RgOff", module.BaseInfo.RgOffValue);
                AppendElement(element, "PF", module.BaseInfo.PfValue);
                AppendElement(element, "IcpMax", module.BaseInfo.IcpMaxValue);
                AppendElement(element, "IcpMin", module.BaseInfo.IcpMinValue);
                AppendElement(element, "VccMax", module.BaseInfo.VccMaxValue);
                AppendElement(element, "VccMin", module.BaseInfo.VccMinValue);
                AppendElement(element, "fswMax", module.BaseInfo.FswMaxValue);
                AppendElement(element, "fswMin", module.BaseInfo.FswMinValue);
                AppendElement(element, "TfMax", module.BaseInfo.TfMaxValue);
                AppendElement(element, "TfMin", module.BaseInfo.TfMinValue);
                AppendElement(element, "RgOnMax", module.BaseInfo.RgOnMaxValue);
                AppendElement(element, "RgOnMin", module.BaseInfo.RgOnMinValue);
                AppendElement(element, "RgOffMax", module.BaseInfo.RgOffMaxValue);
                AppendElement(element, "RgOffMin", module.BaseInfo.RgOffMinValue);
                AppendElement(element, "PFMax", module.BaseInfo.PfMaxValue);
                AppendElement(element, "PFMin", module.BaseInfo.PfMinValue);
                AppendElement(element, "ElementNumber", module.BaseInfo.ElementNumber);
                AppendElement(element, "RthTr", module.BaseInfo.RthTrValue);
                AppendElement(element, "RthDi", module.BaseInfo.RthDiValue);
                AppendElement(element, "RthCf", module.BaseInfo.RthCFValue);
                AppendElement(element, "IcpDisplayMax", module.BaseInfo.IcpDisplayMaxValue);
                AppendElement(element, "fcDisplayMax", module.BaseInfo.FcDisplayMaxValue);
                AppendElement(element, "fo", module.BaseInfo.FoValue);
                AppendElement(element, "foMax", module.BaseInfo.FoMaxValue);
                AppendElement(element, "foMin", module.BaseInfo.FoMinValue);
                AppendElement(element, "InterpolationDegree", module.BaseInfo.InterpolationDegree);
                AppendElement(element, "R1TrPerR0", module.BaseInfo.R1TrPerR0Value);
                AppendElement(element, "R2TrPerJ0", module.BaseInfo.R2TrPerJ0Value);
                AppendElement(element, "R3TrPerT0", module.BaseInfo.R3TrPerT0Value);
                AppendElement(element, "R4TrPerR1", module.BaseInfo.R4TrPerR1Value);
                AppendElement(element, "T1TrPerJ1", module.BaseInfo.T1TrPerJ1Value);
                AppendElement(element, "T2TrPerT1", module.BaseInfo.T2TrPerT1Value);
                AppendElement(element, "T3Tr", module.BaseInfo.T3TrValue);
                AppendElement(element, "T4Tr", module.BaseInfo.T4TrValue);
                AppendElement(element, "R1aDiPerRd0", module.BaseInfo.R1aDiPerRd0Value);
                AppendElement(element, "R2aDiPerJd0", module.BaseInfo.R2aDiPerJd0Value);
                AppendElement(element, "R3aDiPerTd0", module.BaseInfo.R3aDiPerTd0Value);
                AppendElement(element, "R4aDiPerRd1", module.BaseInfo.R4aDiPerRd1Value);
                AppendElement(element, "T1aDiPerJd1", module.BaseInfo.T1aDiPerJd1Value);
                AppendElement(element, "T2aDiPerTd1", module.BaseInfo.T2aDiPerTd1Value);
                AppendElement(element, "T3aDi", module.BaseInfo.T3aDiValue);
                AppendElement(element, "T4aDi", module.BaseInfo.T4aDiValue);
                AppendElement(element, "PathJa", module.BaseInfo.PathJa);
                AppendElement(element, "PathEn", module.BaseInfo.PathEn);
                AppendElement(element, "ThermalContactResistance", module.BaseInfo.ThermalContactResistanceValue);
                AppendElement(element, "RatedVoltage", module.BaseInfo.RatedVoltageValue);
                AppendElement(element, "RatedCurrent", module.BaseInfo.RatedCurrentValue);

                // Curves come after all scalar elements of the module, one repeated sibling per
                // data point; an empty list writes nothing for that curve.
                AppendPairElement(element, "IcVce", "Ic", "Vce", module.IcVceInfos);
                AppendPairElement(element, "IcVf", "Ic", "Vf", module.IcVfInfos);
                AppendPairElement(element, "IcEswOn", "Ic", "EswOn", module.IcEswOnInfos);
                AppendPairElement(element, "IcEswOff", "Ic", "EswOff", module.IcEswOffInfos);
                AppendPairElement(element, "IcErr", "Ic", "Err", module.IcErrInfos);
                AppendPairElement(element, "RgEswOn", "Rg", "EswOn", module.RgEswOnInfos);
                AppendPairElement(element, "RgEswOff", "Rg", "EswOff", module.RgEswOffInfos);
                AppendPairElement(element, "RgErr", "Rg", "Err", module.RgErrInfos);
                AppendPairElement(element, "VccEswOn", "Vcc", "EswOn", module.VccEswOnInfos);
                AppendPairElement(element, "VccEswOff", "Vcc", "EswOff", module.VccEswOffInfos);
                AppendPairElement(element, "VccErr", "Vcc", "Err", module.VccErrInfos);
            }
        }

        /// <summary>
        /// Creates the element through _document, which is why ToXml assigns _document before its
        /// first call, then attaches it to the parent and returns it for nesting.
        /// </summary>
        XmlElement AppendElement(XmlNode parent, string name)
        {
            var element = _document.CreateElement(name);
            parent.AppendChild(element);
            return element;
        }

        /// <summary>
        /// The element is added even for a null value, so its presence never depends on whether the
        /// value is set.
        /// </summary>
        XmlElement AppendElement(XmlNode parent, string name, object value)
        {
            var element = AppendElement(parent, name);

            if (value != null)
            {
                // Conversion to text is left to ConvertUtility.ToString; setting InnerText escapes
                // XML special characters in the result.
                element.InnerText = ConvertUtility.ToString(value);
            }

            return element;
        }

        /// <summary>
        /// Writes one wrapper element per pair holding the two named children. For example, two
        /// pairs passed as IcVce, Ic, Vce give two IcVce siblings, each with an Ic and a Vce child.
        /// The pairs list itself must be non-null for the loop.
        /// </summary>
        void AppendPairElement(XmlNode parent, string name, string name1, string name2, IList<DecimalValuePair> pairs)
        {
            foreach (var pair in pairs)
            {
                var element = AppendElement(parent, name);
                AppendElement(element, name1, pair.Value1);
                AppendElement(element, name2, pair.Value2);
            }
        }
        
        void WriteFile(string filePath)
        {
            // Append is false, so an existing file is overwritten, and UTF-8 is used without a
            // byte order mark.
            using (var sw = new StreamWriter(filePath, false, new UTF8Encoding(false)))
            {
                // Disposing the writer at the end of the using block flushes the saved XML before
                // Write returns.
                _document.Save(sw);
            }
        }
    }
}
