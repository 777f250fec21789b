/*
 * Static helpers behind an Outlook add-in's server calls, logging and custom drawing.
 * generateHttpReq turns a URL, method and form string into an HttpWebRequest: it applies the
 * HTTPS, session, device id and proxy settings and writes any non-GET body. regDID uses it to
 * register the machine. The reply's id is stored as "user|id" text in Settings.Default.DID through
 * Serialize and Deserialize, and generateHttpReq reads that list back. SCSLogger appends filtered
 * messages to a file per day. The rest are size formatters, GDI+ gradient and border painters,
 * input patterns and data classes shaped like server JSON.
 */
using Outlook = Microsoft.Office.Interop.Outlook;
using System;
using System.IO;
using System.Resources;
using System.Web;
using System.Web.Script.Serialization;
using System.Collections.Generic;
using TelteTia.Properties;
using System.Text.RegularExpressions;
using System.Net;
using System.Reflection;
using System.Configuration;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;

namespace TelteTia
{
	class SCSglobals
	{
		private static RemoteCertificateValidationCallback certValidationCallback;
		public static CookieContainer CC = new CookieContainer();
		public static string version = "3.0.3155";
		/// <summary>
		/// Messages whose level value is at or below this one are written. DEBUG (4) as the default
		/// lets every level from FATAL to DEBUG through.
		/// </summary>
		public static int currentLogLevel = (int)LogLevel.DEBUG;

		/// <summary>
		/// An empty anchor with id SCSFooter. HTMLTmp places it inside an otherwise empty body.
		/// </summary>
		public static string SCSLinkFooter = "<a id=\"SCSFooter\"/>";

		public static string HTMLTmp = "<html><body>" + SCSLinkFooter + "</body></html>";

		/// <summary>
		/// Composite format string for one link row: {0} is the href, {1} the icon source, {2} the
		/// link text, and {3} the text shown in parentheses in the middle cell.
		/// </summary>
		public static string linkTmp = "<table cellpadding=\"0\" cellspacing=\"0\" width=\"auto\" style=\"table-layout:fixed; background-color:#EDF7FF; border:1px solid #A1AAAF; font-size:12px; margin:5px; width:auto;\"><tr><td style=\"color:#3F7D99; padding:5px; width:1px\"><img src=\"{1}\"></td><td style=\"color:#3F7D99; padding:5px; white-space:nowrap;\">({3})</td><td style=\"padding:5px;\"> <a href=\"{0}\" style=\"color:#3F7D99;\">{2}</a></td></tr></table><p>";

		/// <summary>
		/// Whole-string match: letters, digits and ._%+- before the @, then a dotted domain ending
		/// in a 2 to 4 letter final part.
		/// </summary>
		public static Regex eMailReg = new Regex(@"^[a-zA-Z0-9._%+-]+@[a-zA-Z0-9.-]+\.[a-zA-Z]{2,4}$");
		public static Regex IPReg = new Regex(@"^(25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\.(25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\.(25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\.(25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)$");
		/// <summary>
		/// One or more labels of 1 to 63 characters that start and end with a letter or digit,
		/// followed by a final label of 2 to 6 letters.
		/// </summary>
		public static Regex addrReg = new Regex(@"^([a-zA-Z0-9]([a-zA-Z0-9\-]{0,61}[a-zA-Z0-9])?\.)+[a-zA-Z]{2,6}$");
		/// <summary>
		/// Digits only. No numeric range is checked here.
		/// </summary>
		public static Regex portReg = new Regex(@"^\d+$");
		/// <summary>
		/// Accepts 0 to 255 of the listed characters, so an empty string matches.
		/// </summary>
		public static Regex accountReg = new Regex(@"^[a-zA-Z0-9@_\-\.\(\)\[\]]{0,255}$");

		/// <summary>
		/// Accepts the server certificate only when the SSL policy check reports no errors.
		/// </summary>
		public static RemoteCertificateValidationCallback mRejectBadCertificates =
				delegate(System.Object sender,
				 X509Certificate certificate,
				 X509Chain chain,
				 System.Net.Security.SslPolicyErrors sslPolicyErrors)
				{
					return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
				};

		public class fileTemplate
		{
			public int id { get; set; }
			public string name { get; set; }
			public string path { get; set; }
			public ulong size { get; set; }
			public int type { get; set; }
			public int mtime { get; set; }
			public int flag { get; set; }
			public int status { get; set; }

