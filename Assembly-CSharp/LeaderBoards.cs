/*
 * Talks to a remote leaderboard web API over HTTPS with blocking calls that run on the caller's
 * thread. Each web method sets a process-wide certificate check, form-encodes the shared key, game
 * id and its own fields, and POSTs them. Methods that need an answer parse the XML reply for an
 * error or best_score element. The score-posting methods only close the response. The two static
 * fields are the only shared state, and the methods need no call order; CheckInternet only reads
 * device reachability.
 */
using System;
using UnityEngine;
using System.IO;
using System.Text;
using System.Net;
using System.Xml; 
using System.Net.Security; 
using System.Security.Cryptography.X509Certificates;

public class LeaderBoards
{
	/// <summary>
	/// Sent unescaped as the api_key field in every request, so it must hold no characters that
	/// need URL encoding; the game id below is sent the same way.
	/// </summary>
	private static string Scoreoid_API_Key = "YOUR_SCOREOID_API_KEY";
	private static string Scoreoid_GameID = "YOUR_SCOREOID_GAME_ID";
	
	/// <summary>
	/// Registers a username and returns false only when the first error element's text is exactly
	/// the already-exists message. Any other error, or none, returns true. Network failures and
	/// non-success statuses throw from GetResponse, and malformed XML throws from LoadXml.
	/// </summary>
	public static bool CreatePlayer (string name)
	{
		
		// ServicePointManager is process-wide, so this affects every later HTTPS request in the
		// app. It accepts a certificate only when no policy errors were reported, and each method
		// repeats it.
		System.Net.ServicePointManager.ServerCertificateValidationCallback = 
			delegate(System.Object obj, X509Certificate certificate, 
			X509Chain chain, 
			SslPolicyErrors errors) {return(errors == SslPolicyErrors.None);};
		
		// Build request body
		string PostBody = "api_key="+Scoreoid_API_Key+"&game_id="+Scoreoid_GameID+"&response=XML&username="+Uri.EscapeDataString(name);
		string WebAddressUsed = "https://api.scoreoid.com/v1/createPlayer";
		HttpWebRequest WebRequestManifest= (HttpWebRequest) WebRequest.Create(WebAddressUsed); 
		// HTTP/1.0 without keep-alive gives each call its own connection, closed afterwards.
		WebRequestManifest.KeepAlive = false; 
		WebRequestManifest.ProtocolVersion = HttpVersion.Version10; 
		WebRequestManifest.Method = "POST"; 
		// ASCII suffices because EscapeDataString leaves only ASCII in the username; ContentLength
		// must equal the number of bytes written below.
		byte[] PostBytes = Encoding.ASCII.GetBytes(PostBody); 
		WebRequestManifest.ContentType = "application/x-www-form-urlencoded"; 
		WebRequestManifest.ContentLength = PostBytes.Length;
		Stream RequestStream = WebRequestManifest.GetRequestStream(); 
		RequestStream.Write(PostBytes, 0, PostBytes.Length); 
		RequestStream.Close();
		
		// Blocks until the server answers; a non-success status throws WebException here, before
		// any XML is read.
		HttpWebResponse WebResponseManifest = (HttpWebResponse) WebRequestManifest.GetResponse(); 
		// capture response
		string XmlResponse = new StreamReader(WebResponseManifest.GetResponseStream()).ReadToEnd();
		WebResponseManifest.Close();
		
		
		// Read XML response
		XmlDocument xmlResults = new XmlDocument();
		xmlResults.LoadXml(XmlResponse);
		
		XmlNodeList errorNodes = xmlResults.GetElementsByTagName("error");
		if (errorNodes.Count > 0) {
		
			// Example: an error element holding that exact sentence returns false; any other
			// message falls through to true.
			if (errorNodes[0].InnerText.Equals("A player with that username already exists"))
				return false;
		}
		return true;
	}
	
