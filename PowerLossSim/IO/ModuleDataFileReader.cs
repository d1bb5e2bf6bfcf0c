/*
 * Loads a module data sheet into a ModuleDataEntity, either from UTF-8 XML text or from a file
 * decrypted with AESCryptTool using a password built in code. Both public paths share one order of
 * steps: check the arguments, get the XML text, run Parse, and then, if asked, run
 * ModuleDataEntity.TryCorrect. A null argument throws, while bad or missing content makes the call
 * return false. Parse stops at the first element it cannot use, so the target entity may already
 * hold the header values and modules set before that point. ReadDecimalValuePairs fills each
 * module's value-pair curves.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Xml;
using Jp.Co.GalleRex.PowerLossSim.Models;
using Jp.Co.GalleRex.PowerLossSim.Utility;
using AESCryptTool;

namespace Jp.Co.GalleRex.PowerLossSim.IO
{
    /// <summary>
    /// モジュールデータファイルからモジュールデータを読み取るための機能を提供します。
    /// </summary>
    public class ModuleDataFileReader
    {
        /// <summary>
        /// モジュールデータファイルを読み取ります。
        /// </summary>
        /// <param name="sourceFilePath">読み取るモジュールデータファイルのファイルパスです。</param>
        /// <param name="moduleData">モジュールデータの読取り先です。</param>
        /// <returns>モジュールデータファイルの読取りに成功した場合は、true です。</returns>
        public bool Read(string sourceFilePath, ModuleDataEntity moduleData)
        {
            // Plain-text read with correction turned on, so a sheet that parses but fails
            // TryCorrect still gives false.
            return this.Read(sourceFilePath, moduleData, true);
        }

        /// <summary>
        /// モジュールデータファイルを読み取ります。
        /// </summary>
        /// <param name="sourceFilePath">読み取るモジュールデータファイルのファイルパスです。</param>
        /// <param name="moduleData">モジュールデータの読取り先です。</param>
        /// <param name="withCorrect">読み取ったモジュールデータに対して、データを自動補正する場合は、true です。</param>
        /// <returns>モジュールデータファイルの読取りに成功した場合は、true です。</returns>
        public bool Read(string sourceFilePath, ModuleDataEntity moduleData, bool withCorrect)
        {
            if (sourceFilePath == null)
            {
                throw new ArgumentNullException("sourceFilePath");
            }
            if (moduleData == null)
            {
                throw new ArgumentNullException("moduleData");
            }

            // File errors from StreamReader, such as a missing file, are not caught here and reach
            // the caller as exceptions, unlike parse failures, which return false.
            string xml = this.ReadFile(sourceFilePath);
            if (!this.Parse(xml, moduleData))
            {
                return false;
            }

            // Correction runs only after the whole sheet, including the chopper lower-module
            // check, has parsed; its own failure turns the result into false.
            if (withCorrect)
            {
                if (!moduleData.TryCorrect())
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Encrypted counterpart of Read, with correction turned on by default.
        /// </summary>
        public bool ReadWithDecrypt(string sourceFilePath, ModuleDataEntity moduleData)
        {
            return this.ReadWithDecrypt(sourceFilePath, moduleData, true);
        }

        public bool ReadWithDecrypt(string sourceFilePath, ModuleDataEntity moduleData, bool withCorrect)
        {
            if (sourceFilePath == null)
            {
                throw new ArgumentNullException("sourceFilePath");
            }
            if (moduleData == null)
            {
                throw new ArgumentNullException("moduleData");
            }

            // 復号
            string xml;
            // A false from the decryption call ends the read before any XML is parsed, so
            // moduleData is left untouched in that case.
            if (!this.DecryptFile(sourceFilePath, out xml))
            {
                return false;
            }
            if (!this.Parse(xml, moduleData))
            {
                return false;
            }

            if (withCorrect)
            {
                if (!moduleData.TryCorrect())
                {
                    return false;
                }
            }
            return true;
        }


        #region Private Method

        /// <summary>
        /// Reads the whole file into one string, which Parse then hands to XmlDocument.LoadXml.
        /// </summary>
        private string ReadFile(string sourceFilePath)
        {
            // ファイルに対する入出力を UTF-8 とする
            using (StreamReader reader = new StreamReader(sourceFilePath, Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }

        /// <summary>
        /// ファイルをデクリプトして text に格納します。
        /// 成功したら true、失敗したら false を返却します。
        /// </summary>
        /// <param name="sourceFilePath">入力ファイルパス</param>
        /// <param name="text">出力テキスト</param>
        /// <returns>成功したら true、失敗したら false</returns>
        private bool DecryptFile(string sourceFilePath, out string text)
        {
            // 復号
            return AESCryptTool.AESCryptTool.AES_DecryptToString(sourceFilePath, this.GetPassword(), out text);
        }

        /// <summary>
        /// パスワード作成
        /// </summary>
        /// <returns>パスワード</returns>
        private string GetPassword()
        {
            // The password is not stored as written: each character is raised by its zero-based
            // index, so the first is kept, the second is raised by one, the third by two, and so
            // on. Changing any character or the order changes the key, and files encrypted with
            // the old key will then fail to decrypt.
            char[] cs = { 'P', 'L', 'A', 'C', 'E', 'H', 'O', 'L', 'D', 'E', 'R', '_', 'K', 'E', 'Y', '!' };
            string password = new string(cs.Select((c, i) => (char)(c + i)).ToArray());
            return password;
        }

        /// <summary>
        /// Fills moduleData in document order: first the four sheet-level header values, then one
        /// ModuleEntity per Module element, and finally a check that every ChopperP module has its
        /// lower module. Every element read here is required, and the first missing or invalid one
        /// returns false without undoing what was already set or registered.
        /// </summary>
        private bool Parse(string xml, ModuleDataEntity moduleData)
        {
            string text;
            int intValue;

            XmlDocument doc = new XmlDocument();
            // With no resolver, LoadXml does not fetch external DTDs or entities named in the
            // text, so parsing depends only on the string itself.
            doc.XmlResolver = null;
            try
            {
                // Only XmlException is turned into false; other exceptions from loading are not
                // caught here.
                doc.LoadXml(xml);
            }
            // XmlElement を使用した XML 構文解析ができなかった場合
            catch (XmlException)
            {
                return false;
            }

            // On the document node this selects the root only when it is named DataSheet; any
            // other root name gives null and the read fails.
            XmlElement dataSheetElement = doc.SelectSingleNode("DataSheet") as XmlElement;
            if (dataSheetElement == null)
            {
                return false;
            }
            if (!XmlUtility.TryGetElementTextAsString(dataSheetElement, "Version", out text))
            {
                return false;
            }
            if (!ModuleDataEntity.IsValidVersion(text))
            {
                return false;
            }
            moduleData.Version = text;

            if (!XmlUtility.TryGetElementTextAsString(dataSheetElement, "Copyright", out text))
            {
                return false;
            }
            moduleData.Copyright = text;

            if (!XmlUtility.TryGetElementTextAsString(dataSheetElement, "DataSheetUrlJa", out text))
            {
                return false;
            }
            if (!ModuleDataEntity.IsValidDataSheetUrl(text))
            {
                return false;
            }
            moduleData.DataSheetUrlJa = text;

            if (!XmlUtility.TryGetElementTextAsString(dataSheetElement, "DataSheetUrlEn", out text))
            {
                return false;
            }
            if (!ModuleDataEntity.IsValidDataSheetUrl(text))
            {
                return false;
            }
            moduleData.DataSheetUrlEn = text;

            // Only direct Module children of DataSheet are read. A sheet with none skips this loop
            // and goes straight to the chopper check.
            foreach (XmlElement moduleElement in dataSheetElement.SelectNodes("Module"))
            {
                #region Read Entity Info (Division/Series/Module/Lower)

                // 区分 → 読み取り
                if (!XmlUtility.TryGetElementTextAsString(moduleElement, "Division", out text))
                {
                    return false;
                }
                // Each Module element builds its own division and series chain from trimmed names.
                // The module is created through AddSeries and AddModule but is registered in
                // moduleData only at the end of the loop, after every field has been read.
                ModuleDivisionEntity moduleDivision = new ModuleDivisionEntity(text.Trim());

                // シリーズ → 読み取り
                if (!XmlUtility.TryGetElementTextAsString(moduleElement, "Series", out text))
                {
                    return false;
                }
                ModuleSeriesEntity moduleSeries = moduleDivision.AddSeries(text.Trim());

                // モジュール名 → 読み取り
                if (!XmlUtility.TryGetElementTextAsString(moduleElement, "Name", out text))
                {
                    return false;
                }
                ModuleEntity module = moduleSeries.AddModule(text.Trim());

                // 種別 → 読み取り
                if (!XmlUtility.TryGetElementTextAsEnum<ModuleSegment>(moduleElement, "Segment", out intValue))
                {
                    return false;
                }
                // A Segment that parses but equals NotSet is treated as missing, because a module
                // must have a concrete segment.
                if (intValue == (int)ModuleSegment.NotSet)
                {
                    return false;
                }
                module.Segment = (ModuleSegment)intValue;

                // チョッパがある場合は、下側モジュール名を読み取る
                if (module.Segment == ModuleSegment.ChopperP)
                {
                    if (!XmlUtility.TryGetElementTextAsString(moduleElement, "Lower", out text))
                    {
                        return false;
                    }
                    module.LowerName = text.Trim();
                }

                #endregion

                #region Read Entity Parameters

                // From here each scalar parameter element is required and must be readable as a
                // number. The first one TryGetElementTextAsDecimal or TryGetElementTextAsInt32
                // rejects ends the parse with false.
                decimal decimalValue;

                // Icp
                if (!XmlUtility.TryGetElementTextAsDecimal(moduleElement, "Icp", out decimalValue))
                {
                    return false;
                }
                module.BaseInfo.IcpValue = decimalValue;

                // Vcc
                if (!XmlUtility.TryGetElementTextAsDecimal(moduleElement, "Vcc", out decimalValue))
                {
                    return false;
                }
                module.BaseInfo.VccValue = decimalValue;

                // fsw
                if (!XmlUtility.TryGetElementTextAsDecimal(moduleElement, "fswFc", out decimalValue))
                {
                    return false;
                }
                module.BaseInfo.FswValue = decimalValue;

                // Tf
                if (!XmlUtility.TryGetElementTextAsDecimal(moduleElement, "Tf", out decimalValue))
                {
                    return false;
                }
                module.BaseInfo.TfValue = decimalValue;

                // RgOn
                if (!XmlUtility.TryGetElementTextAsDecimal(moduleElement, "RgOn", out decimalValue))
                {
                    return false;
                }
                module.BaseInfo.RgOnValue = decimalValue;

                // RgOff
                if (!XmlUtility.TryGetElementTextAsDecimal(moduleElement, "RgOff", out decimalValue))
                {
                    return false;
                }
                module.BaseInfo.RgOffValue = decimalValue;

                // PF
                if (!XmlUtility.TryGetElementTextAsDecimal(moduleElement, "PF", out decimalValue))
                {
                    return false;
                }
                module.BaseInfo.PfValue = decimalValue;

                // Icp_max
                if (!XmlUtility.TryGetElementTextAsDecimal(moduleElement, "IcpMax", out decimalValue))
                {
                    return false;
                }
                module.BaseInfo.IcpMaxValue = decimalValue;

                // Icp_min
                if (!XmlUtility.TryGetElementTextAsDecimal(moduleElement, "IcpMin", out decimalValue))
                {
                    return false;
                }
                module.BaseInfo.IcpMinValue = decimalValue;

                // Vcc_max
                if (!XmlUtility.TryGetElementTextAsDecimal(moduleElement, "VccMax", out decimalValue))
                {
                    return false;
                }
                module.BaseInfo.VccMaxValue = decimalValue;

                // Vcc_min
                if (!XmlUtility.TryGetElementTextAsDecimal(moduleElement, "VccMin", out decimalValue))
                {
                    return false;
                }
                module.BaseInfo.VccMinValue = decimalValue;

                // fsw_Max
                if (!XmlUtility.TryGetElementTextAsDecimal(moduleElement, "fswMax", out decimalValue))
                {
                    return false;
                }
                module.BaseInfo.FswMaxValue = decimalValue;

                // fsw_Min
                if (!XmlUtility.TryGetElementTextAsDecimal(moduleElement, "fswMin", out decimalValue))
                {
                    return false;
                }
                module.BaseInfo.FswMinValue = decimalValue;

                // Tf_Max
                if (!XmlUtility.TryGetElementTextAsDecimal(moduleElement, "TfMax", out decimalValue))
                {
                    return false;
                }
                module.BaseInfo.TfMaxValue = decimalValue;

                // Tf_Min
                if (!XmlUtility.TryGetElementTextAsDecimal(moduleElement, "TfMin", out decimalValue))
                {
                    return false;
                }
                module.BaseInfo.TfMinValue = decimalValue;

                // ※ ここから TF002 現状不要だが形式は合わせる
                // RgOn
                if (!XmlUtility.TryGetElementTextAsDecimal(moduleElement, "RgOnMax", out decimalValue))
                {
                    return false;
                }
                module.BaseInfo.RgOnMaxValue = decimalValue;

                // RgOn
                if (!XmlUtility.TryGetElementTextAsDecimal(moduleElement, "RgOnMin", out decimalValue))
                {
                    return false;
                }
                module.BaseInfo.RgOnMinValue = decimalValue;

                // RgOff
                if (!XmlUtility.TryGetElementTextAsDecimal(moduleElement, "RgOffMax", out decimalValue))
                {
                    return false;
                }
                module.BaseInfo.RgOffMaxValue = decimalValue;

                // RgOff
                if (!XmlUtility.TryGetElementTextAsDecimal(moduleElement, "RgOffMin", out decimalValue))
                {
                    return false;
                }
                module.BaseInfo.RgOffMinValue = decimalValue;

                // PF
                if (!XmlUtility.TryGetElementTextAsDecimal(moduleElement, "PFMax", out decimalValue))
                {
                    return false;
                }
                module.BaseInfo.PfMaxValue = decimalValue;

                // PF
                if (!XmlUtility.TryGetElementTextAsDecimal(moduleElement, "PFMin", out decimalValue))
                {
                    return false;
                }
                module.BaseInfo.PfMinValue = decimalValue;

                // ここまで ※TF002


                // ElementNumber
                if (!XmlUtility.TryGetElementTextAsInt32(moduleElement, "ElementNumber", out intValue))
                {
                    return false;
                }
                module.BaseInfo.ElementNumber = intValue;

                // Rth_Tr
                if (!XmlUtility.TryGetElementTextAsDecimal(moduleElement, "RthTr", out decimalValue))
                {
                    return false;
                }
                module.BaseInfo.RthTrValue = decimalValue;

                // Rth_Di
                if (!XmlUtility.TryGetElementTextAsDecimal(moduleElement, "RthDi", out decimalValue))
                {
                    return false;
                }
                module.BaseInfo.RthDiValue = decimalValue;

                // Rth_CF
                if (!XmlUtility.TryGetElementTextAsDecimal(moduleElement, "RthCf", out decimalValue))
                {
                    return false;
                }
                module.BaseInfo.RthCFValue = decimalValue;

                // IcMax
                if (!XmlUtility.TryGetElementTextAsDecimal(moduleElement, "IcpDisplayMax", out decimalValue))
                {
                    return false;
                }
                module.BaseInfo.IcpDisplayMaxValue = decimalValue;

                // fcMax
                if (!XmlUtility.TryGetElementTextAsDecimal(moduleElement, "fcDisplayMax", out decimalValue))
                {
                    return false;
                }
                module.BaseInfo.FcDisplayMaxValue = decimalValue;

                // fo
                if (!XmlUtility.TryGetElementTextAsDecimal(moduleElement, "fo", out decimalValue))
                {
                    return false;
                }
                module.BaseInfo.FoValue = decimalValue;

                // fo_Max
                if (!XmlUtility.TryGetElementTextAsDecimal(moduleElement, "foMax", out decimalValue))
                {
                    return false;
                }
                module.BaseInfo.FoMaxValue = decimalValue;

                // fo_Min
                if (!XmlUtility.TryGetElementTextAsDecimal(moduleElement, "foMin", out decimalValue))
                {
                    return false;
                }
                module.BaseInfo.FoMinValue = decimalValue;

                // 次数
                if (!XmlUtility.TryGetElementTextAsInt32(moduleElement, "InterpolationDegree", out intValue))
                {
                    return false;
                }
                module.BaseInfo.InterpolationDegree = intValue;

                // 温度係数
                if (!XmlUtility.TryGetElementTextAsDecimal(moduleElement, "R1TrPerR0", out decimalValue))
                {
                    return false;
                }
                module.BaseInfo.R1TrPerR0Value = decimalValue;

                // R2TrPerJ0
                if (!XmlUtility.TryGetElementTextAsDecimal(moduleElement, "R2TrPerJ0", out decimalValue))
                {
                    return false;
                }
                module.BaseInfo.R2TrPerJ0Value = decimalValue;

                // R3TrPerT0
                if (!XmlUtility.TryGetElementTextAsDecimal(moduleElement, "R3TrPerT0", out decimalValue))
                {
                    return false;
                }
                module.BaseInfo.R3TrPerT0Value = decimalValue;

                // R4TrPerR1
                if (!XmlUtility.TryGetElementTextAsDecimal(moduleElement, "R4TrPerR1", out decimalValue))
                {
                    return false;
                }
                module.BaseInfo.R4TrPerR1Value = decimalValue;

                // T1TrPerJ1
                if (!XmlUtility.TryGetElementTextAsDecimal(moduleElement, "T1TrPerJ1", out decimalValue))
                {
                    return false;
                }
                module.BaseInfo.T1TrPerJ1Value = decimalValue;

                // T2TrPerT1
                if (!XmlUtility.TryGetElementTextAsDecimal(moduleElement, "T2TrPerT1", out decimalValue))
                {
                    return false;
                }
                module.BaseInfo.T2TrPerT1Value = decimalValue;

                // T3Tr
                if (!XmlUtility.TryGetElementTextAsDecimal(moduleElement, "T3Tr", out decimalValue))
                {
                    return false;
                }
                module.BaseInfo.T3TrValue = decimalValue;

                // T4Tr
                if (!XmlUtility.TryGetElementTextAsDecimal(moduleElement, "T4Tr", out decimalValue))
                {
                    return false;
                }
                module.BaseInfo.T4TrValue = decimalValue;

                // R1aDiPerRd0
                if (!XmlUtility.TryGetElementTextAsDecimal(moduleElement, "R1aDiPerRd0", out decimalValue))
                {
                    return false;
                }
                module.BaseInfo.R1aDiPerRd0Value = decimalValue;

                // R2aDiPerJd0
                if (!XmlUtility.TryGetElementTextAsDecimal(moduleElement, "R2aDiPerJd0", out decimalValue))
                {
                    return false;
                }
                module.BaseInfo.R2aDiPerJd0Value = decimalValue;

                // R3aDiPerTd0
                if (!XmlUtility.TryGetElementTextAsDecimal(moduleElement, "R3aDiPerTd0", out decimalValue))
                {
                    return false;
                }
                module.BaseInfo.R3aDiPerTd0Value = decimalValue;

                // R4aDiPerRd1
                if (!XmlUtility.TryGetElementTextAsDecimal(moduleElement, "R4aDiPerRd1", out decimalValue))
                {
                    return false;
                }
                module.BaseInfo.R4aDiPerRd1Value = decimalValue;

                // T1aDiPerJd1
                if (!XmlUtility.TryGetElementTextAsDecimal(moduleElement, "T1aDiPerJd1", out decimalValue))
                {
                    return false;
                }
                module.BaseInfo.T1aDiPerJd1Value = decimalValue;

                // T2aDiPerTd1
                if (!XmlUtility.TryGetElementTextAsDecimal(moduleElement, "T2aDiPerTd1", out decimalValue))
                {
                    return false;
                }
                module.BaseInfo.T2aDiPerTd1Value = decimalValue;

                // T3aDi
                if (!XmlUtility.TryGetElementTextAsDecimal(moduleElement, "T3aDi", out decimalValue))
                {
                    return false;
                }
                module.BaseInfo.T3aDiValue = decimalValue;

                // T4aDi
                if (!XmlUtility.TryGetElementTextAsDecimal(moduleElement, "T4aDi", out decimalValue))
                {
                    return false;
                }
                module.BaseInfo.T4aDiValue = decimalValue;

                // PathJa
                if (!XmlUtility.TryGetElementTextAsString(moduleElement, "PathJa", out text))
                {
                    return false;
                }
                module.BaseInfo.PathJa = text;

                // PathEn
                if (!XmlUtility.TryGetElementTextAsString(moduleElement, "PathEn", out text))
                {
                    return false;
                }
                module.BaseInfo.PathEn = text;

                // ThermalContactResistance
                if (!XmlUtility.TryGetElementTextAsDecimal(moduleElement, "ThermalContactResistance", out decimalValue))
                {
                    return false;
                }
                module.BaseInfo.ThermalContactResistanceValue = decimalValue;

                // RatedVoltage
                if (!XmlUtility.TryGetElementTextAsDecimal(moduleElement, "RatedVoltage", out decimalValue))
                {
                    return false;
                }
                module.BaseInfo.RatedVoltageValue = decimalValue;

                // RatedCurrent
                if (!XmlUtility.TryGetElementTextAsDecimal(moduleElement, "RatedCurrent", out decimalValue))
                {
                    return false;
                }
                module.BaseInfo.RatedCurrentValue = decimalValue;

                // ※ ここから TF002 現状不要だが形式は合わせる
                // IcVce
                if (!this.ReadDecimalValuePairs(moduleElement, "IcVce", "Ic", "Vce", module.IcVceInfos))
                {
                    return false;
                }

                // IcVf
                if (!this.ReadDecimalValuePairs(moduleElement, "IcVf", "Ic", "Vf", module.IcVfInfos))
                {
                    return false;
                }

                // IcEswOn
                if (!this.ReadDecimalValuePairs(moduleElement, "IcEswOn", "Ic", "EswOn", module.IcEswOnInfos))
                {
                    return false;
                }

                // IcEswOff
                if (!this.ReadDecimalValuePairs(moduleElement, "IcEswOff", "Ic", "EswOff", module.IcEswOffInfos))
                {
                    return false;
                }

                // IcErr
                if (!this.ReadDecimalValuePairs(moduleElement, "IcErr", "Ic", "Err", module.IcErrInfos))
                {
                    return false;
                }

                // RgEswOn
                if (!this.ReadDecimalValuePairs(moduleElement, "RgEswOn", "Rg", "EswOn", module.RgEswOnInfos))
                {
                    return false;
                }

                // RgEswOff
                if (!this.ReadDecimalValuePairs(moduleElement, "RgEswOff", "Rg", "EswOff", module.RgEswOffInfos))
                {
                    return false;
                }

                // RgErr
                if (!this.ReadDecimalValuePairs(moduleElement, "RgErr", "Rg", "Err", module.RgErrInfos))
                {
                    return false;
                }

                // VccEswOn
                if (!this.ReadDecimalValuePairs(moduleElement, "VccEswOn", "Vcc", "EswOn", module.VccEswOnInfos))
                {
                    return false;
                }

                // VccEswOff
                if (!this.ReadDecimalValuePairs(moduleElement, "VccEswOff", "Vcc", "EswOff", module.VccEswOffInfos))
                {
                    return false;
                }

                // VccErr
                if (!this.ReadDecimalValuePairs(moduleElement, "VccErr", "Vcc", "Err", module.VccErrInfos))
                {
                    return false;
                }
                // ※ ここまで TF002

                #endregion

                // 既にモジュールが登録済みの場合は、エラー
                if (moduleData.FindModule(module.Name) != null)
                {
                    return false;
                }

                moduleData.RegisterModule(module);
            }

            // チョッパがある場合、チョッパ下モジュールが登録されているかを最後に一括でチェックする
            foreach (ModuleEntity module in moduleData.Modules.Where(item => item.Segment == ModuleSegment.ChopperP))
            {
                if (moduleData.FindChopperLower(module.Name) == null)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Appends one DecimalValuePair per matching child element to valuePairs and returns false
        /// if there are fewer than two such elements or either value is missing in any of them.
        /// Pairs added before a failing element stay in the collection.
        /// </summary>
        private bool ReadDecimalValuePairs(XmlElement moduleElement, string valuePairElementName, string value1ElementName, string value2ElementName, DecimalValuePairCollection valuePairs)
        {
            XmlNodeList valuePairElements = moduleElement.SelectNodes(valuePairElementName);
            // A single point is rejected as well as none; for example, one IcVf element returns
            // false before anything is added.
            if (valuePairElements.Count < 2)
            {
                return false;
            }
            foreach (XmlElement valuePairElement in valuePairElements)
            {
                DecimalValuePair valuePair = new DecimalValuePair();

                decimal decValue1;
                if (!XmlUtility.TryGetElementTextAsDecimal(valuePairElement, value1ElementName, out decValue1))
                {
                    return false;
                }
                valuePair.Value1 = decValue1;

                decimal decValue2;
                if (!XmlUtility.TryGetElementTextAsDecimal(valuePairElement, value2ElementName, out decValue2))
                {
                    return false;
                }
                valuePair.Value2 = decValue2;

                valuePairs.Add(valuePair);
            }

            return true;
        }

        #endregion
    }
}
