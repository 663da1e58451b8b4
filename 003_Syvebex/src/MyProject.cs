namespace Syvebex.My
{
    /// <summary>
    /// The VB My.Forms default instances: each form is made on first use and made again once it
    /// has been disposed.
    /// </summary>
    internal static class MyProject
    {
        internal static class Forms
        {
            private static global::Syvebex.DrawingHelper m_DrawingHelper;
            private static global::Syvebex.FrmAbout m_FrmAbout;

            internal static global::Syvebex.DrawingHelper DrawingHelper
            {
                get
                {
                    if (m_DrawingHelper == null || m_DrawingHelper.IsDisposed) m_DrawingHelper = new global::Syvebex.DrawingHelper();
                    return m_DrawingHelper;
                }
            }

            internal static global::Syvebex.FrmAbout FrmAbout
            {
                get
                {
                    if (m_FrmAbout == null || m_FrmAbout.IsDisposed) m_FrmAbout = new global::Syvebex.FrmAbout();
                    return m_FrmAbout;
                }
            }
        }
    }
}