			public bool isLoaded { get; set; }
		}

		public class linkTemplate
		{
			public string id { get; set; }
			public string token { get; set; }
			public int fileId { get; set; }
			public int expireTime { get; set; }
			public int mtime { get; set; }
			public int ctime { get; set; }
			public int status { get; set; }
			public string fileName { get; set; }
			public int fileType { get; set; }
			public string filePath { get; set; }
			public string reader { get; set; }
		}

		public class usage
		{
			public float fileUsage { get; set; }
			public float attachmentUsage { get; set; }
			public float quota { get; set; }
			public float recycleBinUsage { get; set; }
		}

		public class linkInfo
		{
			public string id { get; set; }
			public string url { get; set; }
		}

		/// <summary>
		/// Shape of the device object in the registration reply. regDID converts it with
		/// ConvertToType and reads only id.
		/// </summary>
		public class device
		{
			public string id { get; set; }
			public int type { get; set; }
			public string summary { get; set; }
			public string os { get; set; }
			public string ctime { get; set; }
			public int status { get; set; }
		}

		/// <summary>
		/// Lower values are more severe. SCSLogger compares these numbers directly against
		/// currentLogLevel.
		/// </summary>
		public enum LogLevel
		{
			OFF = 5,
			DEBUG = 4,
			INFO = 3,
			WARN = 2,
			ERROR = 1,
			FATAL = 0
		}

		public class userLevel
		{
			public int publicLinkGenerationPolicy { get; set; }
			public int fileLinkGenerationPolicy { get; set; }
		}

		/// <summary>
		/// Scales by powers of 1024 and truncates, rather than rounds, to two decimals. For
		/// example, 1500 bytes gives 1500/1024 = 1.4648; times 100 and floored that is 146, so the
		/// result is "1.46 KB". Below 1024 the raw byte count is returned.
		/// </summary>
		public static string humanize_filesize(UInt64 fs)
		{
			if (fs >= 1073741824)
			{
				return Math.Floor((double)fs / 1073741824 * 100 ) / 100 + " GB";
			}
			else if (fs >= 1048576)
			{
				return Math.Floor((double)fs / 1048576 * 100 ) / 100 + " MB";
			}
			else if (fs >= 1024)
			{
				return Math.Floor((double)fs / 1024 * 100 ) / 100 + " KB";
			}
			else
			{
				return fs + " B";
			}
		}

		/// <summary>
		/// Paints the rectangle white, then splits it at Height × _dLightPoint. The top band fades
		/// from start to light alpha and the bottom band from light to dark alpha, both running top
		/// to bottom (90°). With Height 40 and a light point of 0.25, the top band is 10 px and the
		/// bottom 30 px.
		/// </summary>
		public static void vDrawLineGradient(Graphics _G, double _dLightPoint, Color _BaseColor, int _iStartAlpha, int _iLightAlpha, int _iDarkAlpha, Rectangle _DrawRect)
		{
			if (_iLightAlpha < 0) _iLightAlpha = 0;
			if (_iDarkAlpha > 255) _iDarkAlpha = 255;
			if (_iStartAlpha < 0) _iStartAlpha = 0;
			if (_iStartAlpha > 255) _iStartAlpha = 255;
			float l = (float)(_DrawRect.Height * _dLightPoint);
			// The white base gives the translucent gradient colours a fixed background to blend
			// over, instead of whatever was drawn before.
			using (SolidBrush white = new SolidBrush(Color.White))
				_G.FillRectangle(white, _DrawRect);
			RectangleF r1 = new RectangleF(_DrawRect.X, _DrawRect.Y, _DrawRect.Width, l);
			RectangleF r2 = new RectangleF(_DrawRect.X, _DrawRect.Y + l, _DrawRect.Width, _DrawRect.Height - l);
			LinearGradientBrush b1 = new LinearGradientBrush(r1, Color.FromArgb(_iStartAlpha, _BaseColor), Color.FromArgb(_iLightAlpha, _BaseColor), 90);
			LinearGradientBrush b2 = new LinearGradientBrush(r2, Color.FromArgb(_iLightAlpha, _BaseColor), Color.FromArgb(_iDarkAlpha, _BaseColor), 90);
			_G.FillRectangle(b1, r1);
			_G.FillRectangle(b2, r2);
			b1.Dispose();
			b2.Dispose();
		}

