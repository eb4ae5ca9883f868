// Part of the game server stand-in: its web side. The server status, the newest version
// ("version|url"), the server list and the banner pages are plain texts; the pay web service
// answers a kept order with a result code (4, not paid, unless a test sets another).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;

public partial class GameServer
{
	/// <summary>The key the game hashes a kept order with.</summary>
	const string cPayHashKey = "YOUR_PAY_HASH_KEY";

	/// <summary>What the pay web service answers a kept order with a right hash: 0 paid, 1 bad
	/// data, 2 already kept, 3 under maintenance, 4 not paid (the billing's answer).</summary>
	public string mPayAnswer = "4";

	void WebLoop()
	{
		try
		{
			while (true)
			{
				HttpListenerContext aContext = mWeb.GetContext();
				string aPath = aContext.Request.Url.AbsolutePath.Trim('/');
				string aText;
				int aCode = 200;
				switch (aPath)
				{
					case "ServerStatus": aText = mStatus; break;
					case "NewVersion": aText = mNewVersion + "|" + CSystem.WebRoot + "Download/"; break;
					case "ServerList": aText = "Stand-in server\n"; break;
					case "WebService": aText = WebService(aContext.Request); break;
					default:
						aText = aPath.StartsWith("Web/") ? "<html><body>" + aPath.Substring(4) + "</body></html>" : "Error";
						aCode = aPath.StartsWith("Web/") ? 200 : 404;
						break;
				}
				byte[] aBytes = Encoding.UTF8.GetBytes(aText);
				aContext.Response.StatusCode = aCode;
				aContext.Response.OutputStream.Write(aBytes, 0, aBytes.Length);
				aContext.Response.Close();
			}
		}
		catch (Exception)
		{
		}
	}

	/// <summary>
	/// The pay web service's answer to a kept order: 1 when its hash does not match, else
	/// mPayAnswer.
	/// </summary>
	string WebService(HttpListenerRequest iRequest)
	{
		Dictionary<string, string> aForm = new Dictionary<string, string>();
		using (StreamReader aReader = new StreamReader(iRequest.InputStream, Encoding.UTF8))
			foreach (string aPair in aReader.ReadToEnd().Split('&'))
				if (aPair.Contains('='))
					aForm[aPair.Substring(0, aPair.IndexOf('='))] = aPair.Substring(aPair.IndexOf('=') + 1);
		string aSigned = aForm.GetValueOrDefault("uid") + aForm.GetValueOrDefault("serverno") + aForm.GetValueOrDefault("flow") + aForm.GetValueOrDefault("message");
		if (aForm.GetValueOrDefault("hash") != (aSigned + cPayHashKey).ToMD5().ToLower())
			return "1";
		return mPayAnswer;
	}
}
