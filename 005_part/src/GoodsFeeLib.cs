/*
 * Builds a fee-request XML document from a list of goods nodes, saves it next to the application,
 * passes its text to an external fee calculator, and returns the TotalAmount from the reply.
 * GetFeeResult drives the flow. CreateFeeDoc resets feeDoc to a Project root with a declaration
 * and attributes. SetCase then adds one Case element holding fixed type codes, the goods nodes and
 * empty placeholder tags. The caller's feeDoc is overwritten twice: first with the request, then
 * with the calculator's reply.
 */
using System;
using System.IO;
using System.Xml;
using DalvaTec.Service;

public class GoodsFeeLib
{
    public string GetFeeResult(ref XmlDocument feeDoc, ref XmlNodeList goodNodes)
    {
        CreateFeeDoc(ref feeDoc, ref goodNodes);
        // The request is written to fee.xml in the application base directory before calculation,
        // replacing the file from any earlier call.
        feeDoc.Save(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "fee.xml"));

        FeeCalculate.FeeCalculate.FeeCalculates p = new FeeCalculate.FeeCalculate.FeeCalculates();
        try
        {
            // feeDoc's content is replaced by the calculator's XML reply. If the reply has no
            // TotalAmount element, the lookup below gets null and throws.
            feeDoc.LoadXml(p.FeeCalc(feeDoc.OuterXml));
            feeDoc.Save(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "feeResult.xml"));
            // The descendant axis from the document node finds the first TotalAmount at any depth.
            // Its inner XML is returned as text, not parsed as a number.
            return feeDoc.SelectSingleNode("descendant::TotalAmount").InnerXml;
        }
        catch (System.Exception ex)
        {
            System.Console.Write(ex.StackTrace);
            // A bare throw rethrows with the original stack trace kept.
            throw;
        }
    }

    #region "CreateFeeDoc" 計費文件

    private void CreateFeeDoc(ref XmlDocument feeDoc, ref XmlNodeList goodNodes)
    {
        // LoadXml discards whatever the caller's document held, so a reused instance starts empty.
        feeDoc.LoadXml("<Project></Project>");
        XmlDeclaration xmldecl = feeDoc.CreateXmlDeclaration("1.0", "UTF-8", null);
        xmldecl.Encoding = "UTF-8";
        feeDoc.InsertBefore(xmldecl, feeDoc.DocumentElement);
        XMLUtil.xmlAttribute(ref feeDoc, feeDoc.SelectSingleNode("Project"), "name", "040_FeeFile");
        XMLUtil.xmlAttribute(ref feeDoc, feeDoc.SelectSingleNode("Project"), "DocumentNo", "");
        SetCase(ref feeDoc, ref goodNodes);
        XMLUtil.tagVal(ref feeDoc, feeDoc.SelectSingleNode("Project"), "TotalAmount", "");
    }

    private void SetCase(ref XmlDocument feeDoc, ref XmlNodeList goodNodes)
    {
        var oParentNode = feeDoc.SelectSingleNode("Project");
        XMLUtil.tagVal(ref feeDoc, oParentNode, "Case", "");

        // Index 0 is the Case element just added, the only one, because the document was reset.
        oParentNode = oParentNode.SelectNodes("Case")[0];
        XMLUtil.xmlAttribute(ref feeDoc, oParentNode, "CaseNo", "");
        XMLUtil.tagVal(ref feeDoc, oParentNode, "FeeType", "T");
        XMLUtil.tagVal(ref feeDoc, oParentNode, "CaseType", "0001");
        XMLUtil.tagVal(ref feeDoc, oParentNode, "TradeType", "T");

        bool isUseDefine = false;

        foreach (XmlNode oMyXmlNodeTemp in goodNodes)
        {
            // Nodes from another document are deep-copied with ImportNode before appending. Nodes
            // already owned by feeDoc are moved instead.
            oParentNode.AppendChild(oMyXmlNodeTemp.OwnerDocument == feeDoc ? oMyXmlNodeTemp : feeDoc.ImportNode(oMyXmlNodeTemp, true));

            // Every goods node needs an IsUserDefine child. The lower-cased comparison accepts
            // "True" or "TRUE", and one such item marks the whole case.
            if (oMyXmlNodeTemp.SelectSingleNode("IsUserDefine").InnerText.ToLower().Equals("true"))
            {
                isUseDefine = true;
            }
        }
        XMLUtil.tagVal(ref feeDoc, oParentNode, "Installment", "");
        XMLUtil.tagVal(ref feeDoc, oParentNode, "CaseCause", "");
        XMLUtil.tagVal(ref feeDoc, oParentNode, "SplitCount", "");
        XMLUtil.tagVal(ref feeDoc, oParentNode, "PageCount", "");
        XMLUtil.tagVal(ref feeDoc, oParentNode, "ItemCount", "");
        XMLUtil.tagVal(ref feeDoc, oParentNode, "Year", "");
        XMLUtil.tagVal(ref feeDoc, oParentNode, "PayDate", "");
        XMLUtil.tagVal(ref feeDoc, oParentNode, "TranslateExemption", "");
        XMLUtil.tagVal(ref feeDoc, oParentNode, "IdentityExemption", "");

        int oReceiveTypeExemption = 1;
        switch (oReceiveTypeExemption)
        {
            case 1:
                if (isUseDefine)
                {
                    XMLUtil.tagVal(ref feeDoc, oParentNode, "UserDefine", "True");
                }
                else
                {
                    XMLUtil.tagVal(ref feeDoc, oParentNode, "UserDefine", "False");
                }
                break;
            default:
                break;
        }

        XMLUtil.tagVal(ref feeDoc, oParentNode, "ReceiveTypeExemption", oReceiveTypeExemption.ToString());
        XMLUtil.tagVal(ref feeDoc, oParentNode, "CaseFee", "");
        XMLUtil.tagVal(ref feeDoc, oParentNode, "CaseAmount", "");

        // ExemptionFee goes inside IdentityExemption rather than directly under Case.
        oParentNode = oParentNode.SelectSingleNode("IdentityExemption");
        XMLUtil.tagVal(ref feeDoc, oParentNode, "ExemptionFee", "");
    }

    #endregion
}
