/*
 * Checks a loaded application XML document against rules picked by its root element's name, and
 * reports problems as coded user messages through the class's events. The constructor takes the
 * document from the File045 it is given. Valid then runs five checks for every document, followed
 * by a switch on the root's local name that picks the rule set for that application,
 * specification, contact or trademark form. The check-list routine keeps going after each error it
 * reports; its missing-drawing prompt is the one place here that can stop the run, by throwing. A
 * static helper compares the Chinese titles in an application and its specification.
 */
using System;
using System.Xml;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using DalvaTec.Service;
using DalvaTec.Html2Pdf;
using System.Windows.Forms;
using HtmlAgilityPack;
using System.Security.Cryptography;

namespace DalvaTec.Validator
{
	public partial class Validator_XMLRelation
	{
		//===============================================================================
		#region events...			
		ValidErrorEventHandler validErrorHandler;
		/// <summary>
		/// Backing delegate for validErrorCollect. The check-list routine invokes it directly, each
		/// time with a UserMessage built from an error code and the offending text.
		/// </summary>
		ValidErrorCollect validErrorCollectHandler;
		/// <summary>
		/// Explicit accessors only combine or remove delegates on the private fields, so the events
		/// are raised from inside the class through those fields.
		/// </summary>
		public event ValidErrorEventHandler validError{
			add{validErrorHandler+=value;}
			remove{validErrorHandler-=value;}
		}
		public event ValidErrorCollect validErrorCollect{
			add{validErrorCollectHandler+=value;}
			remove{validErrorCollectHandler-=value;}
		}
		#endregion

		//===============================================================================
		#region memeber variable...
		File045 m_File;
		/// <summary>
		/// Document that every check reads, taken from file045.m_Doc when the object is built.
		/// </summary>
		XmlDocument m_Doc;
		#endregion

		//===============================================================================
		#region construct...
		SortedList<string,string> AreaZipcode=new SortedList<string, string>();
		string WarnMsg=string.Empty;
		public List<UserMessage> MegCollect;
		/// <summary>
		/// Only stores references, and no check runs until Valid is called; a null file045 throws
		/// here as soon as its m_Doc is read.
		/// </summary>
		public Validator_XMLRelation(File045 file045)
		{
			m_File=file045;
			m_Doc=file045.m_Doc;
		}
		#endregion

		//===============================================================================
		#region method...組織驗證程序的主體

