/*
 * Holds one key and value string pair. Both are set through the two-argument constructor or later
 * through the properties, and the empty constructor leaves them null.
 */
namespace DalvaTec.Html2Pdf
{
    class Token
    {
        private string key;
        private string value;

        public Token()
        {

        }

        public Token(string key, string value)
        {
            this.key = key;
            this.value = value;
        }

        public string Key
        {
            get
            {
                return this.key;
            }

            set
            {
                this.key = value;
            }
        }

        public string Value
        {
            get
            {
                return this.value;
            }

            set
            {
                this.value = value;
            }
        }
    }
}
