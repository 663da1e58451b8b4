/*
 * Turns one schema validation message into display text. The quoted value after the '，數值 ' marker
 * is cut out, and the rest is split on spaces and a few punctuation marks into tokens that FormXsd
 * translates. Fixed phrases are then rewritten, and ###項目無效### becomes the removed value, cut to
 * 30 characters plus "…". An empty translation returns the message without the value.
 */
using System;
using System.Collections.Generic;

namespace DalvaTec.Validator
{
	public class Translator
	{
		public static string Translate(string errorMessage, string mapping)
		{
			string content = GetContent(errorMessage);
			// With no value found, this removes any empty quote pair ''.
			errorMessage = errorMessage.Replace("'" + content + "'", "");

			string formattedStr = errorMessage.Replace('。', ' ')
												.Replace('–', ' ')
												.Replace('\'', ' ')
												.Replace('/', ' ');
			char[] charSeparators = new char[] { ' ' };
			string[] tagNames = formattedStr.Split(charSeparators, StringSplitOptions.RemoveEmptyEntries);

			// Each call rereads both XML files.
			Dictionary.FormXsd fx = new Dictionary.FormXsd(mapping);
			string answer = fx.findAndReplace(tagNames).TrimEnd();
			fx = null;

			if (!string.IsNullOrEmpty(answer))
			{
				if (content.Length > 30)
				{
					content = content.Substring(0, 30) + "…";
				}
				answer = answer.Replace("###項目無效###", "內容「" + content + "」錯誤。");
				answer = answer.Replace("項目【圖】的內容不完整。，可能的項目應為：img", "【圖式】的內容不完整，請插入JPG圖檔！且圖式名稱應在圖式下方。");
				answer = answer.Replace("，可能的項目應為：img", "請插入JPG圖檔!");
				answer = answer.Replace("，可能的項目應為：figure", "請插入JPG圖檔!");
				answer = answer.Replace("img", "：圖片。");
				answer = answer.Replace("tables", "：表格。");
				// 因為可以多打、少打各種組合，所以都改成 "項目內只能有粗體、斜體、底線、刪除線以及上下標"
				answer = answer.Replace("可能項目清單必須是:siubsupsub", "項目內只可含有：粗體、斜體、底線、刪除線以及上下標。");
			}
			else
			{
				answer = errorMessage;
			}
			return answer;
		}

		private static string GetContent(string msg)
		{
			string content = "";

			if (msg.Contains("'，數值 '"))
			{
				// The offset 6 skips the six-character marker, so "…'x'，數值 'abc' …" yields "abc";
				// a missing closing quote makes Remove throw.
				content = msg.Substring(msg.IndexOf("'，數值 '") + 6);
				content = content.Remove(content.IndexOf("'"));
			}
			return content;
		}
	}
}