		/// <summary>
		/// Example: R at (10,10) sized 20×20 draws the outline at (7,7) sized 26×26.
		/// </summary>
		public static void drawBorder(Rectangle R, Graphics G, Color C)
		{
			int offset = 3;
			// The border is moved out 3 px on every side.
			using (Pen P = new Pen(C))
				G.DrawRectangle(P, new Rectangle(R.X - offset, R.Y - offset, R.Width + 2 * offset, R.Height + 2 * offset));
		}
		
		/// <summary>
		/// Same outline as the overload above, drawn with a gray pen.
		/// </summary>
		public static void drawBorder(Rectangle R, Graphics G)
		{
			int offset = 3;
			using (Pen P = new Pen(Color.Gray))
				G.DrawRectangle(P, new Rectangle(R.X - offset, R.Y - offset, R.Width + 2 * offset, R.Height + 2 * offset));
		}

		/// <summary>
		/// Returns a ready request, or null when writing a non-GET body fails.
		/// </summary>
		public static HttpWebRequest generateHttpReq(string URL, string METHOD, string PARAM, bool needDID)
		{
			if (Settings.Default.useSSL)
			{
				URL = URL.Replace("http://", "https://");
			}

			// Parameters containing userPwd are left out of the log line. Other parameters are
			// logged escaped.
			if (PARAM.Contains("userPwd"))
			{
				SCSLogger("(API)http request, " + METHOD + "\t" + Uri.UnescapeDataString(URL) + "\t", (int)LogLevel.DEBUG);
			}
			else
			{
				SCSLogger("(API)http request, " + METHOD + "\t" + Uri.UnescapeDataString(URL) + "\t" + Uri.EscapeDataString(PARAM), (int)LogLevel.DEBUG); 
			}

			// The internal UriParser members are looked up by reflection. If either is not found,
			// the whole adjustment is skipped and the URL is parsed as usual.
			MethodInfo getSyntaxMethod = typeof(UriParser).GetMethod("GetSyntax", BindingFlags.Static | BindingFlags.NonPublic);
			FieldInfo flagsField = typeof(UriParser).GetField("m_Flags", BindingFlags.Instance | BindingFlags.NonPublic);
			if (getSyntaxMethod != null && flagsField != null)
			{
				foreach (string scheme in new[] { "http", "https" })
				{
					UriParser parser = (UriParser)getSyntaxMethod.Invoke(null, new object[] { scheme });
					if (parser != null)
					{
						int flagsValue = (int)flagsField.GetValue(parser);
						// Bit 0x1000000 of each parser's flags is cleared only when set, and this
						// runs before new Uri(URL) below.
						if ((flagsValue & 0x1000000) != 0)
							flagsField.SetValue(parser, flagsValue & ~0x1000000);
					}
				}
			}

			var neturi = new Uri(URL);

			var httpreq = (HttpWebRequest)WebRequest.Create(neturi);
			httpreq.Method = METHOD;
			httpreq.Timeout = Settings.Default.TTL;
			httpreq.UseDefaultCredentials = true;

			// Session headers are added only while logged in: a device type header, the device id
			// when needDID is passed, and the SCSSESSID cookie built from the stored session id.
			if (Settings.Default.isLogin)
			{
				httpreq.Headers.Add("X-SCS-DTYPE", "outlook");
				if (needDID)
				{
					string did = "";
					List<string> DIDHolder = Deserialize<List<string>>(Settings.Default.DID);
					if (DIDHolder != null)
					{
						// Entries have the form "user|deviceId". Every entry is scanned, so the
						// last one matching the current user wins, including a "user|not support"
						// entry written by regDID.
						foreach (string item in DIDHolder)
						{
							string[] strSplitArr = item.Split('|');
							if (strSplitArr[0] == Settings.Default.username)
							{
								did = strSplitArr[1];
							}
						}
					}

					// When no entry matches, a warning is logged and the header is still sent with
					// an empty value.
					if (did.Equals(""))
					{
						SCSLogger("device id for " + Settings.Default.username + " does not exist.", (int)LogLevel.WARN);
					}
					httpreq.Headers.Add("X-SCS-DID", did);
				}
				httpreq.Headers.Add("Cookie", "SCSSESSID=" + Settings.Default.sid + "; path=/");
			}
			
			if (Settings.Default.useProxy)
			{
				if (Settings.Default.useProxyValidate)
				{
					// Convert.ToInt16 limits the proxy port to at most 32767. Larger values throw
					// OverflowException.
					var iProxy = new WebProxy(Settings.Default.proxyServer, Convert.ToInt16(Settings.Default.proxyPort));
					string sAuxProxyURL = "http://" + Settings.Default.proxyServer + ":" + Settings.Default.proxyPort;
					iProxy.Address = new Uri(sAuxProxyURL);
					iProxy.BypassProxyOnLocal = false;
					iProxy.Credentials = new NetworkCredential(Settings.Default.proxyUser, Settings.Default.proxyPwd);
					httpreq.Proxy = iProxy;
				}
				else
				{
					// Without proxy validation, the process's default credentials are sent to the
					// proxy.
					var iProxy = new WebProxy(Settings.Default.proxyServer, Convert.ToInt16(Settings.Default.proxyPort, 10));
					iProxy.BypassProxyOnLocal = false;
					iProxy.Credentials = CredentialCache.DefaultCredentials;
					
					httpreq.Proxy = iProxy;
				}
			}
			httpreq.ContentType = "application/x-www-form-urlencoded";
			// The body is written here, so a non-GET request comes back with its request stream
			// already written and closed and its ContentLength fixed. The caller has only to call GetResponse.
			// On a write WebException the user sees a message box and null is returned.
			if (METHOD != "GET")
			{
				byte[] postData = Encoding.UTF8.GetBytes(PARAM);
				httpreq.ContentLength = postData.Length;
				try
				{
					var writeStream = httpreq.GetRequestStream();
					writeStream.Write(postData, 0, postData.Length);
					writeStream.Close();
				}
				catch (WebException e)
				{
					SCSLogger(e.Message, (int)LogLevel.ERROR);
					MessageBox.Show(e.Message);
					return null;
				}
			}
			return httpreq;
		}