	/// <summary>
	/// Returns true when the reply contains any error element and false when it has none; no player
	/// data is read.
	/// </summary>
	public static bool GetPlayer (string name)
	{
		System.Net.ServicePointManager.ServerCertificateValidationCallback = 
			delegate(System.Object obj, X509Certificate certificate, 
			X509Chain chain, 
			SslPolicyErrors errors) {return(errors == SslPolicyErrors.None);};
		
		// Build request body
		string PostBody = "api_key="+Scoreoid_API_Key+"&game_id="+Scoreoid_GameID+"&response=XML&username="+Uri.EscapeDataString(name);
		string WebAddressUsed = "https://api.scoreoid.com/v1/getPlayer";
		Debug.Log(WebAddressUsed);
		HttpWebRequest WebRequestManifest= (HttpWebRequest) WebRequest.Create(WebAddressUsed); 
		WebRequestManifest.KeepAlive = false; 
		WebRequestManifest.ProtocolVersion = HttpVersion.Version10; 
		WebRequestManifest.Method = "POST"; 
		byte[] PostBytes = Encoding.ASCII.GetBytes(PostBody); 
		WebRequestManifest.ContentType = "application/x-www-form-urlencoded"; 
		WebRequestManifest.ContentLength = PostBytes.Length;
		Stream RequestStream = WebRequestManifest.GetRequestStream(); 
		RequestStream.Write(PostBytes, 0, PostBytes.Length); 
		RequestStream.Close();
		
		HttpWebResponse WebResponseManifest = (HttpWebResponse) WebRequestManifest.GetResponse(); 
		// capture response
		string XmlResponse = new StreamReader(WebResponseManifest.GetResponseStream()).ReadToEnd();
		WebResponseManifest.Close();
		
		// Read XML response
		XmlDocument xmlResults = new XmlDocument();
		xmlResults.LoadXml(XmlResponse);
		
		XmlNodeList errorNodes = xmlResults.GetElementsByTagName("error");
		if (errorNodes.Count > 0) {
			
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Posts a score to a different host and path than the other calls. The body is never read, so
	/// failure shows only as an exception from the request or GetResponse.
	/// </summary>
	public static void CreateScore (string name, int score)
	{
		System.Net.ServicePointManager.ServerCertificateValidationCallback = 
			delegate(System.Object obj, X509Certificate certificate, 
			X509Chain chain, 
			SslPolicyErrors errors) {return(errors == SslPolicyErrors.None);};
		
		// Build request body
		string PostBody = "api_key="+Scoreoid_API_Key+"&game_id="+Scoreoid_GameID+"&response=XML&username="+Uri.EscapeDataString(name)+"&score="+score;
		string WebAddressUsed = "https://www.scoreoid.com/api/createScore";
		HttpWebRequest WebRequestManifest= (HttpWebRequest) WebRequest.Create(WebAddressUsed); 
		WebRequestManifest.KeepAlive = false; 
		WebRequestManifest.ProtocolVersion = HttpVersion.Version10; 
		WebRequestManifest.Method = "POST"; 
		byte[] PostBytes = Encoding.ASCII.GetBytes(PostBody); 
		WebRequestManifest.ContentType = "application/x-www-form-urlencoded"; 
		WebRequestManifest.ContentLength = PostBytes.Length;
		Stream RequestStream = WebRequestManifest.GetRequestStream(); 
		RequestStream.Write(PostBytes, 0, PostBytes.Length); 
		RequestStream.Close();
		
		// capture response
		HttpWebResponse WebResponseManifest = (HttpWebResponse) WebRequestManifest.GetResponse();
		WebResponseManifest.Close();
		
	}
	
	/// <summary>
	/// Same fields as CreateScore but sent to the increment endpoint, with the same status-only
	/// checking.
	/// </summary>
	public static void IncrementScore (string name, int score)
	{
		System.Net.ServicePointManager.ServerCertificateValidationCallback = 
			delegate(System.Object obj, X509Certificate certificate, 
			X509Chain chain, 
			SslPolicyErrors errors) {return(errors == SslPolicyErrors.None);};
		
		// Build request body
		string PostBody = "api_key="+Scoreoid_API_Key+"&game_id="+Scoreoid_GameID+"&response=XML&username="+Uri.EscapeDataString(name)+"&score="+score;
		string WebAddressUsed = "https://api.scoreoid.com/v1/incrementScore";
		HttpWebRequest WebRequestManifest= (HttpWebRequest) WebRequest.Create(WebAddressUsed); 
		WebRequestManifest.KeepAlive = false; 
		WebRequestManifest.ProtocolVersion = HttpVersion.Version10; 
		WebRequestManifest.Method = "POST"; 
		byte[] PostBytes = Encoding.ASCII.GetBytes(PostBody); 
		WebRequestManifest.ContentType = "application/x-www-form-urlencoded"; 
		WebRequestManifest.ContentLength = PostBytes.Length;
		Stream RequestStream = WebRequestManifest.GetRequestStream(); 
		RequestStream.Write(PostBytes, 0, PostBytes.Length); 
		RequestStream.Close();
		
		// capture response
		HttpWebResponse WebResponseManifest = (HttpWebResponse) WebRequestManifest.GetResponse();
		WebResponseManifest.Close();
		
	}
	
	/// <summary>
	/// Returns the first best_score element as an int, or 0 when there is none. For example,
	/// &lt;best_score&gt;1250&lt;/best_score&gt; yields 1250, while an error reply also yields 0,
	/// indistinguishable from a real best of 0.
	/// </summary>
	public static int GetBestScore ()
	{
		System.Net.ServicePointManager.ServerCertificateValidationCallback = 
			delegate(System.Object obj, X509Certificate certificate, 
			X509Chain chain, 
			SslPolicyErrors errors) {return(errors == SslPolicyErrors.None);};
		
		// Build request body
		string PostBody = "api_key="+Scoreoid_API_Key+"&game_id="+Scoreoid_GameID+"&response=XML&field=best_score";
		string WebAddressUsed = "https://api.scoreoid.com/v1/getGameTop";
		HttpWebRequest WebRequestManifest= (HttpWebRequest) WebRequest.Create(WebAddressUsed); 
		WebRequestManifest.KeepAlive = false; 
		WebRequestManifest.ProtocolVersion = HttpVersion.Version10; 
		WebRequestManifest.Method = "POST"; 
		byte[] PostBytes = Encoding.ASCII.GetBytes(PostBody); 
		WebRequestManifest.ContentType = "application/x-www-form-urlencoded"; 
		WebRequestManifest.ContentLength = PostBytes.Length;
		Stream RequestStream = WebRequestManifest.GetRequestStream(); 
		RequestStream.Write(PostBytes, 0, PostBytes.Length); 
		RequestStream.Close();
		
		HttpWebResponse WebResponseManifest = (HttpWebResponse) WebRequestManifest.GetResponse(); 
		// capture response
		string XmlResponse = new StreamReader(WebResponseManifest.GetResponseStream()).ReadToEnd();
		WebResponseManifest.Close();
		
		// Read XML response
		XmlDocument xmlResults = new XmlDocument();
		xmlResults.LoadXml(XmlResponse);
		
		XmlNodeList bestScoreNodes = xmlResults.GetElementsByTagName("best_score");
		if (bestScoreNodes.Count > 0) {
			
			// Non-numeric text throws FormatException and values beyond int throw
			// OverflowException; both reach the caller.
			return Convert.ToInt32(bestScoreNodes[0].InnerText);
		}
		return 0;
	}
	
	/// <summary>
	/// True only for local-area-network reachability; carrier data or no network gives false. No
	/// request is made, so the server may still be unreachable.
	/// </summary>
	public static bool CheckInternet ()
	{
		bool myReturn = false;
		if (iPhoneSettings.internetReachability == iPhoneNetworkReachability.ReachableViaLocalAreaNetwork) {
			myReturn = true;
		}
		return myReturn;
	}
}
