/*
 * Static flags that FooterHelper reads to choose and show page labels.
 */
namespace DalvaTec.Html2Pdf
{
    public class Global
    {
        public static bool isWordAddIn = false;
        public static bool isAddPageNum = false;
        public static bool isMsWord = false;
    }
}
