/*
 * Data holder for one split. StartWord and EndWord are texts that bound a section of the HTML, and
 * FileName is the suffix of the output file.
 */
namespace DalvaTec
{
    public class SplitWord
    {
        public SplitWord()
        {

        }

        /// <summary>
        /// FileName stays null here; concatenating null yields an empty string, so the output name
        /// ends in "_.htm".
        /// </summary>
        public SplitWord(string startWord, string endWord)
        {
            this.startWord = startWord;
            this.endWord = endWord;
        }


        private string startWord;

        public string StartWord
        {
            get { return startWord; }
            set { startWord = value; }
        }
        private string endWord;

        public string EndWord
        {
            get { return endWord; }
            set { endWord = value; }
        }

        private string  fileName;

        public string  FileName
        {
            get { return fileName; }
            set { fileName = value; }
        }
    }
}
