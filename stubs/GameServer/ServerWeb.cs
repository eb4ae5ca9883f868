// Part of the game server stand-in: its web side. The server status, the newest version
// ("version|url"), the server list and the banner pages are plain texts.
using System;
using System.Net;
using System.Text;

public partial class GameServer
{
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
}