		/// <summary>
		/// Repeated integer division by 1024, capped at GB, drops the remainder. So 1536 bytes
		/// gives "1 KB", and 5 TB stays in GB as "5120 GB".
		/// </summary>
		public static String convertFileSize(UInt64 fsize)
		{
			string[] sizes = { "Bytes", "KB", "MB", "GB" };
			int order = 0;
			while (fsize >= 1024 && order + 1 < sizes.Length)
			{
				order++;
				fsize = fsize / 1024;
			}
			return String.Format("{0:0.##} {1}", fsize, sizes[order]);
		}

		// Regist the DID to IDP
		public static string regDID()
		{
			// Returns an empty string when registration succeeds or the server replies -12.
			// Otherwise it returns a message starting with "err: ".
			SCSLogger("(API)register device id", (int)LogLevel.INFO);
			string URL = "http://" + Settings.Default.baseURL + "/device/?";
			string PARAM = "summary=" + Environment.MachineName + "&os=" + Environment.OSVersion;
			string METHOD = "POST";
			var httpreq = generateHttpReq(URL, METHOD, PARAM, false);
			if (httpreq != null)
			{
				
				try
				{
					using (var webresponse = httpreq.GetResponse())
					{

						var respstream = new StreamReader(webresponse.GetResponseStream(), Encoding.UTF8);
						string responseJson = respstream.ReadToEnd();
						JavaScriptSerializer jsonser = new JavaScriptSerializer();
						var retHash = (Dictionary<string, object>)jsonser.DeserializeObject(responseJson);

						SCSLogger("(API)register device id return message - " + retHash["retMsg"], (int)LogLevel.DEBUG);
						// retCode is compared as text, so a numeric or a string code in the JSON
						// both match.
						if (retHash["retCode"].ToString() == "0")
						{
							SCSLogger("(API)register device id success", (int)LogLevel.INFO);
							object retValue;
							if (retHash.TryGetValue("device", out retValue))
							{
								device DeviceRes = jsonser.ConvertToType<device>(retValue);
								List<string> DIDHolder = new List<string>();
								// The stored list is loaded first so that entries for other users
								// are kept. An id already recorded for this user is not added
								// again.
								if (Settings.Default.DID != "")
								{
									DIDHolder = Deserialize<List<string>>(Settings.Default.DID);
								}
								if (!DIDHolder.Contains(Settings.Default.username+"|"+DeviceRes.id))
								{
									DIDHolder.Add(Settings.Default.username + "|" + DeviceRes.id);
									Settings.Default.DID = Serialize(DIDHolder);
									Settings.Default.needDID = true;
									Settings.Default.Save();
								}
							}
							return "";
						}
						else if (retHash["retCode"].ToString() == "-12")
						{
							// For retCode -12, a "user|not support" entry is stored and needDID is
							// switched off. Unlike the success branch, this adds the entry without
							// a duplicate check.
							List<string> DIDHolder = new List<string>();
							if (!string.IsNullOrEmpty(Settings.Default.DID))
							{
								DIDHolder = Deserialize<List<string>>(Settings.Default.DID);
							}
							DIDHolder.Add(Settings.Default.username + "|not support");
							Settings.Default.DID = Serialize(DIDHolder);
							Settings.Default.needDID = false;
							Settings.Default.Save();
							return "";
						}
						else
						{
							return "err: " + retHash["retMsg"].ToString();
						}

					}
				}
				catch (WebException e)
				{
					// Network failures while getting the response are returned as text rather than
					// thrown.
					return "err: " + e.Message;
				}
			}
			else
			{
				// Reached when generateHttpReq returned null because writing the body failed.
				return "err: cannot initial reg";
			}
		}

