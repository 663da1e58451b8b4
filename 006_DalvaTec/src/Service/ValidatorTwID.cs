/*
 * Validates identifier strings by their format and a check digit. Each public method first rejects
 * input that does not match a fixed pattern, then rebuilds a weighted digit sum and tests it
 * against the last digit or a modulus. isValidStayId picks one of two private checkers from the
 * second character, and each checker has its own letter table and weights. COIDCHECK and
 * isValidOrgId use the same eight-digit weighting; they differ in the modulus (5 or 10), and
 * COIDCHECK also accepts three fixed strings. There is no shared state, so the methods can be
 * called in any order.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace DalvaTec.Service
{
    /// <summary>
    /// Has no fields; every method is static except isValidOrgId, which therefore needs an
    /// instance.
    /// </summary>
    public class ValidatorTwID
    {
        /// <summary>
        /// 檢查身分證字號是否正確
        /// </summary>
        /// <param name="aId"></param>
        /// <returns></returns>
        public static bool isValidTwId(string aId)
        {
            // Null and empty input are rejected before the regex runs.
            if (string.IsNullOrEmpty(aId))
                return false;
            // A match means exactly ten characters: one uppercase letter, one character from the
            // class, then eight digits.
            var re = new Regex("^[A-Z]{1}[1|2|8|9]{1}[0-9]{8}$");
            if (!re.IsMatch(aId))
                return false;
            // Two-digit codes for the letters A to Z in alphabetical order; a letter is found by
            // its offset from 'A' (65), and the uppercase check above keeps that index within 0 to
            // 25.
            var s = "10 11 12 13 14 15 16 17 34 18 19 20 21 22 35 23 24 25 26 27 28 29 32 30 31 33";
            var conv = s.Split(' ');
            var c = new int[11];
            // The letter's code is split into its units digit c[1] and its tens digit c[0]; the
            // tens digit starts the sum with weight 1.
            c[1] = Int32.Parse(conv[aId[0] - 65]) % 10;
            var sum = c[0] = Int32.Parse(conv[aId[0] - 65]) / 10;
            // Each pass stores the next ID digit one slot ahead in c[i+1] but weights c[i], the
            // slot filled earlier. So the letter's units digit gets weight 9, the eight middle
            // digits get 8 down to 1, and c[10] keeps the last digit unweighted.
            for (var i = 1; i <= 9; i++)
            {
                c[i + 1] = aId[i] - '0';
                sum = sum + (c[i] * (10 - i));
            }
            // Example A123456789: tens 1, units 0, then 1..8 weighted 8..1 add 120, so sum is 121;
            // 121 % 10 = 1 and the last digit is 9, giving (1 + 9) % 10 = 0, which is valid.
            return (sum % 10 + c[10]) % 10 == 0;
        }
        /// <summary>
        /// 判斷居留證字號是否符合編碼規則
        /// 
        /// 居留證號編碼原則 :
        /// 
        /// 外字併入国字後，共 26 + 2 = 28個代码（a～z，例外 I、O）。 
        /// 从『A』～『Z』递增順序取其代號數列。 第一碼之英文字母以代號數列取個位數字置換之。跟第二碼的數, 相加取個位數。
        /// 再與第三碼～第八碼之數字，依序以數列1、9、8、7、6、5、4、3、1 乘之，其乘積（八個數字乘積）再與第九碼數字相加，其和以11減去之，個位數即為第十碼（7­3101-3­6-2011）。
        /// 1獨資2合夥3公司4腳踏車5信託
        ///         A台北市 = 10
        ///         B台中市 = 11
        ///         C基隆市 = 12
        ///         D台南市 = 13
        ///         E高雄市 = 14
        ///         F台北縣 = 15
        ///         G宜蘭縣 = 16
        ///         H桃園縣 = 17
        ///         I嘉義市 = 34
        ///         J新竹縣 = 18
        ///         K苗栗縣 = 19
        ///         L台中縣 = 20
        ///         M南投縣 = 21
        ///         N彰化縣 = 22
        ///         O新竹市 = 35
        ///         P雲林縣 = 23
        ///         Q嘉義縣 = 24
        ///         R台南縣 = 25
        ///         S高雄縣 = 26
        ///         T屏東縣 = 27
        ///         U花蓮縣 = 28
        ///         V台東縣 = 29
        ///         W金門縣 = 32
        ///         X澎湖縣 = 30
        ///         Y陽明山管理局 = 31
        ///         Z連江縣 = 33
        ///  1代表男性、2代表女性
        /// </summary>
        /// <param name="aId"></param>
        /// <returns></returns>
        public static bool isValidStayId(string aId)
        {
            
            // Only null needs an explicit check; an empty string fails the regex.
            if (aId == null)
            {
                return false;
            }
            // Group 1 is the letter, group 2 the second character (A–D or 8/9), and group 3 the
            // eight trailing digits.
            Regex re = new Regex(@"^([A-Z])(A|B|C|D|8|9)(\d{8})$");
            Match m = re.Match(aId);
            if (!m.Success)
            {
                return false;
            }
            // A second character of A–D sends the whole ID to the table-based older check. 8 or 9
            // sends the letter and the other nine characters separately to the newer check.
            if ("ABCD".IndexOf(m.Groups[2].Value) >= 0)
            {
                return CheckOldResidentID(aId);
            }
            return CheckNewResidentID(m.Groups[1].Value, m.Groups[2].Value + m.Groups[3].Value);
        }

        // 檢查舊式
        private static bool CheckOldResidentID(string aId)
        {
            // Shared position list: letters A–Z, then '8' and '9'. PN (26 entries) is indexed by
            // the position of the first letter, and P1N (28 entries) by the position of the second
            // character.
            char[] PT = "ABCDEFGHIJKLMNOPQRSTUVWXYZ89".ToCharArray();
            //-------------------------------------------//
            //字母串轉數值串
            int[] PN = { 1, 10, 9, 8, 7, 6, 5, 4, 9, 3, 2, 2, 11, 10, 8, 9, 8, 7, 6, 5, 4, 3, 11, 3, 12, 10 };//例I=9也有=2
            int[] P1N = { 0, 8, 6, 4, 2, 0, 8, 6, 2, 4, 2, 0, 8, 6, 0, 4, 2, 0, 8, 6, 4, 2, 6, 0, 8, 4, 4, 2 };//字母第二碼代號 範例 : A->0 B->8 C->6 D->4 E->2 F->0 ...
            //-------------------------------------------//
            char[] ID = aId.ToCharArray();//身分證字號切字元陣列
            int SUBD = 0;
            SUBD = 0;
            // The sum starts with the table values of the first two characters; the regex
            // guarantees both are in PT, so IndexOf never returns -1 here.
            SUBD = SUBD + PN[Array.IndexOf(PT, ID[0])]; //例如 ex :A134567891，A為1開始，以這個地方來看，此字母第1碼為10，1乘9=9，取個位數，依此類推計算，其和以10減去之，個位數即為第十碼
            SUBD = SUBD + P1N[Array.IndexOf(PT, ID[1])];//字母轉數值串
            int i;
            var c = 2;
            // Digits ID[2] to ID[8] are weighted 7 down to 1 as c walks forward while i counts
            // down.
            for (i = 7; i >= 1; i += -1)
            {
                Convert.ToInt16(char.GetNumericValue(ID[c]));
                SUBD = SUBD + Convert.ToInt16(char.GetNumericValue(ID[c])) * i;

                c++;
            }

            // Check digit is the distance to the next multiple of ten: a sum of 123 gives 7, and
            // 120 gives (10 - 0) % 10 = 0.
            SUBD = (10 - SUBD % 10) % 10;

            if (SUBD == Convert.ToInt16(char.GetNumericValue(ID[9])))
            {
                return true;
            }

            return false;
        }

        // 檢查新式
        private static bool CheckNewResidentID(string firstLetter, string num)
        {
            // Letter order used by the newer scheme; index + 10 yields codes 10 to 35, which are
            // always two digits, and every uppercase letter is present.
            string lookup = "ABCDEFGHJKLMNPQRSTUVXYWZIO";
            // Joins the two-digit letter code and the nine remaining characters, giving 11 digits.
            string id = (lookup.IndexOf(firstLetter) + 10).ToString() +  num;
            int[] arr = id.ToCharArray().Select(c => Convert.ToInt32(c.ToString())).ToArray();
            int sum = arr[0];
            // Weights 9 to 1 and then 1 apply to arr[1]..arr[10]. Because * and % bind left to
            // right, only the units digit of each product counts: a 7 weighted 8 gives 56, which
            // adds 6. arr[0], the code's tens digit, is added unweighted.
            int[] mul = { 9, 8, 7, 6, 5, 4, 3, 2, 1, 1 };
            for (int i = 0; i < mul.Length; i++)
                sum += mul[i] * arr[i + 1] % 10;

            return sum % 10 == 0;
        }

        /// <summary>
        /// 身份證/居留證 特殊字號判斷 
        /// </summary>
        /// <param name="ID">身歩驗證字號</param>
        /// <returns>True / False </returns>
        public static bool COIDCHECK(string ID)
        {
            // These three fixed values pass before any length or digit check.
            if ((ID == "C999999999") || (ID == "P999999999") || (ID == "S999999999"))
            {
                return true;
            }

            // Every other input must be exactly eight digits.
            if (ID.Length != 8)
            {
                return false;
            }

            short i = 0;
            for (i = 0; i <= 7; i++)
            {
                if (!char.IsDigit(Convert.ToChar(ID.Substring(i, 1))))
                {
                    return false;
                }
            }

            int n1 = Convert.ToInt32(ID.Substring(0, 1));
            int n2 = Convert.ToInt32(ID.Substring(1, 1));
            int n3 = Convert.ToInt32(ID.Substring(2, 1));
            int n4 = Convert.ToInt32(ID.Substring(3, 1));
            int n5 = Convert.ToInt32(ID.Substring(4, 1));
            int n6 = Convert.ToInt32(ID.Substring(5, 1));
            int n7 = Convert.ToInt32(ID.Substring(6, 1));
            int n71 = 0;
            int n8 = Convert.ToInt32(ID.Substring(7, 1));

            // Weights are 1,2,1,2,1,2,4,1; a product above 9 is replaced by the sum of its two
            // digits, so 8 × 2 = 16 becomes 7.
            n2 = n2 * 2;
            if (n2 > 9)
            {
                n2 = n2 = Convert.ToInt32(n2.ToString().Substring(0, 1)) + Convert.ToInt32(n2.ToString().Substring(1, 1));
            }

            n4 = n4 * 2;
            if (n4 > 9)
            {
                n4 = n4 = Convert.ToInt32(n4.ToString().Substring(0, 1)) + Convert.ToInt32(n4.ToString().Substring(1, 1));
            }

            n6 = n6 * 2;
            if (n6 > 9)
            {
                n6 = n6 = Convert.ToInt32(n6.ToString().Substring(0, 1)) + Convert.ToInt32(n6.ToString().Substring(1, 1));
            }

            // Only a seventh digit of 7 gives a digit sum above 9 (28 becomes 10). That 10 is
            // split into n7 = 1 and n71 = 0, and the two sums below try each.
            n7 = n7 * 4;
            if (n7 > 9)
            {
                n7 = Convert.ToInt32(n7.ToString().Substring(0, 1)) + Convert.ToInt32(n7.ToString().Substring(1, 1));
                if (n7 > 9)
                {
                    string tmps = n7.ToString();
                    n7 = Convert.ToInt32(tmps.Substring(0, 1));
                    n71 = Convert.ToInt32(tmps.Substring(1, 1));
                }
            }

            // The number is accepted if either sum is divisible by 5; & evaluates both sides.
            if (((n1 + n2 + n3 + n4 + n5 + n6 + n7 + n8) % 5 != 0) & ((n1 + n2 + n3 + n4 + n5 + n6 + n71 + n8) % 5 != 0))
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// 驗證統編是否正確
        /// </summary>
        /// <param name="aID"></param>
        /// <returns></returns>
        public bool isValidOrgId(string aID)
        {
            // Same weighting as COIDCHECK but with modulus 10. The array is 1-based for digits,
            // and n[0] is kept for the alternative seventh value.
            if (string.IsNullOrEmpty(aID))
                return false;
            var re = new Regex("^[0-9]{8}$");

            if (!re.IsMatch(aID))
                return false;

            int[] n = new int[9];
            n[0] = 0;

            for (var i = 1; i <= 8; i++)
            {
                n[i] = (aID[i - 1] - '0');
            }

            n[2] = n[2] * 2;
            if (n[2] > 9)
            {
                n[2] = ((n[2].ToString()[0] - '0') + (n[2].ToString()[1] - '0'));
            }

            n[4] = n[4] * 2;
            if (n[4] > 9)
            {
                n[4] = ((n[4].ToString()[0] - '0') + (n[4].ToString()[1] - '0'));
            }

            n[6] = n[6] * 2;
            if (n[6] > 9)
            {
                n[6] = ((n[6].ToString()[0] - '0') + (n[6].ToString()[1] - '0'));
            }

            // When the seventh digit is 7, 7 × 4 = 28 gives 10, which is split into n[7] = 1 and
            // n[0] = 0.
            n[7] = n[7] * 4;
            if (n[7] > 9)
            {
                n[7] = ((n[7].ToString()[0] - '0') + (n[7].ToString()[1] - '0'));
                if (n[7] > 9)
                {
                    string tmps = n[7].ToString();
                    n[7] = tmps[0] - '0';
                    n[0] = tmps[1] - '0';
                }
            }

            // Passes when either the sum with n[7] or the sum with n[0] in its place is a multiple
            // of 10.
            if (((n[1] + n[2] + n[3] + n[4] + n[5] + n[6] + n[7] + n[8]) % 10 != 0) & ((n[1] + n[2] + n[3] + n[4] + n[5] + n[6] + n[0] + n[8]) % 10 != 0))
            {
                return false;
            }

            return true;
        }
    }
}
