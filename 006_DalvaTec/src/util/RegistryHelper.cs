using System;
using Microsoft.Win32;
using System.IO;

namespace DalvaTec.Util
{
	/// <summary>
	/// RegistryHelper 的摘要描述。
	/// </summary>
	public class RegistryHelper
	{
        private static readonly log4net.ILog _logger = log4net.LogManager.GetLogger("AppLogger");
		public static void SyvebexWordAddInRegistryDelete()
		{
			// Opening first only tests existence; a missing key is left alone, and
			// DeleteSubKeyTree removes the key with all its values.
			RegistryKey SyvebexWordAddInKey = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Office\Word\Addins\SyvebexWordAddIn407", true);
			if (SyvebexWordAddInKey != null)
			{
				Registry.CurrentUser.DeleteSubKeyTree(@"Software\Microsoft\Office\Word\Addins\SyvebexWordAddIn407");
				SyvebexWordAddInKey.Close();
			}
		}

		public static void SyvebexWordAddInRegistry()
		{
			try
			{
				if (File.Exists(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SyvebexWordAddIn407.vsto")))
				{
					RegistryKey SyvebexWordAddInKey = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Office\Word\Addins\SyvebexWordAddIn407", true);
					if (SyvebexWordAddInKey == null)
					{
						SyvebexWordAddInKey = Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\Office\Word\Addins\SyvebexWordAddIn407", RegistryKeyPermissionCheck.ReadWriteSubTree);
					}

					if (SyvebexWordAddInKey.GetValue("Description") == null)
					{
						SyvebexWordAddInKey.SetValue("Description", "Tipo轉檔小工具");
					}

					if (SyvebexWordAddInKey.GetValue("FriendlyName") == null)
					{
						SyvebexWordAddInKey.SetValue("FriendlyName", "Tipo轉檔小工具");
					}

					if (SyvebexWordAddInKey.GetValue("LoadBehavior") == null)
					{
						// With DWord kind, SetValue converts the string "00000003" to the number
						// 3.
						SyvebexWordAddInKey.SetValue("LoadBehavior", "00000003", RegistryValueKind.DWord);
					}

					string sManifestValue = @"file:///" + System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SyvebexWordAddIn407.vsto") + "|vstolocal";
					if (SyvebexWordAddInKey.GetValue("Manifest") == null)
					{
						SyvebexWordAddInKey.SetValue("Manifest", sManifestValue);
					}
					else
					{
						string sManifestCurValue = SyvebexWordAddInKey.GetValue("Manifest").ToString();
						if (!sManifestCurValue.Equals(sManifestValue))
						{
							SyvebexWordAddInKey.SetValue("Manifest", sManifestValue);
						}
					}
					SyvebexWordAddInKey.Close();
				}
			}
			catch (Exception ex)
			{
				_logger.Error("加入錯誤：" + ex.Message + ex.StackTrace);
			}
		}
	}
}