		public void Valid()
		{
			// These five checks run for every document, whatever its root, before the
			// root-specific rules below.
			ValidCheckList();
			ValidFeeName();
			Valid_AppSimpleapName();
			ValidGoods();
            ValidTwname();


			// LocalName ignores any namespace prefix, so a prefixed root and an unprefixed one
			// with the same name pick the same case; roots with identical rule sets share one
			// case.
			switch (m_Doc.DocumentElement.LocalName)
			{
				case "invention-application":
					// The title checks get the element stem and the display label for this kind of
					// application; invention-type forms pass "invention" with its label.
					ValidTitleLength("invention","發明");
					ValidTitleEn("invention", "發明");
					ValidSpecPages();
					ValidSpec("發明");
					VoildAccessCode();
					ValidClassNumber();
					ValidDecl();
					ValidSpecSeq();
					Validfilereferenceid();
					validOtherFormFormat(); //通案02
					break;
				case "separation-invention-application":
				case "utility-to-invention-application":
					ValidTitleLength("invention", "發明");
					ValidTitleEn("invention", "發明");
					ValidSpecPages();
					VoildAccessCode();
					ValidClassNumber();
					ValidDecl();
					ValidSpecSeq();
					Validfilereferenceid();
					validOtherFormFormat(); //通案02
					// Forms that follow from an earlier filing also check the application number,
					// which the plain invention application above does not.
					ValidAppNum("申請案號"); //通案03
					break;
				
				case "pph-examine-application":
					ValidTitleLength("invention", "發明");
					ValidTitleEn("invention", "發明");
					ValidPPHexamine();
					ValidPriorExam();
					VoildCountry();
					ValidClassNumber();
					ValidAppman();
					Validfilereferenceid();
					validOtherFormFormat(); //通案02
					ValidAppNum("申請案號"); //通案03
					break;

				case "substantive-exam":
					ValidTitleLength("invention", "發明");
					ValidTitleEn("invention", "發明");
					ValidPriorExam();
					WithApplicationForSubstantiveExam();
					VoildCountry();
					ValidClassNumber();
					ValidSpecSeq();
					ValidAppman();
					Validfilereferenceid();
					validOtherFormFormat(); //通案02
					ValidAppNum("申請案號"); //通案03
				break;

				case "advanced-open":
				case "prior-exam":
				case "twsupa-examine-application":
				case "accelerated-examine-application":
					ValidTitleLength("invention", "發明");
					ValidTitleEn("invention", "發明");
					ValidPriorExam();
					WithApplicationForSubstantiveExam();
					VoildCountry();
					ValidClassNumber();
					ValidAppman();
					Validfilereferenceid();
					validOtherFormFormat(); //通案02
					ValidAppNum("申請案號"); //通案03
					break;

				case "utility-application":
					ValidTitleLength("utility", "新型");
					ValidTitleEn("utility", "新型");
					ValidSpecPages();
					ValidSpec("新型");
					VoildAccessCode();
					ValidClassNumber();
					VaildSameApply();
					ValidDecl();
					Validfilereferenceid();
					validOtherFormFormat(); //通案02
					break;

				case "separation-utility-application":
				case "invention-to-utility-application":
				case "design-to-utility-application":
					ValidTitleLength("utility", "新型");
					ValidTitleEn("utility", "新型");
					ValidSpecPages();
					VoildAccessCode();
					ValidClassNumber();
					VaildSameApply();
					ValidDecl();
					Validfilereferenceid();
					validOtherFormFormat(); //通案02
					ValidAppNum("申請案號"); //通案03
					break;
	
				case "technical-report-application":
					ValidTitleLength("utility", "新型");
					ValidTitleEn("utility", "新型");
					ValidClassNumber();
					ValidAppman();
					Validfilereferenceid();
					validOtherFormFormat(); //通案02
					ValidAppNum("申請案號"); //通案03
					break;

				case "design-application":
					ValidTitleLength("design", "設計");
					ValidTitleEn("design", "設計");
					ValidSpecPages();
					ValidSpec("設計");
					DesignValidCountryType();
					VoildAccessCode();
					ValidClassNumber();
					ValidDecl();
					validDesignAccessCode();

					Validfilereferenceid();
					validOtherFormFormat(); //通案02
					break;

				case "utility-to-design-application" :
				case "invention-to-design-application" :
				case "derivative-to-design-application" :
					ValidTitleLength("design", "設計");
					ValidTitleEn("design", "設計");
					ValidSpecPages();
					DesignValidCountryType();
					ValidClassNumber();
					ValidDecl();
					Validfilereferenceid();
					validOtherFormFormat(); //通案02
					ValidAppNum("申請案號"); //通案03
					break;

				case "separation-design-application":
					ValidTitleLength("design", "設計");
					ValidTitleEn("design", "設計");
					ValidSpecPages();
					DesignValidCountryType();
					ValidClassNumber();
					ValidDecl();
					Validfilereferenceid();
					validOtherFormFormat(); //通案02
					ValidAppNum("申請案號"); //通案03
					break;

				case "derivative-design-application":
					ValidTitleLength("design", "設計");
					ValidTitleEn("design", "設計");
					ValidSpecPages();
					ValidSpec("衍生設計");
					DesignValidCountryType();
					VoildAccessCode();
					ValidClassNumber();
					ValidDecl();
					validDesignAccessCode();
					Validfilereferenceid();
					validOtherFormFormat(); //通案02
					ValidAppNum("申請案號"); //通案03
					break;

				case "separation-derivative-application":
					// Only the title and number checks run for this root, with none of the spec,
					// class or declaration checks its sibling design forms use.
					ValidTitleLength("design", "設計");
					ValidTitleEn("design", "設計");
					ValidAppNum("申請案號"); //通案03
					break;

				case "design-to-derivative-application":
					ValidTitleLength("design", "設計");
					ValidTitleEn("design", "設計");
					ValidSpecPages();
					DesignValidCountryType();
					ValidClassNumber();
					ValidDecl();
					Validfilereferenceid();
					validOtherFormFormat(); //通案02
					ValidAppNum("申請案號"); //通案03
					break;

				case "supplement-patent-application":
					ValidTitleLength("patent", "專利");
					ValidTitleEn("patent", "專利");
					ValidTypeAppNum();
					ValidClassNumber();
					ValidAppman();
					Validfilereferenceid();
					// This is the only root in the switch that calls validFormFormat.
					validFormFormat();
					validOtherFormFormat(); //通案02
					ValidAppNum("申請案號"); //通案03
					ValidTypeNewAddE();
					ValidTypeOfPatent();
					break;

				case "change-item-application":
					ValidTitleLength("patent", "專利");
					ValidTitleEn("patent", "專利");
					ValidTypeAppNum();
					ValidClassNumber();
					Validfilereferenceid();
					validOtherFormFormat(); //通案02
					ValidAppNum("申請案號"); //通案03
					ValidTypeNewAddE();
					break;
				
				case "reexam":
					ValidTitleLength("patent", "專利");
					ValidTitleEn("patent", "專利");
					WithReExam();
					ValidTypeAppNum();
					ValidClassNumber();
					ValidAppman();
					Validfilereferenceid();
					validOtherFormFormat(); //通案02
					ValidAppNum("申請案號"); //通案03
					ValidTypeOfPatent();
					break;

				case "supplement-amendment":
					ValidTitleLength("patent", "專利");
					ValidTitleEn("patent", "專利");
					ValidAmendment();
					ValidTypeAppNum();
					ValidClassNumber();
					ValidAppman();
					Validfilereferenceid();
					ValidOptClaim07();
					validOtherFormFormat(); //通案02
					ValidAppNum("申請案號"); //通案03
					ValidTypeOfPatent();
					break;	

				case "patent-simple-A":
				case "patent-simple-A-third-party-opinion":
                case "patent-simple-A-agent-register-change":
                case "patent-simple-A-new-creation":
					ValidTitleLength("patent", "專利");
					ValidTitleEn("patent", "專利");
					ValidCaseCode();
					ValidAmendment();
					ValidTypeAppNum();
					ValidPatentSimpleA();
					VaildPatentAWithContact();
					VoildAccessCode();
					ValidAppman();
					Validfilereferenceid();
					validOtherFormFormat(); //通案02
					validRegisterANDChange();
					ValidDeclareName(); //通案15
					ValidAppNum("申請案號"); //通案03
					ValidTypeNewAddE();
					break;

				case "patent-simple-B":
					ValidTitleLength("patent", "專利");
					ValidTitleEn("patent", "專利");
					ValidCertificateNum();
					ValidTypeAppNum();
					ValidPatentSimpleB();
					VaildPatentBWithContact();
					ValidAppman();
					Validfilereferenceid();
					validOtherFormFormat(); //通案02
					ValidAppNum("申請案號"); //通案03
					CheckPCert();
					ValidAppContent();
					break;

				case "pph-amendment-application":
					ValidTitleLength("invention", "發明");
					ValidTitleEn("invention", "發明");
					ValidAmendment();
					ValidAppman();
					Validfilereferenceid();
					ValidOptClaim07();
					validOtherFormFormat(); //通案02
					ValidAppNum("申請案號"); //通案03
					break;

				case "corrections-patent-application":
					ValidTitleLength("patent", "專利");
					ValidTitleEn("patent", "專利");
					ValidCorrections();
					ValidTypeAppNum();
					ValidAppman();
					Validfilereferenceid();
					validOtherFormFormat(); //通案02
					ValidAppNum("申請案號"); //通案03
					ValidTypeOfPatent();
					break;

				case "mistranslation-corrections-application":
					ValidTitleLength("patent", "專利");
					ValidTitleEn("patent", "專利");
					ValidMistranslation();
					ValidReportdAppNum();
					ValidTypeAppNum();
					ValidWithAmendmentAndAlter();
					ValidAppman();
					Validfilereferenceid();
					ValidOptClaim07();
					validOtherFormFormat(); //通案02
					ValidAppNum("申請案號"); //通案03
					ValidTypeOfPatent();
					break;

				case "certificate-defer-application":
					ValidFeeYear();
					VoildReason();
					Validfilereferenceid();
					ValidAppman();
					validOtherFormFormat(); //通案02
					ValidAppNum("申請案號"); //通案03
					break;

				case "priority-certificate-application":
					VoildPriority();
					ValidTypeAppNum();
					ValidAppman();
					Validfilereferenceid();
					validOtherFormFormat(); //通案02
					ValidAppNum("申請案號"); //通案03
					break;

				case "inheritance-of-application":
				case "assignment-of-application":
					// These two roots get nothing beyond the common checks except the application
					// number.
					ValidAppNum("申請案號"); //通案03
					break;

				case "division-application":
					ValidT0301Required();
					ValidSplitNoTNo();
					ValidMark();
					ValidClassNumber();
					Validfilereferenceid();
					// ValidMarkType gets 3 only for collective-membership and certification mark
					// forms, 1 for the plain, sound, color, three-d, hologram, motion and other
					// mark applications, and 2 for the remaining trademark forms that call it.
					ValidMarkType(2);
					// Trademark forms pass their own label to the number check instead of the
					// patent label used above, and the label differs from one trademark form to
					// the next.
					ValidAppNum("原註冊申請案號"); //通案03
					break;

				case "scale-trademark-application":
					ValidMark();
					Validfilereferenceid();
					ValidMarkType(2);
					// ValidGoods has already run with no argument at the top; these forms call its
					// overload again with a form label.
					ValidGoods("延展");
					ValidAppNum("註冊號"); //通案03
					break;

				case "trademark-simple-A":
					ValidTrademarkSimpleA();
					ValidMark();
			    	ValidClassNumber();
					ValidAppman();
					Validfilereferenceid();
					ValidTMarkWithContact();
					ValidMarkType(2);
					ValidAppNum("案號"); //通案03
					TMark92();
					CheckTCert();
					ValidRequiredcolumn(); //必填欄位驗證
					break;

				case "trademark-simple-B":
					ValidTrademarkSimpleA();
					ValidMark();
			    	ValidClassNumber();
					Validfilereferenceid();
					ValidTMarkWithContact();
					ValidMarkType(2);
					ValidAppNum("案號"); //通案03
					CheckTCert();
					break;

				case "reduction-trademark-application":
					ValidClassNumber();
					ValidMark();
					Validfilereferenceid();
					ValidMarkType(2);
					ValidAppNum("註冊號"); //通案03
					break;

				case "authorize-trademark-application":
					simpleagentAuthorized();
					Validfilereferenceid();
					ValidGoods("授權");
					ValidAppNum("註冊號"); //通案03
					break;

				case "reauthorize-trademark-application":
					simpleagentAuthorized();
					Validfilereferenceid();
					ValidMarkType(2);
					ValidGoods("再授權");
					ValidAppNum("註冊號"); //通案03
					break;

				case "change-register-trademark-application":
					ValidChangeAgent();
					ValidMark();
			    	ValidClassNumber();
					Validfilereferenceid();
					ValidMarkType(2);
					ValidAppNum("註冊號"); //通案03
					break;

				case "callaway-trademark-application":
					ValidCallawayReason();
					ValidMark();
					ValidClassNumber();
					Validfilereferenceid();
					ValidMarkType(2);
					ValidAppNum("註冊號"); //通案03
					break;

				case "assessment-trademark-application":
					ValidCancelItem();
					ValidMark();
			        ValidClassNumber();
					Validfilereferenceid();
					ValidMarkType(2);
					ValidAppNum("申請評定的註冊號"); //通案03
					break;

				case "objection-trademark-application":
					ValidCancelItem();
					ValidMark();
					ValidClassNumber();
					Validfilereferenceid();
					ValidMarkType(2);
					ValidAppNum("申請異議的註冊號"); //通案03
					break;

				case "cancel-trademark-application":
					ValidCancelItem();
					ValidMark();
			        ValidClassNumber();
					Validfilereferenceid();
					ValidMarkType(2);
					ValidAppNum("申請廢止的註冊號"); //通案03
					break;

				case "cancel-authorize-trademark-application":
				case "cancel-reauthorize-trademark-application":
					simpleagentAuthorized();
					Validfilereferenceid();
					ValidMarkType(2);
					ValidAppNum("註冊號"); //通案03
					break;

				case "contact":
					// Contact documents run only these checks; none of the title, mark or
					// file-reference checks are reached for this root.
					ValidTwId();
					ValidApplicant();
					ValidApplicantTel();
					ValidDesignatedReceiver();
					ValidDistinct();
					ValidAgent();
					ValidTwAddressZipCode();
					break;

				case "invention-specification-abstract":
				case "invention-specification-description":
					// Specification parts use the Spec variants of the title checks with the stem
					// used inside the specification, so utility parts pass "utility-model" rather
					// than "utility".
					ValidSpecTitleLength("invention", "發明");
					ValidSpecTitleEn("invention", "發明");
					ValidSequence();
					ValidAbsSpecTAG(); //通案15
				break;

				case "utility-model-specification-abstract":
				case "utility-model-specification-description":
					ValidSpecTitleLength("utility-model", "新型");
					ValidSpecTitleEn("utility-model", "新型");
					ValidAbsSpecTAG(); //通案15
				break;

				case "design-specification-description":
				ValidSpecTitleLength("design", "設計");
				ValidSpecTitleEn("design", "設計");
				break;

				case "invention-specification-claims":
				case "utility-model-specification-claims":
					// Claims parts of both invention and utility specifications share one claim
					// check.
					validclaim();
					break;

				case "design-specification-drawings":
					ValidDesignDrawing();
					break;

				case "three-d-collective-membership-mark":
				case "three-d-certification-mark":
					ValidCountryType();
					ValidMark();
					ValidAppman();
					Validfilereferenceid();
					ValidMarkType(3);
				break;

			case "collective-membership-mark":
			case "certification-mark":
			case "sound-collective-membership-mark":
			case "sound-certification-mark":
			case "color-collective-membership-mark":
			case "color-certification-mark":
				ValidCountryType();
				ValidMark();
				ValidAppman();
				Validfilereferenceid();
				ValidMarkType(3);
				validTradePic();
				break;

			case "three-d-mark-application":
			case "three-d-collective-trademark":
			case "hologram-trademark-application":
			case "others-mark-application":
			case "motion-marks-application":
				ValidCountryType();
				ValidMark();
				ValidAppman();
				Validfilereferenceid();
				ValidMarkType(1);
				break;

			case "sound-mark-application":
			case "sound-collective-trademark":
			case "color-mark-application":
			case "color-collective-trademark":
			case "collective-trademark":
			case "trademark-application":
				ValidCountryType();
				ValidMark();
				ValidAppman();
				Validfilereferenceid();
				ValidMarkType(1);
				validTradePic();
				break;

			case "withdraw-trademark-application":
			case "supplementary-application":
			case "change-application-trademark":
				ValidCountryType();
				ValidMark();
				ValidAppman();
				Validfilereferenceid();
				ValidMarkType(2);
				ValidAppNum("註冊申請案號"); //通案03
				break;

			case "trademark-agent-login":
				ValidCountryType();
				ValidAppman();
				Validfilereferenceid();
				Valid_RegistrationItems();
				break;

			// Drawing parts of invention and utility specifications need nothing beyond the five
			// common checks.
			case "invention-specification-drawings":
			case "utility-model-specification-drawings":
				break;

			default:
				// Any root not listed gets the same four checks that open the mark application
				// cases, without ValidMarkType.
				ValidCountryType();
				ValidMark();
				ValidAppman();
				Validfilereferenceid();
				break;
			}

		}
		#endregion
		//===============================================================================

