/*
 * Builds an address string for the machine by joining a public address, parsed from a web page,
 * with the first address the local host name resolves to.
 */
using System;
using System.Net;
using System.IO;
using System.Management;
using System.Text;

namespace PUBLIC
{
	public class IPHelper
	{
		
		#region 获取外网IP
		/// <summary>
		/// 获取外网IP
		/// </summary>
		public static string GetInternetIP()
		{
			try
			{
				string url = @"http://www.ip138.com/ip2city.asp";
				Uri u = new Uri(url);
				WebRequest wr = WebRequest.Create(u);
				Stream s = wr.GetResponse().GetResponseStream();
				StreamReader sr = new StreamReader(s, Encoding.Default);
				string all = sr.ReadToEnd(); //读取网站的数据
				sr.Close();

				//分割掉前面的字符得到要得到的值
				int i = all.IndexOf("[") + 1;
				string tempip = all.Substring(i, all.IndexOf("]", i) - i);

				//分割掉后面的字符得到要得到的值
				string ip = tempip.Replace("]", "").Replace(" ", "");

				return ip;
			}
			catch
			{
				return null;
			}
		}
		#endregion

		#region 获取内网IP
		/// <summary>
		/// 获取内网IP
		/// </summary>
		public static string GetLocalIP()
		{
			string hostname = Dns.GetHostName();
			IPHostEntry ipH = Dns.GetHostByName(hostname);
			IPAddress ipA = ipH.AddressList[0];

			return ipA.ToString();
		}
		#endregion

		#region 获取IP地址
		/// <summary>
		/// 获取IP地址
		/// </summary>
		public static string GetIndistinctiveIP()
		{
			// A failed public lookup returns null, which concatenates as empty, giving "-"
			// followed by the local address.
			return GetInternetIP() + @"-" + GetLocalIP();
		}

		#endregion
	}
}
