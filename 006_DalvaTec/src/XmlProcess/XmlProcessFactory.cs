/*
 * Chooses a processor by form name, compared case-insensitively under the current culture. The
 * three *-specification-drawings names get DrawingsXmlProcess and the three
 * *-specification-description names get DesciptionProcess. Every other name, listed or unknown,
 * gets EmptyProcess, and a null name throws.
 */
using System;

namespace DalvaTec.XmlProcess
{
    public class XmlProcessFactory
    {
        public static IXmlProcess GetXmlProcess(string xml, string name)
        {
            // Gives the same pass-through result as the final else branch.
            if (name.Equals("invention-application", StringComparison.CurrentCultureIgnoreCase))
            {
                return new EmptyProcess(xml);
            }
            else
                if (name.Equals("invention-specification-drawings", StringComparison.CurrentCultureIgnoreCase)
                || name.Equals("design-specification-drawings", StringComparison.CurrentCultureIgnoreCase)
                || name.Equals("utility-model-specification-drawings", StringComparison.CurrentCultureIgnoreCase)
                )
            {
                return new DrawingsXmlProcess(xml);
            }
            else
                if (name.Equals("invention-specification-abstract", StringComparison.CurrentCultureIgnoreCase))
            {
                return new EmptyProcess(xml);
            }
            else
                if (name.Equals("invention-specification-description", StringComparison.CurrentCultureIgnoreCase)
                || name.Equals("design-specification-description", StringComparison.CurrentCultureIgnoreCase)
                || name.Equals("utility-model-specification-description", StringComparison.CurrentCultureIgnoreCase)
                )
            {
                return new DesciptionProcess(xml);
            }
            else
                if (name.Equals("invention-specification-claims", StringComparison.CurrentCultureIgnoreCase))
            {
                return new EmptyProcess(xml);
            }
            else
            {
                return new EmptyProcess(xml);
            }
        }
    }
}