		static public bool ValidSameInventionTitle(string pApp,string pSpec)
		{
			// Starts as true, so a parse failure, a missing title element or an empty application
			// title all count as a match.
			bool bret=true;

			// Both documents are parsed from the strings passed in; any exception in this block is
			// swallowed, and the result stays true.
			try
			{
				XmlDocument m_App=new XmlDocument();
				m_App.LoadXml(pApp);
				// SelectSingleNode returns null for a missing child, and reading InnerXml from
				// that throws into the catch, which leaves bret true.
				string sInventionApp=m_App.DocumentElement.SelectSingleNode("invention-title-tw").InnerXml;
				m_App=null;
			
				XmlDocument m_Spec=new XmlDocument();
				m_Spec.LoadXml(pSpec);
				string sInventionSpec=m_Spec.DocumentElement.SelectSingleNode("tw-invention-title").InnerXml;
				m_Spec=null;

				if(!string.IsNullOrEmpty(sInventionApp))
				{
					// Ordinal comparison of the raw inner markup with no trimming: "Lamp" against
					// "Lamp " gives false, and an entity or child tag in only one title also makes
					// them unequal.
					bret=sInventionApp.Equals(sInventionSpec);
				}
			}
			catch(Exception)
			{
			
			}
			
			return bret;
		}

