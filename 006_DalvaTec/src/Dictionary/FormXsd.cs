/*
 * Builds a lookup from tag names and message fragments to display text, then rewrites a tokenized
 * validation message with it. The constructor loads fixed key/text pairs from
 * Config\FormXsdDictionary.xml under the base directory. If the mapping file exists, it also walks
 * that file's tree, mapping each node's name attribute to its local name in 【】 brackets.
 * findAndReplace joins the lookup result for each token and then strips or rewrites a fixed set of
 * phrases.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;

namespace DalvaTec.Dictionary
{
	public class FormXsd
	{
		/// <summary>
		/// Shared by the constructor, AddEntries and find. Add throws ArgumentException on a
		/// duplicate key, so a key repeated in the config file, or also used in the mapping tree,
		/// aborts construction.
		/// </summary>
		Dictionary<string, string> FormXsdDict = new Dictionary<string, string>();

		public FormXsd(string mappingPath)
		{
			XmlDocument doc = new XmlDocument();
			string xmlFile = AppDomain.CurrentDomain.BaseDirectory + "\\Config\\FormXsdDictionary.xml";
			try
			{
				doc.Load(xmlFile);
			}
			catch (Exception)
			{
				throw;
			}

			XmlNodeList dictNodes = doc.SelectNodes("/Dictionary/Tag");
			foreach (XmlNode node in dictNodes)
			{
				// Each Tag must carry a key attribute; without one, Attributes["key"] is null and
				// the Value access throws.
				FormXsdDict.Add(node.Attributes["key"].Value, node.InnerText);
			}

			if (File.Exists(mappingPath))
			{
				XmlDocument mapping = new XmlDocument();
				mapping.Load(mappingPath);
				AddEntries(mapping.DocumentElement);
			}
		}

		/// <summary>
		/// Recursive walk in which every visited node must have a name attribute. Attributes is
		/// null for non-element nodes such as text or comments, and a missing attribute is null
		/// too, so either case throws; the catch only rethrows.
		/// </summary>
		private void AddEntries(XmlNode mapping)
		{
			try
			{
				FormXsdDict.Add(mapping.Attributes["name"].Value, "【" + mapping.LocalName + "】");

				if (mapping.ChildNodes.Count > 0)
				{
					foreach (XmlNode node in mapping.ChildNodes)
					{
						AddEntries(node);
					}
				}
			}
			catch (Exception)
			{
				throw;
			}
		}

		/// <summary>
		/// Drops every comma, then trims and looks the token up. An unknown token, or one mapped to
		/// empty text, comes back comma-free but untrimmed: " abc," with no entry returns " abc".
		/// </summary>
		private string find(string entity)
		{
			entity = entity.Replace(",", "");
			string s = null;
			FormXsdDict.TryGetValue(entity.Trim(), out s);
			if (!string.IsNullOrEmpty(s)) return s;
			else return entity;
		}

		public string findAndReplace(string[] tagNames)
		{
			string findResult = "";
			foreach (string t in tagNames)
			{
				// Results are joined with no separator, so untranslated tokens run together.
				findResult += find(t);
			}

			if (!string.IsNullOrEmpty(findResult))
			{
				findResult = findResult.Replace("根據其資料型別", "");
				findResult = findResult.Replace("，數值無效-", "");
				findResult = findResult.Replace("Pattern條件約束失敗", "");
				findResult = findResult.Replace("Enumeration條件約束失敗", "");
				findResult = findResult.Replace("實際長度小於Minlength的值", "");
				findResult = findResult.Replace("實際長度大於Maxlength的值", "");
				findResult = findResult.Replace("MaxInclusive條件約束失敗", "");
				findResult = findResult.Replace("MinInclusive條件約束失敗", "");
				findResult = findResult.Replace("字串不是有效的Integer值", "");
				// Rewriting 元素 to 項目 here, before the replacements below, lets a phrase such as
				// 無法包含子元素 match the 無法包含子項目 rewrite that follows.
				findResult = findResult.Replace("元素", "項目");

				findResult = findResult.Replace("無法包含子項目", @"請確認輸入的文字或空白不允許有文字樣式。例如：粗體、斜體、底線、刪除線以及上下標。");
				findResult = findResult.Replace("因為父項目的內容模型為純文字", "");
				findResult = findResult.Replace("b，", "");
				findResult = findResult.Replace("u，", "");
				findResult = findResult.Replace("s，", "");
				findResult = findResult.Replace("i，", "");

				findResult = findResult.Replace("sup，", "");
				findResult = findResult.Replace("sub，", "");

			}
			return findResult;
		}
	}
}