		/// <summary>
		/// Uses the runtime type of o, so Deserialize can read the result back with the same type,
		/// as with the List&lt;string&gt; kept in Settings.Default.DID.
		/// </summary>
		public static string Serialize(Object o)
		{
			XmlSerializer xs = new XmlSerializer(o.GetType());
			StringBuilder sb = new StringBuilder();
			StringWriter writer = new StringWriter(sb);
			xs.Serialize(writer, o);
			return sb.ToString();
		}

		/// <summary>
		/// Any failure in loading or deserializing the XML yields default(T), which is null for
		/// List&lt;string&gt;, so callers must check for it.
		/// </summary>
		public static T Deserialize<T>(string s)
		{
			var doc = new XmlDocument();
			try
			{
				doc.LoadXml(s);
				var reader = new XmlNodeReader(doc.DocumentElement);
				var ser = new XmlSerializer(typeof(T));
				return (T)ser.Deserialize(reader);
			}
			catch
			{
				return default(T);
			}
		}

		public static void SCSLogger(string s, int loglevel)
		{
			string df_level = "";
			// DEBUG's label carries its own colon and space. An unknown level gets an empty label
			// but is still compared against currentLogLevel.
			switch (loglevel)
			{
				case (int)LogLevel.FATAL:
					df_level = "FATAL";
					break;
				case (int)LogLevel.ERROR:
					df_level = "ERROR";
					break;
				case (int)LogLevel.WARN:
					df_level = "WARN";
					break;
				case (int)LogLevel.INFO:
					df_level = "INFO";
					break;
				case (int)LogLevel.DEBUG:
					df_level = "DEBUG: ";
					break;
			}
			if (loglevel <= currentLogLevel)
			{
				// Each day gets its own file in an SCSLog folder under local application data. The
				// folder is not created here, so AppendText throws if it is missing.
				string logDir = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
				logDir = Path.Combine(logDir, "Microsoft_Corporation");
				string logCDir = Path.Combine(logDir, "SCSLog");
				// Slashes in the culture's short date are turned into dashes so the date can form
				// a file name.
				string today = DateTime.Now.ToShortDateString().Replace("/", "-") + ".log";
				string logFile = Path.Combine(logCDir, today);
				string msg = "[" + DateTime.Now.ToLocalTime() + "]\t" + df_level + "\t" + s;

				// The file is opened, appended to and closed for every message.
				StreamWriter w = File.AppendText(logFile);
				w.WriteLine(msg);
				w.Close();
			}
		}

		/// <summary>
		/// Local variables named DIDHolder in regDID and generateHttpReq are List&lt;string&gt;
		/// values, not instances of this settings class.
		/// </summary>
		public class DIDHolder : ApplicationSettingsBase 
		{

			[System.Configuration.SettingsSerializeAs(System.Configuration.SettingsSerializeAs.Xml)]
			[System.Configuration.UserScopedSetting()]
			public System.Collections.Specialized.ListDictionary DIDList { get; set; }
		}

	}

}