  	//===============================================================================
		//檢核申請書檢核表內所記載的上傳檔名
		//檔名副檔名須符合規定，且不可重複
		private void ValidCheckList()
		{
			// Without a check-list element there is nothing to check, and the invention drawing
			// prompt below is skipped as well.
			if(m_Doc.SelectSingleNode("//check-list") == null)
			{
				return ;
			}
			// File names from earlier entries; each entry is compared only with names that entries
			// before it added.
			List<string> objCheckList = new List<string>();
			
			// Each child of check-list is one entry, either a leaf whose text is a file name or a
			// group of several child elements.
			foreach(XmlNode node in m_Doc.SelectSingleNode("//check-list").ChildNodes)
			{
				List<string> objInfo=new List<string>();
				// More than one child marks a group; an element whose only child is its text, such
				// as <x>a.pdf</x>, has one child and takes the else branch, using its whole
				// InnerText.
				if(node.ChildNodes.Count > 1)
				{
					foreach(XmlNode childNode in node.ChildNodes)
					{
						// The doc-description child skips the extension check but still goes
						// through the duplicate and BIG5 checks below.
						if(childNode.Name!="doc-description" && !ValidFileExt(childNode))
						{
							validErrorCollectHandler(UserMessageHandler.getUserMessageERROR("ER10030136",new string[]{childNode.InnerText}));
						}
						// The placeholders 後補, NA and NANA may repeat. Any other text already seen
						// in an earlier entry raises ER10030137; for example, when two entries
						// both name a.pdf, the second one is reported.
						if(objCheckList.Contains(childNode.InnerText) && !childNode.InnerText.Equals("後補", StringComparison.CurrentCulture) && !childNode.InnerText.Equals("NA", StringComparison.CurrentCulture)
						   && !childNode.InnerText.Equals("NANA", StringComparison.CurrentCulture))
						{
							validErrorCollectHandler(UserMessageHandler.getUserMessageERROR("ER10030137",new string[]{childNode.InnerText}));
						}
						//檔名字串只能使用 BIG5 範圍內的字元
						if(!checkBig5Range(childNode.InnerText))
						{
							validErrorCollectHandler(UserMessageHandler.getUserMessageERROR("ER10030138",new string[]{childNode.InnerText}));
						}
						// Only file-name children are remembered, so a description's text never
						// triggers a duplicate error in a later entry.
						if(childNode.Name!="doc-description")
						{
							objInfo.Add(childNode.InnerText);
						}
					}
				}
				else
				{
					if(!ValidFileExt(node))
					{
						validErrorCollectHandler(UserMessageHandler.getUserMessageERROR("ER10030136",new string[]{node.InnerText}));
					}
					if(objCheckList.Contains(node.InnerText) && !node.InnerText.Equals("後補", StringComparison.CurrentCulture) && !node.InnerText.Equals("NA", StringComparison.CurrentCulture)
					   && !node.InnerText.Equals("NANA", StringComparison.CurrentCulture))
					{
						validErrorCollectHandler(UserMessageHandler.getUserMessageERROR("ER10030137",new string[]{node.InnerText}));
					}
					//檔名字串只能使用 BIG5 範圍內的字元
					if(!checkBig5Range(node.InnerText))
					{
						validErrorCollectHandler(UserMessageHandler.getUserMessageERROR("ER10030138",new string[]{node.InnerText}));
					}

				}
				// Names are added only after the whole entry has been checked, so two identical
				// names inside one group are not reported against each other.
				if(node.ChildNodes.Count > 1)
				{
					foreach(string strNode in objInfo)
					{
						objCheckList.Add(strNode);
					}
				}
				else
				{
					objCheckList.Add(node.InnerText);
				}
			}

			// The drawing prompt applies only when the root is an invention application.
			if(m_Doc.DocumentElement.LocalName=="invention-application")
			{
				bool bDrawing01=true;
				// Only direct children of check-list are examined, so a drawing01 nested inside a
				// group does not count.
				foreach(XmlNode node in m_Doc.SelectSingleNode("//check-list").ChildNodes)
				{
					if(node.LocalName=="drawing01")
					{
						bDrawing01=false;
					}
				}
				
				// When Global.isMsWord is true, the prompt is not shown and a missing drawing
				// passes without a message.
				if(bDrawing01 && !Global.isMsWord)
				{
					// Register and Unregister bracket the single Show call, so the custom Yes and
					// No captions apply only to this dialog.
					MessageBoxManager.Yes="中斷";
					MessageBoxManager.No="繼續";
					MessageBoxManager.Register();
					System.Windows.Forms.DialogResult dialogResult = MessageBox.Show(@"發明專利申請書未含發明圖式，是否停止轉檔?" + Environment.NewLine + "(本訊息僅為提示)","檢核",System.Windows.Forms.MessageBoxButtons.YesNo,System.Windows.Forms.MessageBoxIcon.Question);
					MessageBoxManager.Unregister();

					// Yes throws an exception with an empty message, which propagates out of Valid
					// to its caller and stops the rest of the checks; No lets validation go on.
					if (dialogResult == DialogResult.Yes) {
						//停轉
						throw(new Exception(""));
					}
				}

				
			}
		}
		
