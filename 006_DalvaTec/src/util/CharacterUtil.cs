/*
 * Character and encoding helpers for HTML text. One method finds the character offsets of VML
 * conditional-comment blocks. Others collect the distinct characters whose code points fall in the
 * ranges that CheckTrueType tests, after CheckFullWidthWord filters out characters that narrow to
 * ASCII or are punctuation-like. GetEncodeType picks an Encoding from a file's leading bytes, and
 * CheckChineseTrueType4HtmlFile uses it to read the file. The remaining helpers convert between
 * strings and uppercase hex bytes in code page 950 or UTF-16.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Linq;
using System.Web;
using HtmlAgilityPack;

namespace DalvaTec.Util
{
    public class CharacterUtil
	{
		/// <summary>
		/// Used only by CheckFullWidthWord, which logs before it throws.
		/// </summary>
		private static readonly log4net.ILog _logger = log4net.LogManager.GetLogger("AppLogger");

        public static List<int> CheckCropAndGraysacale(string filePah, string croptop, string cropbottom, string cropright, string cropleft, string grayscale, string textbox, string bodyTxt)
        {
            HtmlDocument doc = new HtmlDocument();
            // The argument is parsed as HTML markup text; the result of GetEncodeType here is
            // discarded.
            doc.LoadHtml(filePah);
            GetEncodeType(filePah);
            // The marker is 19 characters long, which is the 19 added to offsets below.
            string gteVml = "<!--[if gte vml 1]>";
            List<int> posList = new List<int>();
            // RemoveEmptyEntries means markup that starts with the marker yields no empty first
            // piece.
            string[] docSplit = doc.DocumentNode.InnerHtml.Split(new string[] { gteVml }, StringSplitOptions.RemoveEmptyEntries);
            int position = 0;
            // Mode "A" records, for each piece containing any crop or grayscale string, the offset
            // of the next marker found from the running position.
            if (bodyTxt == "A")
            {
                for (int i = 0; i < docSplit.Length; i++)
                {
                    if (docSplit[i].IndexOf(croptop) > -1 || docSplit[i].IndexOf(cropbottom) > -1 || docSplit[i].IndexOf(cropright) > -1 || docSplit[i].IndexOf(cropleft) > -1 || docSplit[i].IndexOf(grayscale) > -1)
                    {
                        position = doc.DocumentNode.InnerHtml.IndexOf(gteVml, position);
                        posList.Add(position);
                    }
                    // The running position advances by the trimmed piece length, so it only
                    // approximates the true offset in the markup.
                    position = position + docSplit[i].Trim().Length;
                }
            }
            else
            {
                // When the body text contains this heading, the first two or three pieces are
                // passed over before textbox matches are recorded.
                if (bodyTxt.IndexOf("摘要】") > -1)
                {
                    if (docSplit.Length == 3)
                    {
                        // Offset past three pieces and the two markers between them.
                        position = docSplit[0].Length + 19 + docSplit[1].Length + 19 + docSplit[2].Length;
                        for (int i = 3; i < docSplit.Length; i++)
                        {
                            if (docSplit[i].IndexOf(textbox) > -1)
                            {
                                posList.Add(position);
                            }
                            position = position + docSplit[i].Trim().Length + 19;
                        }
                    }
                    else
                    {
                        // Offset past the first two pieces and one marker.
                        position = docSplit[0].Length + 19 + docSplit[1].Length;
                        for (int i = 2; i < docSplit.Length; i++)
                        {
                            if (docSplit[i].IndexOf(textbox) > -1)
                            {
                                posList.Add(position);
                            }
                            position = position + docSplit[i].Trim().Length + 19;
                        }
                    }
                }
                else
                {
                    // Otherwise scanning starts after the first piece, and each later piece adds
                    // its trimmed length plus one marker.
                    position = docSplit[0].Length;
                    for (int i = 1; i < docSplit.Length; i++)
                    {
                        if (docSplit[i].IndexOf(textbox) > -1)
                        {
                            posList.Add(position);
                        }
                        position = position + docSplit[i].Trim().Length + 19;
                    }
                }

            }
            // Offsets are appended as the scan moves forward, so the list is in non-decreasing
            // order.
            return posList;
        }

        /// <summary>
        /// 取得代確認中文字型字元
        /// </summary>
        /// <param name="filePah"></param>
        /// <returns></returns>
        public static List<char> CheckChineseTrueType4HtmlFile(string filePah)
        {
            Encoding encode = GetEncodeType(filePah);
            // The file is decoded with the encoding inferred from its leading bytes.
            string readAllText = System.IO.File.ReadAllText(filePah, encode).ToString();
            // Expects at least one closing head tag with text after it; only the piece after the
            // first such tag is parsed.
            string[] changeFilesBase64 = readAllText.Split(new string[] { "</head>", "</HEAD>" }, StringSplitOptions.RemoveEmptyEntries);
            HtmlDocument doc = new HtmlDocument();
            doc.LoadHtml(changeFilesBase64[1]);
            var str = doc.DocumentNode.InnerText;
            // https://docs.microsoft.com/zh-tw/dotnet/api/system.web.httputility.htmldecode?view=net-5.0
            str = HttpUtility.HtmlDecode(str);
            // Round-trips the text through the detected encoding. Characters that encoding cannot
            // hold come back as its fallback character before the scan.
            str = Encoding.UTF8.GetString(Encoding.Convert(encode, Encoding.UTF8, encode.GetBytes(str)));
            List<char> chineseTrueTypeList = new List<char>();
            List<int> notSupportUnicodePosList = new List<int>();//無支援的Unicode所在Html編碼位置
            char[] strCharArr = str.ToCharArray();
            for (int i = 0; i < strCharArr.Length; i++)
            {
                // A single char encodes to more than one UTF-8 byte, or to a byte above 127,
                // exactly when it is not ASCII, so ASCII is skipped.
                Byte[] byteCode = Encoding.UTF8.GetBytes(strCharArr, i, 1);
                if (byteCode.Length > 2 || byteCode[0] > 127)//大於兩碼數字or英文＋數字＋符號代號同時
                {
                    // Control, punctuation, separator, symbol and whitespace characters are
                    // excluded first. && short-circuits, so CheckFullWidthWord is never given
                    // whitespace. What remains must not narrow to ASCII and must fall in
                    // CheckTrueType's UTF-8 ranges.
                    if (!(Char.IsControl(strCharArr[i]) || Char.IsPunctuation(strCharArr[i]) || Char.IsSeparator(strCharArr[i])
                        || Char.IsSymbol(strCharArr[i]) || Char.IsWhiteSpace(strCharArr[i]))
                                && !CheckFullWidthWord(strCharArr[i].ToString())
                                && CheckTrueType(Encoding.UTF8, strCharArr[i].ToString())) //不檢查control ＋標點符號＋分隔＋符號＋ 空白 ＋全型轉半型有的不檢查
                    {
                        char chrChinese = strCharArr[i];
                        // Duplicates are dropped while first-seen order is kept.
                        if (!chineseTrueTypeList.Contains(chrChinese))
                        { //去除重複確認chinestword
                            chineseTrueTypeList.Add(chrChinese);
                        }
                    }
                }
            }
            return chineseTrueTypeList;
        }

        /// <summary>
        /// 取得代確認中文字型字元
        /// </summary>
        /// <param name="surstr"></param>
        /// <returns></returns>
        public static List<char> CheckChineseTrueTypeString(string surstr)
        {
            // Same selection as the HTML version but on a string the caller supplies; the category
            // test is repeated and the duplicate test is folded into the condition.
            List<char> chineseTrueTypeList = new List<char>();
            char[] strCharArr = surstr.ToCharArray();
            for (int i = 0; i < strCharArr.Length; i++)
            {
                Byte[] byteCode = Encoding.UTF8.GetBytes(strCharArr, i, 1);

                if (byteCode.Length > 2 || byteCode[0] > 127)//大於兩碼數字or英文＋數字＋符號代號同時
                {
                    if (!(Char.IsControl(strCharArr[i]) || Char.IsPunctuation(strCharArr[i]) || Char.IsSeparator(strCharArr[i])
                        || Char.IsSymbol(strCharArr[i]) || Char.IsWhiteSpace(strCharArr[i])) && !(Char.IsControl(strCharArr[i]) ||
                        Char.IsPunctuation(strCharArr[i]) || Char.IsSeparator(strCharArr[i]) || Char.IsSymbol(strCharArr[i]) ||
                        Char.IsWhiteSpace(strCharArr[i])) && !CheckFullWidthWord(strCharArr[i].ToString()) && CheckTrueType(Encoding.UTF8, strCharArr[i].ToString())
                        && !chineseTrueTypeList.Contains(strCharArr[i]))
                    //不檢查control ＋標點符號＋分隔＋符號＋ 空白 ＋全型轉半型有的不檢查
                    {
                        chineseTrueTypeList.Add(strCharArr[i]);
                    }
                }
            }
            return chineseTrueTypeList;
        }


        /// <summary>
        /// Returns true when the character, after narrowing to half width, counts as an ordinary
        /// character that needs no special handling.
        /// </summary>
        public static bool CheckFullWidthWord(string inChar)
        {
            bool bIsNormalWord = false;
            try
            {
                //全型轉半型緯度
                inChar = Microsoft.VisualBasic.Strings.StrConv(inChar, Microsoft.VisualBasic.VbStrConv.Narrow, 0).ToLower().Trim();
            }
            catch (Exception ex)
            {
                _logger.Error("檢查地區格式非中文語系。[ER10020007]：" + ex.Message);
                // Any conversion failure is logged and reported as MyException with code
                // ER10020007.
                throw new DalvaTec.Html2Pdf.MainForm.MyException("ER10020007");
            }
            // UTF-8 bytes of the narrowed text; an ASCII result gives one byte of 127 or less.
            Byte[] byteCode = Encoding.UTF8.GetBytes(inChar);//型態轉換UTF8
            //外國字不進行繪製
            if ((byteCode.Length <= 2 && byteCode[0] <= 127) || (Char.IsControl(inChar, 0) || Char.IsPunctuation(inChar, 0) || Char.IsSeparator(inChar, 0) || Char.IsSymbol(inChar, 0) || Char.IsWhiteSpace(inChar, 0)))
            {
                bIsNormalWord = true;
            }
            else if (Char.IsControl(inChar, 0) || Char.IsPunctuation(inChar, 0) || Char.IsSeparator(inChar, 0) || Char.IsSymbol(inChar, 0) || Char.IsWhiteSpace(inChar, 0))
            {
                bIsNormalWord = true;
            }
            return bIsNormalWord;
        }


        /// <summary>
        /// 確認不需要輸入的碎字
        /// </summary>
        /// <param name="inChar"></param>
        /// <returns></returns>
        public static bool CheckTrueType(System.Text.Encoding encoding, string inChar)
        {
            // Only the first character (or surrogate pair) of inChar is tested.
            int intChinese = 0;
            // ConvertToUtf32 throws for a lone surrogate.
            intChinese = Char.ConvertToUtf32(inChar, 0);//轉換unicode
            // The encoding argument selects the range set. Encoding.Default, when it is not UTF-8,
            // or code page 950 uses the five hexadecimal ranges below; Unicode or UTF-8 uses the
            // second set; any other encoding returns false.
            if (System.Text.Encoding.Default == encoding && System.Text.Encoding.UTF8 != encoding || System.Text.Encoding.GetEncoding(950) == encoding)
            {
                //FA40-FEFE
                int lbdBh = Convert.ToInt32("FA40", 16);
                int lbdEh = Convert.ToInt32("FEFE", 16);
                if (intChinese >= lbdBh && intChinese <= lbdEh)
                {
                    return true;
                }
                int lbdBh2 = Convert.ToInt32("8E40", 16);
                int lbdEh2 = Convert.ToInt32("A0FE", 16);
                if (intChinese >= lbdBh2 && intChinese <= lbdEh2)
                {
                    return true;
                }

                int lbdBh3 = Convert.ToInt32("8140", 16);
                int lbdEh3 = Convert.ToInt32("DFE8", 16);
                if (intChinese >= lbdBh3 && intChinese <= lbdEh3)
                {
                    return true;
                }
                int lbdBh4 = Convert.ToInt32("C6A1", 16);
                int lbdEh4 = Convert.ToInt32("C8FE", 16);
                if (intChinese >= lbdBh4 && intChinese <= lbdEh4)
                {
                    return true;
                }

                int lbdBh5 = Convert.ToInt32("F9D6", 16);
                int lbdEh5 = Convert.ToInt32("F9FE", 16);
                if (intChinese >= lbdBh5 && intChinese <= lbdEh5)
                {
                    return true;
                }

            }
            else if (System.Text.Encoding.Unicode == encoding || System.Text.Encoding.UTF8 == encoding)
            {
                // These six adjoining sub-ranges together cover U+E000 to U+F8FF, the Unicode
                // Private Use Area; for example U+E123 falls in the first one and returns true.
                int lbdBh = Convert.ToInt32("E000", 16);
                int lbdEh = Convert.ToInt32("E310", 16);
                if (intChinese >= lbdBh && intChinese <= lbdEh)
                {
                    return true;
                }

                int lbdBh2 = Convert.ToInt32("E311", 16);
                int lbdEh2 = Convert.ToInt32("EEB7", 16);
                if (intChinese >= lbdBh2 && intChinese <= lbdEh2)
                {
                    return true;
                }

                int lbdBh3 = Convert.ToInt32("EEB8", 16);//EEB8
                int lbdEh3 = Convert.ToInt32("F6B0", 16);//F6B0
                if (intChinese >= lbdBh3 && intChinese <= lbdEh3)
                {
                    return true;
                }

                int lbdBh4 = Convert.ToInt32("F6B1", 16);//F6B1
                int lbdEh4 = Convert.ToInt32("F848", 16);//F848
                if (intChinese >= lbdBh4 && intChinese <= lbdEh4)
                {
                    return true;
                }

                int lbdBh5 = Convert.ToInt32("F849", 16);//F849
                int lbdEh5 = Convert.ToInt32("F871", 16);//F871
                if (intChinese >= lbdBh5 && intChinese <= lbdEh5)
                {
                    return true;
                }

                int lbdBh6 = Convert.ToInt32("F872", 16);//F872
                int lbdEh6 = Convert.ToInt32("F8FF", 16);//F8FF
                if (intChinese >= lbdBh6 && intChinese <= lbdEh6)
                {
                    return true;
                }
            }


            return false;
        }

        /// <summary>
        /// 確認須輸入的漢字
        /// </summary>
        /// <param name="inChar"></param>
        /// <returns></returns>
        public static bool CheckChineseString(string inChar)
        {
            // True only when the first character lies in U+4E00 to U+9FFF, the CJK Unified
            // Ideographs block.
            int intChinese = 0;
            // 4E00-9FFF 4e00-9fff
            //處理中文的碼值範圍
            int BeginIndexHex = Convert.ToInt32("4e00", 16);
            int EndIndexHex = Convert.ToInt32("9fff", 16);
            intChinese = Char.ConvertToUtf32(inChar, 0);

            if (intChinese >= BeginIndexHex && intChinese <= EndIndexHex)
            {
                return true;
            }


            return false;
        }


        /// <summary>
        /// 取得檔案編碼
        /// </summary>
        /// <param name="filePah"></param>
        /// <returns></returns>
        public static System.Text.Encoding GetEncodeType(string filePah)
        {
            // A missing file, or one shorter than two bytes, falls back to Encoding.Default.
            if (!System.IO.File.Exists(filePah))
            {
                return System.Text.Encoding.Default;
            }
            // The whole file is read into memory although only the first bytes are inspected.
            byte[] bBytes = System.IO.File.ReadAllBytes(filePah);
            if (bBytes.Length <= 1)
            {
                return System.Text.Encoding.Default;
            }
            // FF FE is the UTF-16 little-endian byte order mark, and FE FF the big-endian one.
            if (Convert.ToInt16(bBytes[0]) == 255 && Convert.ToInt16(bBytes[1]) == 254)
            {
                return System.Text.Encoding.Unicode;
            }
            else if (Convert.ToInt16(bBytes[0]) == 254 && Convert.ToInt16(bBytes[1]) == 255)
            {
                return System.Text.Encoding.BigEndianUnicode;
            }
            else if (Convert.ToInt16(bBytes[0]) == 239 && Convert.ToInt16(bBytes[1]) == 187 && Convert.ToInt16(bBytes[2]) == 191)
            {
                return System.Text.Encoding.UTF8;
            }
            // 2014/01/17 程式補大五碼檔案。
            else if (Convert.ToInt16(bBytes[0]) == 173 && Convert.ToInt16(bBytes[1]) == 74)
            {
                // Code page 950 is chosen only when the file starts with exactly these two byte
                // values; any other start falls through to Default.
                return System.Text.Encoding.GetEncoding(950);
            }

            return System.Text.Encoding.Default;
        }



        /// <summary>
        /// 轉換成是16進制的BIG5碼值
        /// </summary>
        /// <param name="strInput">字串輸入</param>
        /// <returns>BIG5 HEX</returns>
        public static string ToBIG5ByteCode16(string strInput)
        {
            string data = strInput;
            string strVal = "";

            // Characters that code page 950 cannot encode become its fallback byte.
            byte[] bytesInput = System.Text.Encoding.GetEncoding(950).GetBytes(data);//將字串轉換成 BIG5 byte陣列--

            // Two uppercase hex digits per byte, with no separators: bytes 0xAE, 0x00 give "AE00".
            strVal = ToHexString(bytesInput);//16進制大寫文字
            return strVal.Trim();
        }

        public static string ToHexString(byte[] bytes) // 0xae00cf => "AE00CF "
        {
            string hexString = string.Empty;
            if (bytes != null)
            {
                System.Text.StringBuilder strB = new System.Text.StringBuilder();
                for (int i = 0; i < bytes.Length; i++)
                {
                    strB.Append(bytes[i].ToString("X2"));
                }
                hexString = strB.ToString();
            }
            return hexString;
        }

        /// <summary>
        /// se16進位轉BIG5的值爸bytes丁進去
        /// </summary>
        /// <param name="hex"></param>
        /// <returns></returns>
        private static byte HexToByte(string hex)
        {
            // Accepts one or two hex characters only; anything else throws ArgumentException
            // before parsing.
            if (hex.Length > 2 || hex.Length <= 0)
            {
                throw new ArgumentException("hex must be 1 or 2 characters in length");
            }
            byte newByte = byte.Parse(hex, System.Globalization.NumberStyles.HexNumber);
            return newByte;
        }

        /// <summary>
        /// BIG5 編碼轉字元
        /// </summary>
        /// <param name="strInput">BIG5碼</param>
        /// <returns>return 字串</returns>
        public static string BIG5ByteCodeToString(string strInput)
        {
            if (strInput.Length > 0)
            {
                string data = strInput;
                // The byte count is half the trimmed length, and an odd trailing character is
                // ignored. Pairs are read from the start of the untrimmed input.
                int intTotalChars = data.Trim().Length / 2;
                byte[] bytes = new byte[intTotalChars];

                string strHexInReverse = "0123456789ABCDEF";

                int intStrPos = 0;
                for (int i = 0; i < bytes.Length; i++)
                {
                    //只取兩個字元，ex：B0，7B
                    string strSingleChar = data.Substring(intStrPos, 2);
                    //2進位轉10進位
                    int intSingleChar = strHexInReverse.IndexOf(strSingleChar.Substring(0, 1)) * 16 + strHexInReverse.IndexOf(strSingleChar.Substring(1, 1));
                    // Each pair is looked up in an uppercase-only table. "B0" gives 11*16 + 0 =
                    // 176 and "7B" gives 7*16 + 11 = 123. A lowercase or non-hex digit gives -1,
                    // so the value can go negative, and Convert.ToByte then throws.
                    bytes[i] = Convert.ToByte(intSingleChar);
                    intStrPos = intStrPos + 2;
                }
                // The bytes are decoded as code page 950; input of length zero returns "" without
                // decoding.
                return System.Text.Encoding.GetEncoding(950).GetString(bytes);
            }

            return "";

        }

        /// <summary>
        /// UNICODE編碼轉字元
        /// </summary>
        /// <param name="strInput">UNICODE碼</param>
        /// <returns>return 字串</returns>
        public static string UNIByteCodeToString(string strInput)
        {
            if (strInput.Length > 0)
            {
                string data = strInput;
                // Same hex parsing as BIG5ByteCodeToString, but decoded as UTF-16 little-endian,
                // so each character needs four digits low byte first: "4100" gives 'A'.
                int intTotalChars = data.Trim().Length / 2;
                byte[] bytes = new byte[intTotalChars];

                string strHexInReverse = "0123456789ABCDEF";

                int intStrPos = 0;
                for (int i = 0; i < bytes.Length; i++)
                {
                    //只取兩個字元，ex：B0，7B
                    string strSingleChar = data.Substring(intStrPos, 2);
                    //2進位轉10進位
                    int intSingleChar = strHexInReverse.IndexOf(strSingleChar.Substring(0, 1)) * 16 + strHexInReverse.IndexOf(strSingleChar.Substring(1, 1));
                    bytes[i] = Convert.ToByte(intSingleChar);
                    intStrPos = intStrPos + 2;
                }
                return System.Text.Encoding.Unicode.GetString(bytes);
            }

            return "";

        }

    }
}
