/*
 * Each check's result and detail text start as empty strings, not null, so they can be read before
 * any check fills them.
 */
namespace WIPOSequenceCheck
{
    /// <summary>
    /// 三項檢核結果(對應DGV的三列)
    /// </summary>
    public class ValidWIPOResultData
    {
        public ValidWIPOResult DataRow1 = new ValidWIPOResult();
        public ValidWIPOResult DataRow2 = new ValidWIPOResult();
        public ValidWIPOResult DataRow3 = new ValidWIPOResult();
    }
    public class ValidWIPOResult
    {
        public string ValidResult = "";
        public string ValidResultContent = "";
    }
}