		//檔名檢核
		private bool ValidFileExt(XmlNode node)
		{
			// Matches by substring, not by suffix: the text passes if it contains a listed
			// extension anywhere, the NA or 後補 marker, or the listed phrase. For example,
			// "Spec.PDF" lowercases to "spec.pdf" and matches, and "Spec.docx" matches ".doc". The
			// NA and 後補 tests use the original text, so NA is case-sensitive.
			if( node.InnerText.IndexOf(@"後補", 0) > -1 || node.InnerText.IndexOf(@"NA", 0) > -1
			   || node.InnerText.ToLower().IndexOf(@".pdf", 0) > -1
				|| node.InnerText.ToLower().IndexOf(@".doc", 0) > -1
				|| node.InnerText.ToLower().IndexOf(@".txt", 0) > -1
				|| node.InnerText.ToLower().IndexOf(@".mpeg", 0) > -1
				|| node.InnerText.ToLower().IndexOf(@".avi", 0) > -1
				|| node.InnerText.ToLower().IndexOf(@".mpg", 0) > -1
				|| node.InnerText.ToLower().IndexOf(@"未變更本案基本資料", 0) > -1
				|| node.InnerText.ToLower().IndexOf(@".xml", 0) > -1
				)
			{
				return true;
			}
			return false;
		}
	}





}
