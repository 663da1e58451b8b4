/*
 * Each getter creates its form on first access and returns the same instance afterwards. Once that
 * instance is disposed, the next access creates a new one.
 */
namespace HTML2PDF.My
{
    /// <summary>
    /// The VB My.Forms default instances the HTML2PDF forms reach each other through.
    /// </summary>
    internal static class MyProject
    {
        internal static class Forms
        {
            private static Form1 m_Form1;
            private static Form2 m_Form2;

            internal static Form1 Form1
            {
                get
                {
                    if (m_Form1 == null || m_Form1.IsDisposed) m_Form1 = new Form1();
                    return m_Form1;
                }
            }

            internal static Form2 Form2
            {
                get
                {
                    if (m_Form2 == null || m_Form2.IsDisposed) m_Form2 = new Form2();
                    return m_Form2;
                }
            }
        }
    }
}
