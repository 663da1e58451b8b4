/*
 * Static helpers shared by the address-book forms: an OleDb connection to an Access database, CSV
 * import through the text driver and CSV export, full-width and half-width character conversion,
 * and checksum checks for Taiwan ID, resident and business numbers. It also validates Taiwan
 * addresses against their zip codes and moves and renumbers DataGridView rows. _Conn is one static
 * connection shared across calls, and GetConnection sets its string only while it is closed, so
 * CloseConnection must run before switching databases. AreaZipcode is a static cache that the
 * first address check fills from a mapping file. A nested header cell draws a checkbox in a column
 * header and raises its click event through the delegate and args type.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.IO;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Book.Lib
{
    public class Lib1
    {

        /// <summary>
        /// One connection for the whole process; GetConnection opens it, CloseConnection closes it,
        /// and its connection string can only change while it is closed.
        /// </summary>
        public static OleDbConnection _Conn = new OleDbConnection();

        private OleDbCommand _SqlComm = new OleDbCommand();

        public static string ADDRESSBOOK;

        /// <summary>
        /// The code appends "DB\\" straight onto this value, so it relies on the base directory
        /// ending in a path separator.
        /// </summary>
        public static string appDir = AppDomain.CurrentDomain.BaseDirectory;

        public static string txtPathfile; // 檔案的路徑參數

        /// <summary>
        /// Maps an address prefix ending in a district character (key) to its zip code (value);
        /// LoadZipCode fills it once and it is kept for the life of the process.
        /// </summary>
        public static SortedList<string, string> AreaZipcode = new SortedList<string, string>();
        #region 公用 common



        /// <summary>
        /// 建立資料連線
        /// 2016/11/30 與通訊孩資料庫同一Connection
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static OleDbConnection GetConnection(string book, string path)
        {
            string constr = null;
            // A null or empty selector falls back to "1", the Book.mdb database.
            if (book == null || book.Equals(""))
            {
                book = "1";
            }


            // "0" opens the database at path; any other number opens Book.mdb in the DB folder
            // under appDir, and a non-numeric selector makes Convert.ToInt32 throw
            // FormatException.
            if (Convert.ToInt32(book) == 0)
            {
                constr = "{0};Data Source=" + path;
            }
            else
            {
                //開啟通訊錄資料庫
                string DBPath = System.IO.Path.Combine(Lib1.appDir + "DB\\", "Book.mdb");

                if (!System.IO.File.Exists(DBPath))
                {
                    constr = "{0};Data Source=" + DBPath;
                }
                else
                {
                    constr = "{0};Data Source=" + Lib1.appDir + "DB\\book.mdb";
                }
            }

            // The {0} placeholder gets the provider by process bitness: IntPtr.Size is 8 in a
            // 64-bit process, which uses ACE 12.0, and a 32-bit process uses Jet 4.0.
            if (System.IntPtr.Size == 8)
            {
                // 64-bit 
                constr = System.String.Format(constr, "Provider=Microsoft.ACE.OLEDB.12.0");
            }
            else
            {
                // 32-bit 
                constr = System.String.Format(constr, "Provider=Microsoft.Jet.OLEDB.4.0");
            }

            // The string is set and the connection opened only when it is closed; if it is already
            // open it is returned as is, even when book or path name another database.
            if (_Conn.State == ConnectionState.Closed)
            {
                _Conn.ConnectionString = constr;
                _Conn.Open();
            }
            return _Conn;
        }
        /// <summary>
        /// 關閉資料庫聯機,避免此檔案與ADDRESSBOOK用到相同connection
        /// </summary>
        /// <returns></returns>
        public static OleDbConnection CloseConnection()
        {
            // Closing only an open connection makes repeated calls harmless, and the same object
            // is returned so GetConnection can reopen it later.
            if (_Conn.State == ConnectionState.Open)
            {
                _Conn.Close();
            }
            return _Conn;
        }
        /// <summary>
        /// 全形轉換為半形
        /// </summary>
        /// <param name="data">全形字串</param>
        /// <returns>半形字串</returns>
        public static string ToNchr(string data)
        {
            string str = string.Empty;
            // Full-width square brackets become ASCII brackets before the per-character pass.
            data = data.Replace("〔", "[").Replace("〕", "]").Replace("'", "'");
            int intAscii = 0;

            char[] ar = data.ToCharArray();

            foreach (char a in ar)
            {
                intAscii = Convert.ToInt32(a);
                // 12288 is U+3000, the ideographic space, which becomes an ASCII space.
                if (intAscii == 12288)
                {
                    // 轉換空白字
                    str += Convert.ToChar(32);
                }
                else if ((intAscii > 65280) & (intAscii < 65375))
                {
                    intAscii = intAscii - 65248;
                    str += Convert.ToChar(intAscii);
                }
                else
                {
                    // 其他字串不轉
                    str += Convert.ToChar(intAscii);
                }
            }

            return str.ToString();
        }
        /// <summary>
        /// 半形轉換為全形
        /// </summary>
        /// <param name="data">半形字串</param>
        /// <returns>全形字串</returns>
        public static string ToWchr(string data)
        {
            string str = string.Empty;
            int intAscii = 0;
            char[] ar = data.ToCharArray();

            foreach (char a in ar)
            {
                intAscii = Convert.ToInt32(a);
                // The ASCII space maps to the ideographic space 12288 rather than to 32 + 65248.
                if (intAscii == 32)
                {
                    // 轉換空白字
                    str += Convert.ToChar(12288);
                }
                else if (intAscii < 127)
                {
                    intAscii = intAscii + 65248;
                    str += Convert.ToChar(intAscii);
                }
                else
                {
                    // 其他字串不轉
                    str += Convert.ToChar(intAscii);
                }
            }
            return str.ToString();
        }

        /// <summary>
        /// 檢查字串型態一般字
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static bool chkHalfType(string str)
        {
            //回傳布林值
            if (str.Length == Encoding.Default.GetBytes(str).Length)
            {
                // True when each character takes one byte in Encoding.Default, so the char count
                // equals the byte count. "ab" gives 2 and 2, a CJK character needs more than one
                // byte and gives false, and an empty string gives 0 = 0, which is true.
                return true;
            }
            return false;
        }
        /// <summary>
        /// 通訊錄上移
        /// </summary>
        /// <param name="DGV"></param>
        public static void btnUp(DataGridView DGV)
        {
            DataGridView dgv = DGV;

            int cnt = dgv.Rows.Count;

            // SelectedCells[0] must exist, since the indexer throws when nothing is selected; the
            // row of the first selected cell is the one that moves.
            int rowidx = dgv.SelectedCells[0].OwningRow.Index;

            // The top row cannot move up.
            if (rowidx == 0) return;

            int celidx = dgv.SelectedCells[0].OwningColumn.Index;
            DataGridViewRowCollection rws = dgv.Rows;
            DataGridViewRow r = rws[rowidx];
            // The row is taken out and put back one index lower, so row 3 goes to index 2 and the
            // old row 2 shifts to 3; Rows.Remove and Insert work only on a grid without a
            // DataSource.
            rws.Remove(r);
            rws.Insert(rowidx - 1, r);
            // The selection is reset to the same column of the moved row, so the next click moves
            // the same row again.
            dgv.ClearSelection();
            dgv.Rows[rowidx - 1].Cells[celidx].Selected = true;

        }

        /// <summary>
        /// 通訊錄下移
        /// </summary>
        /// <param name="DGV"></param>
        public static void btnDown(DataGridView DGV)
        {
            DataGridView dgv = DGV;

            int cnt = dgv.Rows.Count;

            int rowidx = dgv.SelectedCells[0].OwningRow.Index;

            // The last row, index cnt − 1, cannot move down.
            if (rowidx == (cnt - 1)) return;

            int celidx = dgv.SelectedCells[0].OwningColumn.Index;
            DataGridViewRowCollection rws = dgv.Rows;
            DataGridViewRow r = rws[rowidx];
            rws.Remove(r);
            // This mirrors btnUp: the row goes back in at rowidx + 1 and the selection follows it
            // in the same column.
            rws.Insert(rowidx + 1, r);
            dgv.ClearSelection();
            dgv.Rows[rowidx + 1].Cells[celidx].Selected = true;
        }

        public static void updateSeq(DataGridView DGV)
        {
            int cnt = 1;
            // Rows are numbered from 1 and the numbers are stored as text, so three rows get "1",
            // "2", "3"; the grid's Name picks the target column, and a grid with any other name is
            // left unchanged.
            if (DGV.Name == "dataGridView4")
            {
                foreach (DataGridViewRow item in DGV.Rows)
                {

                    item.Cells["seq"].Value = cnt.ToString();
                    cnt++;
                }
            }
            else if (DGV.Name == "dataGridView5")
            {
                foreach (DataGridViewRow item in DGV.Rows)
                {
                    item.Cells["seq2"].Value = cnt.ToString();
                    cnt++;

                }
            }
            else if (DGV.Name == "dataGridView6")
            {
                foreach (DataGridViewRow item in DGV.Rows)
                {
                    item.Cells["seq5"].Value = cnt.ToString();
                    cnt++;
                }
            }

        }
        /// <summary>
        /// 將類別代碼轉為統一對應的識別碼
        /// </summary>
        /// <param name="kind">類別代碼</param>
        /// <returns></returns>
        public static string TransKind(string kind)
        {
            string str = kind;
            // Kinds 1/4/7 fold to "1", 2/5/8 to "2" and 3/6/9 to "3", so "5" becomes "2"; any
            // other value, including "0" or null, comes back unchanged.
            if (kind=="1"|| kind == "4" || kind == "7")
            {
                str = "1";
            }
            else if (kind == "2"|| kind == "5" || kind == "8")
            {
                str = "2";
            }
            else if (kind == "3" || kind == "6" || kind == "9")
            {
                str = "3";
            }
            return str;
        }
        /// <summary>
        /// 讀取 CSV 檔案
        /// </summary>
        /// <param name="strFilePath">檔案路徑</param>
        /// <param name="strFileName">檔案名稱</param>
        /// <returns></returns>
        public static DataTable ReadCSVFile(string strFilePath, string strFileName, string opp)
        {
            Encoding enc = new UnicodeEncoding();

            // The text driver opens the folder as its data source and the file as a table, so
            // strFilePath must be the folder alone.
            string strPath = strFilePath + '\\' + strFileName;
            enc.GetBytes(strPath);

            OleDbConnection oleConnection = new OleDbConnection();
            string conn = "";
            // "BIG5" leaves the character set to the driver default, and any other value adds
            // CharacterSet=65001, the UTF-8 code page. HDR=No makes the first line data, and the
            // driver names the columns F1, F2 and so on.
            if (opp == "BIG5")
            {
                conn = "{0};Data Source={1}; Extended Properties=\"text;HDR=No;FMT=Delimited\";";
            }
            else
            {
                conn = "{0};Data Source={1}; Extended Properties=\"text;CharacterSet=65001;HDR=No;FMT=Delimited\";";
            }

            // This uses the same bitness choice as GetConnection: ACE 12.0 for a 64-bit process
            // and Jet 4.0 for a 32-bit one.
            if (System.IntPtr.Size == 8)
            {
                // 64-bit 
                conn = System.String.Format(conn, "Provider=Microsoft.ACE.OLEDB.12.0", strFilePath);
            }
            else
            {
                // 32-bit 
                conn = System.String.Format(conn, "Provider=Microsoft.Jet.OLEDB.4.0", strFilePath);
            }



            oleConnection.ConnectionString = conn;
            oleConnection.Open();
            // Square brackets let a file name with a dot or spaces parse as one table name.
            OleDbCommand oleCommand = new OleDbCommand("SELECT * FROM [" + strFileName + "]", oleConnection);
            OleDbDataAdapter oleAdapter = new OleDbDataAdapter(oleCommand);
            DataTable dtbl = new DataTable();
            FileInfo fInfo = new FileInfo(Path.Combine(strFilePath, strFileName));
            // A zero-byte file gives back an empty table with no columns, and Fill never runs.
            if (fInfo.Length == 0)
            {
                return dtbl;
            }
            oleAdapter.Fill(dtbl);
            return dtbl;
        }
        /// <summary>
        /// 建立CSV檔案
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="strFilePath"></param>
        /// <param name="type"></param>
        public static void CreateCSVFile(DataTable dt, string strFilePath, string type)
        {
            UTF8Encoding encoding = new UTF8Encoding();
            // The file is opened in append mode, so each call adds lines to an existing file; new
            // UTF8Encoding() writes no byte order mark.
            StreamWriter myFile = new StreamWriter(strFilePath, true,encoding);

            int columnCount = dt.Columns.Count;

            foreach (DataRow row in dt.Rows)
            {
                // Column 0's own value is never written: if it is not DBNull the type string takes
                // its place, and if it is DBNull the line starts with column 1's comma. For
                // example, the row ("x","A","B") with type "T" gives T,"A","B", and a DBNull first
                // column gives ,"A","B".
                if ((dt.Columns.Count > 0) && (!Convert.IsDBNull(row[0])))
                {
                    myFile.Write(type); //addtype
                }

                for (int i = 1; i < columnCount; i++)
                {
                    // Each later column is written as a comma and the value in double quotes;
                    // DBNull converts to an empty string and gives "".
                    myFile.Write(",\"" + Convert.ToString(row[i]) + "\"");
                }
                // The record ends with the writer's NewLine, which is CR LF by default.
                myFile.Write(myFile.NewLine);
            }
            myFile.Close();
        }
        /// <summary>
        /// 身分證檢查函數
        /// </summary>
        /// <param name="arg_Identify"></param>
        /// <returns></returns>
        public static bool isIdentificationId(string arg_Identify)
        {
            bool isCorrect = false;
            // Only a 10-character string can pass, and upper-casing lets a lower-case first letter
            // pass too.
            if (arg_Identify.Length == 10)
            {
                arg_Identify = arg_Identify.ToUpper();
                // The first character must be A–Z, which keeps the key index in 0–25.
                if ((arg_Identify[0] >= 'A') && (arg_Identify[0] <= 'Z'))
                {

                    int[] key = new int[] {
                        10,11,12,13,14,15,16,17,                // A ~ H    
				       34,18,19,20,21,22,35,23,24,25,           // I ~ R
				       26,27,28,29,32,30,31,33                  // S ~ Z
			        };

                    int[] AryIdentify = new int[11];
                    // The letter's two-digit code is split: the tens go to AryIdentify[0] with
                    // weight 1 and start the sum, and the units go to AryIdentify[1]. For example
                    // 'A' has key 10, giving tens 1 and units 0.
                    AryIdentify[1] = key[arg_Identify[0] - 'A'] % 10;
                    int result = AryIdentify[0] = key[arg_Identify[0] - 'A'] / 10;

                    // Characters 2–10 are stored one step ahead of the sum, so the letter's units
                    // digit gets weight 9 and characters 2–9 get weights 8 down to 1; the tenth
                    // character, AryIdentify[10], is used only in the final check.
                    for (int i = 1; i <= 9; i++)
                    {
                        AryIdentify[i + 1] = arg_Identify[i] - '0';
                        result += AryIdentify[i] * (10 - i);
                    }

                    // The ID is valid when the last digit brings the weighted sum to a multiple of
                    // 10; for example, a result of 137 with last digit 3 gives (7 + 3) % 10 = 0.
                    if (((result % 10) + AryIdentify[10]) % 10 == 0)
                    {
                        isCorrect = true;
                    }
                }
            }

            return isCorrect;
        }

        /// <summary>
        /// [外僑統一證號檢查]
        /// 第1碼為英文字母。
        /// 第2碼為 A、B、C、D(舊式)或 8、9(新式)。
        /// 第3碼至第10碼為數字，第10碼為檢查碼。
        /// </summary>
        /// <param name="aId">統一證號</param>
        /// <returns></returns>
        public static bool isValidStayId(string aId)
        {
            // Null gives false instead of throwing.
            if (null == aId)
            {
                return false;
            }

            aId = aId.ToUpper();

            // The pattern is an upper-case letter, then A–D, 8 or 9, then exactly eight digits,
            // ten characters in all.
            Regex isValidStayId = new Regex(@"^([A-Z])(A|B|C|D|8|9)(\d{8})$");
            Match gc = isValidStayId.Match(aId);

            if (gc.Success != true)
            {
                return false;
            }
            // A second character of A–D uses the old check on the whole ID; 8 or 9 uses the new
            // check, given the letter and the nine characters after it.
            if ("ABCD".IndexOf(gc.Groups[2].Value) >= 0)
            {

                return CheckOldResidentID(aId);
            }
            else
            {
                return CheckNewResidentID(gc.Groups[1].Value, gc.Groups[2].Value
                    + gc.Groups[3].Value);
            }

        }

        /// <summary>
        /// The first two characters are scored through tables indexed by each character's position
        /// in newLocal_Id, and characters 3–9 are weighted 7 down to 1. The check digit is (10 −
        /// total % 10) % 10 and must equal the tenth digit, so a total of 43 needs 7 and a total of
        /// 50 needs 0.
        /// </summary>
        private static bool CheckOldResidentID(string aId)
        {
            char[] newLocal_Id = new char[] { 'A', 'B', 'C', 'D', 'E', 'F',
                                'G', 'H', 'I', 'J', 'K', 'L', 
                                'M', 'N', 'O', 'P', 'Q', 'R', 
                                'S', 'T', 'U', 'V', 'W', 'X', 
                                'Y', 'Z', '8', '9' };

            int[] newFirstNumberic = new int[] {         01,   10,  9,  8,  7,
                                            6,    5,  4,  9,  3,  2,  2, 11,
                                            10,  8,  9,  8,  7,  6,  5,  4, 
                                            3,   11,  3, 12,  10 };

            int[] newSecondNumberic = new int[] {   0,  8,  6,  4,  2,  0,  
                                        8,  6,  2,  4,  2,  0, 
                                        8,  6,  0,  4,  2,  0,
                                        8,  6,  4,  2,  6,  0, 
                                        8,  4,  4,  2, };

            aId = aId.ToUpper();
            char[] chars = aId.ToCharArray();

            int newTotal = 0;
            newTotal = 0;
            // The regex limits the first character to A–Z (index 0–25, inside newFirstNumberic's
            // 26 entries) and the second to A–D.
            newTotal += newFirstNumberic[System.Array.IndexOf(newLocal_Id, chars[0])];
            newTotal += newSecondNumberic[System.Array.IndexOf(newLocal_Id, chars[1])];

            // i walks string positions 2–8 while j counts the weights down from 7 to 1.
            for (int i = 2, j = 7; i < 9; i++, j--)
            {
                Int16 ckCode = Convert.ToInt16(char.GetNumericValue(chars[i]));
                newTotal += (Convert.ToInt16(char.GetNumericValue(chars[i])) * j);
            }

            newTotal = (10 - newTotal % 10) % 10;
            return (newTotal == Convert.ToInt16(char.GetNumericValue(chars[9])));
        }

        private static bool CheckNewResidentID(String firstLetter,
                                        String num)
        {

            // The index in this string, plus 10, gives each letter's number, and the order is not
            // alphabetical: 'A' gives 10, 'I' gives 34 and 'O' gives 35.
            string code = "ABCDEFGHJKLMNPQRSTUVXYWZIO";

            // The letter's two-digit number goes in front of the nine remaining characters, making
            // an 11-digit string.
            String in2 = String.Concat((code.IndexOf(firstLetter) + 10), num);

            var newCode = in2.ToCharArray()
                            .Select(c => Convert.ToInt32(c.ToString()))
                            .ToArray();

            // The tens digit of the letter number has weight 1 and is added whole.
            int chkNum = newCode[0];

            int[] multiplier = new int[] { 9, 8, 7, 6, 5, 4, 3, 2, 1, 1 };
            for (int i = 0; i < multiplier.Length; i++)
            {
                // Because * binds tighter than %, only the units digit of each product is added;
                // for example 9 × 7 = 63 adds 3. The weights 9 to 2, 1, 1 cover digits 1–10 of the
                // string, and the last of these is the check digit.
                chkNum += multiplier[i] * newCode[i + 1] % 10;
            }

            // The ID is valid when the sum is a multiple of 10.
            return (chkNum % 10) == 0;
        }

        /// <summary>
        /// 商業統一編號
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public static bool COIDCHECK(string ID)
        {
            // These three fixed ten-character values are accepted before any length or digit
            // check.
            if (ID == "C999999999" || ID == "P999999999" || ID == "S999999999")
            {
                return true;
            }

            if (ID.Length != 8)
            {
                return false;
            }

            int I;

            // All eight characters must be digits.
            for (I = 0; I <= 7; I++)
            {
                if (!Char.IsDigit(Convert.ToChar(ID.Substring(I, 1))))
                {
                    return false;
                }
            }

            // The weights are 1,2,1,2,1,2,4,1: D2, D4 and D6 are doubled and D7 is multiplied by
            // 4.
            int D1 = Convert.ToInt32(ID.Substring(0, 1));
            int D2 = Convert.ToInt32(ID.Substring(1, 1)); D2 = D2 * 2;
            int D3 = Convert.ToInt32(ID.Substring(2, 1));
            int D4 = Convert.ToInt32(ID.Substring(3, 1)); D4 = D4 * 2;
            int D5 = Convert.ToInt32(ID.Substring(4, 1));
            int D6 = Convert.ToInt32(ID.Substring(5, 1)); D6 = D6 * 2;
            int D7 = Convert.ToInt32(ID.Substring(6, 1)); D7 = D7 * 4;
            int D7b = 0;
            int D8 = Convert.ToInt32(ID.Substring(7, 1));

            // A product above 9 is replaced by the sum of its two digits, so 8 × 2 = 16 becomes 1
            // + 6 = 7.
            if (D2 > 9)
            {
                D2 = Convert.ToInt32(D2.ToString().Substring(0, 1)) + Convert.ToInt32(D2.ToString().Substring(1, 1));
            }
            if (D4 > 9)
            {
                D4 = Convert.ToInt32(D4.ToString().Substring(0, 1)) + Convert.ToInt32(D4.ToString().Substring(1, 1));
            }
            if (D6 > 9)
            {
                D6 = Convert.ToInt32(D6.ToString().Substring(0, 1)) + Convert.ToInt32(D6.ToString().Substring(1, 1));
            }
            // D7 is at most 36, whose digit sum is 9. Only a seventh digit of 7 gives 28, then 2 +
            // 8 = 10, which is split again into D7 = 1 and D7b = 0.
            if (D7 > 9)
            {
                D7 = Convert.ToInt32(D7.ToString().Substring(0, 1)) + Convert.ToInt32(D7.ToString().Substring(1, 1));
                if (D7 > 9)
                {
                    string D7s = D7.ToString();
                    D7 = Convert.ToInt32(D7s.Substring(0, 1));
                    D7b = Convert.ToInt32(D7s.Substring(1, 1));
                }
            }
            // The number passes when the sum with D7, or the sum with D7b in its place, is a
            // multiple of 5; with a seventh digit of 7 both 1 and 0 are tried.
            if (((D1 + D2 + D3 + D4 + D5 + D6 + D7 + D8) % 5 == 0) || ((D1 + D2 + D3 + D4 + D5 + D6 + D7b + D8) % 5 == 0))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// 依第一欄的類別,於第二欄填入同類別內的序號
        /// </summary>
        /// <param name="DGV"></param>
        public static void updateSeqByType(DataGridView DGV)
        {
            // cnt is the current row's index, so each row is compared only with the rows above it;
            // types A, B, A, A in column 0 get 1, 1, 2, 3 in column 1. Every row needs a non-null
            // column-0 value, or ToString throws.
            int cnt = 0;
            int cnt2 = 0;
            foreach (DataGridViewRow item in DGV.Rows)
            {
                cnt2 = getCountByType(DGV, cnt, item.Cells[0].Value.ToString());
                item.Cells[1].Value = Convert.ToString(cnt2 + 1);
                cnt++;
            }
        }
        /// <summary>
        /// 取得相同CKIND的數量
        /// </summary>
        /// <param name="DGV"></param>
        /// <param name="RowCount">目前Index</param>
        /// <returns></returns>
        public static int getCountByType(DataGridView DGV, int RowCount, string TYPE)
        {
            int Count = 0;

            // Matches are counted among rows 0 to RowCount − 1, leaving out the row at RowCount
            // itself; a RowCount of 0 gives 0.
            for (int i = 0; i < RowCount; i++)
            {
                if (DGV.Rows[i].Cells[0].Value.ToString() == TYPE)
                {
                    Count++;
                }
            }
            return Count;
        }
        /// <summary>
        /// 返回中文種類
        /// </summary>
        /// <param name="kind"></param>
        /// <returns></returns>
        public static string TransKindName(string kind)
        {
            string str = string.Empty;
            // Returns the Chinese label for kinds "1" to "3" (natural person; legal person such as
            // a company, agency or school; firm, shop, factory or unincorporated group). Any other
            // kind, including the raw kinds 4–9 that TransKind would fold, gives an empty string.
            if (kind=="1")
            {
                str = "自然人";
            }
            else if (kind == "2")
            {
                str = "法人公司機關學校";
            }
            else if (kind == "3")
            {
                str = "商號行號工廠非法人團體";
            }
            return str;
        }
        /// <summary>
        /// 欄位以逗號串聯
        /// </summary>
        /// <param name="array"></param>
        /// <returns></returns>
        public static string Array2Duplicatedata(string[] array)
        {
            string err = string.Empty;
            foreach (string item in array)
            {
                // Blank or whitespace-only items are skipped, but kept items are added untrimmed;
                // {"a", " ", "b"} gives "a,b", an empty array gives "", and a null item throws.
                if (item.Trim()!="")
                {
                    err += item;
                    err += ",";
                }
                
            }
            // TrimEnd removes the final separator, along with any commas that ended the last kept
            // item.
            err = err.TrimEnd(',');
            return err;
        }
        /// <summary>
        /// 台灣地址-郵遞區號檢核
        /// </summary>
        /// <param name="ZipCode"></param>
        /// <param name="TwAddress_Ori"></param>
        /// <returns></returns>
        public static string ValidTwAddressZipCode(string ZipCode, string TwAddress_Ori)
        {
            string ErrMsg = string.Empty;
            List<int> tmpList = new List<int>();
            try
            {
                // ti holds the found index for one delimiter and goes back to -1 after each;
                // maxHit stays 1, so each found index is taken as is.
                var ti = -1;
                int si = -2;
                int maxHit = 1;

                // The district part must end in one of these characters, and each one is searched
                // for separately.
                string[] delims = { "區", "鄉", "市", "鎮", "島" };
                // Only the first three characters of the zip code are compared; a shorter zip code
                // makes Substring throw, and the catch turns that into the unmapped-address
                // message.
                ZipCode = ZipCode.Substring(0, 3);

                // This check and the next three (臺 instead of 台 in 台北市, a required 號, no half- or
                // full-width spaces, no full-width digits) only add messages, and the district
                // lookup still runs after them.
                if (TwAddress_Ori.IndexOf("台北市") >= 0)
                {
                    ErrMsg = "[台北市]請改為[臺北市]。";
                }

                if (TwAddress_Ori.IndexOf("號") == -1)
                {
                    ErrMsg += "一定要出現[號]。";
                }

                if (TwAddress_Ori.Contains(" ") || TwAddress_Ori.Contains("　"))
                {
                    ErrMsg += "不可含有空白字元。";
                }

                if (TwAddress_Ori.Contains("１") || TwAddress_Ori.Contains("２") || TwAddress_Ori.Contains("３") || TwAddress_Ori.Contains("４")
                        || TwAddress_Ori.Contains("５") || TwAddress_Ori.Contains("６") || TwAddress_Ori.Contains("７") || TwAddress_Ori.Contains("８")
                        || TwAddress_Ori.Contains("９") || TwAddress_Ori.Contains("０"))
                {
                    ErrMsg += "含有全形數字,請改為半形數字。";
                }

                string rtnMsg2 = "";
                bool bIsCorrect = true;
                // An address of three characters or fewer has no room for a district after the
                // county name, so it gets the unmapped message.
                if (TwAddress_Ori.Length > 3)
                {
                    foreach (string deilm in delims)
                    {
                        // The search starts at index 3, so a 市 that ends a county or city name
                        // such as 臺北市 is not taken as the district's end; only the first hit of
                        // each delimiter is kept, and the list follows delimiter order, not
                        // position.
                        si = TwAddress_Ori.IndexOf(deilm, 3);
                        if (si != -1)
                        {
                            if (maxHit == 1)
                            {
                                ti = si;
                            }
                            else if (si < ti)
                            {
                                ti = si;
                            }
                        }

                        if (ti != -1)
                        {
                            tmpList.Add(ti);
                        }
                        ti = -1;
                    }
                    // The map is loaded here, after the delimiter scan and before the first
                    // lookup.
                    LoadZipCode();
                    if (tmpList.Count != 0)
                    {
                        if (bIsCorrect)
                        {
                            string tDest = "";
                            List<string> slist = new List<string>();
                            foreach (int i in tmpList)
                            {
                                // Each prefix runs from the start through its delimiter;
                                // "臺北市中正區重慶南路1號" has 區 at index 5 and gives "臺北市中正區".
                                tDest = TwAddress_Ori.Substring(0, i + 1);
                                slist.Add(tDest);
                            }

                            // The first prefix found in the map decides, whether the zip code
                            // matches or not, and ends the loop. A prefix missing from the map
                            // sets the unmapped message but lets the next prefix be tried, so that
                            // message stands only when no prefix is known.
                            foreach (string i in slist)
                            {
                                if (AreaZipcode.ContainsKey(i))
                                {
                                    if (AreaZipcode[i].Equals(ZipCode))
                                    {
                                        //通過
                                        rtnMsg2 = "";
                                        break;
                                    }
                                    else
                                    {
                                        rtnMsg2 = string.Format("{0}[{1}]的郵遞區號應為[{2}]。\n", ErrMsg, TwAddress_Ori, AreaZipcode[i]);
                                        break;
                                    }
                                }
                                else
                                {
                                    rtnMsg2 = string.Format("{0}[{1}]無法正確對應縣市與鄉鎮市。\n", ErrMsg, TwAddress_Ori);
                                }
                            }
                        }
                    }
                    else//釣魚台列嶼
                    {
                        // With no delimiter after the first three characters, only an address
                        // starting with 釣魚台 is checked, against the 釣魚台 map entry; other addresses
                        // get the message asking for the district. A missing map entry throws
                        // KeyNotFoundException, which the catch handles.
                        string strdiaoyu = TwAddress_Ori.Substring(0, 3);
                        if (!strdiaoyu.Equals("釣魚台"))
                        {
                            rtnMsg2 = string.Format("{0}需填寫行政區資訊", ErrMsg);
                        }
                        else
                        {
                            if (!AreaZipcode[strdiaoyu].Equals(ZipCode))
                            {
                                rtnMsg2 = string.Format("{0}[{1}]的郵遞區號應為[{2}]。\n", ErrMsg, TwAddress_Ori, AreaZipcode[strdiaoyu]);
                            }
                        }
                    }
                }
                else
                {
                    rtnMsg2 = string.Format("{0}[{1}]無法正確對應縣市與鄉鎮市。\n", ErrMsg, TwAddress_Ori);
                    bIsCorrect = false;
                }

                ErrMsg += rtnMsg2;
                bIsCorrect = true;

            }
            catch (Exception ex)
            {
                // Any exception ends the checks. The messages gathered so far are returned with an
                // unmapped-address message added.
                string ss = ex.Message;
                ErrMsg += string.Format("[{0}]無法正確對應縣市與鄉鎮市。\n", TwAddress_Ori);
            }
            // "OK" means no check added a message.
            return ErrMsg == "" ? "OK" : ErrMsg;
        }
        /// <summary>
        /// 取得郵遞區號
        /// </summary>
        private static void LoadZipCode()
        {
            // The file is read only while the cache is empty, so once any entry is loaded every
            // later call reuses the map.
            if (AreaZipcode.Count == 0)
            {
                string file = AppDomain.CurrentDomain.BaseDirectory + @"\html2xml-mapping\DV000_ZIP_CODE.txt";

                using (StreamReader reader = new StreamReader(file))
                {
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {

                        // Each line needs at least two comma-separated fields: the first, with
                        // quotes stripped, is the zip code and the second is the area key, so
                        // "A","B" stores key B with value A. A line with no comma throws
                        // IndexOutOfRangeException out of this method.
                        string a = line.Split(',')[0];
                        a = a.Replace("\"", "");
                        string b = line.Split(',')[1];
                        b = b.Replace("\"", "");

                        //存入key value
                        try
                        {
                            // SortedList.Add throws on a duplicate key; the catch swallows it, so
                            // the first line for an area wins.
                            AreaZipcode.Add(b, a);
                        }
                        catch (Exception)
                        {
                            //ZipCode Key依縣市有重複值
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 單引號處理_2016/11/26 新增
        /// </summary>
        /// <param name="DATA"></param>
        /// <returns></returns>
        public static string SingleQquotesReplace(string DATA)
        {

            // Each single quote is doubled, so O'Neil becomes O''Neil, the form a single-quoted
            // SQL literal needs.
            string strDATA = DATA.Replace("'", "''");
            return strDATA;
        }
        #endregion

        /// <summary>
        /// This header cell draws a checkbox centered in the column header and toggles it when a
        /// click lands inside the glyph. Paint records the box position and size and OnMouseClick
        /// tests against them, so clicks are ignored until the cell has been painted once.
        /// </summary>
        public class DatagridViewCheckBoxHeaderCell : DataGridViewColumnHeaderCell
        {

            /// <summary>
            /// These hold the box position in grid coordinates and its size; each Paint rewrites
            /// them for the click test.
            /// </summary>
            private Point checkBoxLocation;
            private Size checkBoxSize;
            private bool _checked = false;
            /// <summary>
            /// The cell's top-left corner in grid coordinates; OnMouseClick adds it to the
            /// cell-relative mouse position.
            /// </summary>
            Point _cellLocation = new Point();
            System.Windows.Forms.VisualStyles.CheckBoxState _cbState =
            System.Windows.Forms.VisualStyles.CheckBoxState.UncheckedNormal;
            /// <summary>
            /// Setting Checked does not repaint, so the new state shows only on the next Paint.
            /// </summary>
            public bool Checked
            {
                get { return _checked; }
                set { _checked = value; }
            }
            public event CheckBoxClickedHandler OnCheckBoxClicked;


            protected override void Paint(System.Drawing.Graphics graphics,
            System.Drawing.Rectangle clipBounds, System.Drawing.Rectangle cellBounds, int rowIndex,
            DataGridViewElementStates dataGridViewElementState, object value,
            object formattedValue, string errorText, DataGridViewCellStyle cellStyle,
            DataGridViewAdvancedBorderStyle advancedBorderStyle,
            DataGridViewPaintParts paintParts)
            {
                base.Paint(graphics, clipBounds, cellBounds, rowIndex,
                dataGridViewElementState, value, formattedValue, errorText,
                cellStyle, advancedBorderStyle, paintParts);
                Point p = new Point();
                Size s = CheckBoxRenderer.GetGlyphSize(graphics,
                System.Windows.Forms.VisualStyles.CheckBoxState.UncheckedNormal);

                // The glyph is centered with integer division: a cell at X 100, 80 pixels wide,
                // with a 13-pixel glyph gives 100 + 40 − 6 = 134.
                p.X = cellBounds.Location.X +(cellBounds.Width / 2) - (s.Width / 2);
                p.Y = cellBounds.Location.Y + (cellBounds.Height / 2) - (s.Height / 2);
                _cellLocation = cellBounds.Location;
                checkBoxLocation = p;
                checkBoxSize = s;
                // The drawn state follows _checked at paint time, and only the normal checked and
                // unchecked looks are used.
                if (_checked)
                    _cbState =
                    System.Windows.Forms.VisualStyles.CheckBoxState.CheckedNormal;
                else
                    _cbState =
                    System.Windows.Forms.VisualStyles.CheckBoxState.UncheckedNormal;
                CheckBoxRenderer.DrawCheckBox(graphics, checkBoxLocation, _cbState);
            }

            protected override void OnMouseClick(DataGridViewCellMouseEventArgs e)
            {
                // e.X and e.Y are relative to the cell, so adding the cell location gives grid
                // coordinates to compare with checkBoxLocation; both edges of the box count as
                // hits.
                Point p = new Point(e.X + _cellLocation.X, e.Y + _cellLocation.Y);
                if (p.X >= checkBoxLocation.X && p.X <= checkBoxLocation.X +
                checkBoxSize.Width && p.Y >= checkBoxLocation.Y
                && p.Y <= checkBoxLocation.Y + checkBoxSize.Height)
                {
                    // The state toggles on every hit, even with no handler attached.
                    _checked = !_checked;

                    // Subscribers get the new state; the cell is invalidated only in this branch,
                    // so without a handler the toggle is not shown until something else repaints
                    // the header.
                    if (OnCheckBoxClicked != null)
                    {
                        OnCheckBoxClicked(this, new DataGridViewCheckBoxHeaderCellEventArgs(_checked));
                        this.DataGridView.InvalidateCell(this);
                    }

                }
                base.OnMouseClick(e);

            }
        }
    }
}
