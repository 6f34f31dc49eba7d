/*
 * Client for a remote service: most calls send a function name and one string parameter as a JSON
 * body, over requests that share one cookie container, the proxy settings and upload and download
 * counters. Synchronous calls go through InvokeApi and Post. Calls given a callback are queued by
 * Enqueue and sent in batches through ProcessBatch and PostBatch by a PollLoop thread, guarded by
 * syncRoot and a generation counter that SetRunning bumps. Both paths watch replies for
 * not-logged-in or kicked-out status and reset the session while the client still believes it is
 * logged in. SyncClock derives the offsets used by GetAdjustedNow and GetServerNow.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public static partial class TradingApi
{
	/// <summary>
	/// Created the first time SyncClock runs and reused afterwards; it routes the reply to
	/// OnServerOffsetReply.
	/// </summary>
	private static ResultCallback serverOffsetCallback;
	/// <summary>
	/// Fed with the reply string length in characters after each request, not the byte count on the
	/// wire.
	/// </summary>
	private static WelreTro.Utils.SpeedStats downloadStats = new WelreTro.Utils.SpeedStats();
	private static WelreTro.Utils.SpeedStats uploadStats = new WelreTro.Utils.SpeedStats();
	/// <summary>
	/// Shared by every request from CreateRequest, so cookies the server sets on one reply are sent
	/// with all later calls.
	/// </summary>
	private static System.Net.CookieContainer cookies = new System.Net.CookieContainer();
	/// <summary>
	/// Each request moves this to 30 seconds after its start. It keeps that value after the request
	/// ends until the next request moves it again.
	/// </summary>
	private static DateTime deadline = DateTime.MaxValue;
	/// <summary>
	/// Guarded by syncRoot. TakePending swaps out the whole list, so whoever takes it owns every
	/// call in it.
	/// </summary>
	private static List<PendingCall> pendingCalls = new List<PendingCall>();
	private static Object syncRoot = new Object();
	private static bool isRunning = false;
	/// <summary>
	/// Incremented on every change of isRunning. PollLoop and ProcessBatch compare against it so
	/// that work started before a stop or restart ends or is discarded.
	/// </summary>
	private static int generation = 0;
	/// <summary>
	/// Used only when the queue is empty; a non-empty queue is sent without waiting.
	/// </summary>
	private static int pollIntervalMs = 400;
	/// <summary>
	/// Upper limit on how many queued calls go into one PostBatch request.
	/// </summary>
	private static int batchSize = 200;
	private static double clockOffsetMs = 0D;
	private static int serverOffsetSeconds = 0;

	public static System.Data.DataTable ParseDataTable(string json)
	{
		// Throws on malformed JSON. The selected property is converted to a DataTable by Json.NET;
		// if that property is absent, the indexer yields null and the ToObject call throws.
		var reply = Newtonsoft.Json.Linq.JObject.Parse(json);
		return reply[CallerInspector.amt(-1676000764)].ToObject<System.Data.DataTable>();
	}

	public static double DownloadSpeed()
	{
		return downloadStats.Speed;
	}

	public static double UploadSpeed()
	{
		return uploadStats.Speed;
	}

	public static string GetServerUrl()
	{
		return CallerInspector.amt(-1676000752);
	}

	public static IWebProxy CreateProxy()
	{
		// Stays null when the proxy setting is off.
		IWebProxy result = null;
		if (SettingsStore.GetUseProxy())
		{
			// With this setting on, the system default proxy is used and the host, port and
			// credential settings are ignored.
			if (SettingsStore.GetShowSplash())
			{
				result = WebRequest.DefaultWebProxy;
			}
			else
			{
				System.Net.WebProxy webProxy = new System.Net.WebProxy(SettingsStore.GetProxyHost(), SettingsStore.GetProxyPort());
				// Either uses the logged-on Windows credentials or builds explicit ones. When the
				// contact e-mail setting is non-empty, it is passed as the NetworkCredential
				// domain.
				if (SettingsStore.GetAllowRemote())
				{
					webProxy.UseDefaultCredentials = true;
					webProxy.Credentials = CredentialCache.DefaultCredentials;
				}
				else
				{
					webProxy.Credentials = string.IsNullOrEmpty(SettingsStore.GetContactEmail())
						? new NetworkCredential(SettingsStore.GetProxyUser(), SettingsStore.GetProxyPassword())
						: new NetworkCredential(SettingsStore.GetProxyUser(), SettingsStore.GetProxyPassword(), SettingsStore.GetContactEmail());
				}

				result = webProxy;
			}
		}

		return result;
	}

	private static System.Net.HttpWebRequest CreateRequest(string path)
	{
		// The target is a fixed base address followed by the given path. Responses compressed with
		// gzip or deflate are decompressed automatically before ReadToEnd sees them.
		System.Net.HttpWebRequest httpWebRequest = (System.Net.HttpWebRequest)WebRequest.Create(new Uri(CallerInspector.amt(-1676000541) + path));
		httpWebRequest.CookieContainer = cookies;
		httpWebRequest.Method = CallerInspector.amt(-1676000549);
		httpWebRequest.ContentType = CallerInspector.amt(-1676000556);
		httpWebRequest.AutomaticDecompression = (DecompressionMethods.GZip | DecompressionMethods.Deflate);
		// Proxy is assigned only when the setting is on. Otherwise the request keeps the framework
		// default proxy instead of being forced to null, which would bypass it.
		if (SettingsStore.GetUseProxy())
		{
			httpWebRequest.Proxy = CreateProxy();
		}

		return httpWebRequest;
	}

	private static LoginResponse Post(string function, string parameter)
	{
		TextWriter textWriter = null;
		StreamReader streamReader = null;
		Stream stream = null;
		WebResponse webResponse = null;
		System.Net.HttpWebRequest httpWebRequest = CreateRequest(CallerInspector.amt(-1676000630));
		textWriter = null;
		streamReader = null;
		stream = null;
		webResponse = null;
		// Assigned before the request is sent, so GetDeadline reflects this call while it is in
		// flight.
		deadline = DateTime.Now.AddSeconds(30D);
		string text = string.Empty;

		try
		{
			textWriter = new StreamWriter(httpWebRequest.GetRequestStream());
			JObject j = new JObject();
			// The body is a JSON object carrying the function name and the parameter as two string
			// properties.
			j[CallerInspector.amt(-1676000635)] = function;
			j[CallerInspector.amt(-1676000624)] = parameter;
			string jsonContent = j.ToString();
			textWriter.Write(jsonContent);
			textWriter.Close();
			textWriter = null;
			uploadStats.PushData(jsonContent.Length);
			webResponse = httpWebRequest.GetResponse();
			stream = webResponse.GetResponseStream();
			streamReader = new StreamReader(stream, System.Text.Encoding.UTF8);
			text = streamReader.ReadToEnd();
			downloadStats.PushData(text.Length);
			// When the reply starts with this prefix, the first five characters and the last one
			// are dropped. For example, a 20-character reply becomes the 14 characters starting at
			// index 5.
			if (text.StartsWith(CallerInspector.amt(-1676000916)))
			{
				text = text.Substring(5, text.Length - 6);
			}

			return JsonConvert.DeserializeObject<LoginResponse>(text);
		}
		catch (Exception ex)
		{
			// An error status comes as a WebException whose response holds the connection.
			if (ex is WebException && ((WebException)ex).Response != null)
			{
				((WebException)ex).Response.Close();
			}

			// Logs the reply text read so far, which stays empty if the failure happened before or
			// during the read, and then rethrows so the caller decides how to report it.
			WelreTro.Utils.Log.Write(CallerInspector.amt(-1676000904) + text + CallerInspector.amt(-1676008932) + ex.Message + CallerInspector.amt(-1676008932) + ex.StackTrace);
			throw;
		}
		finally
		{
			if (textWriter != null)
			{
				textWriter.Close();
			}

			if (streamReader != null)
			{
				streamReader.Close();
			}

			if (stream != null)
			{
				stream.Close();
			}

			if (webResponse != null)
			{
				webResponse.Close();
			}
		}
	}

	private static LoginResponse[] PostBatch(string[] functions)
	{
		TextWriter textWriter = null;
		StreamReader streamReader = null;
		Stream stream = null;
		WebResponse webResponse = null;
		System.Net.HttpWebRequest httpWebRequest = CreateRequest(CallerInspector.amt(-1676000952));
		textWriter = null;
		streamReader = null;
		stream = null;
		webResponse = null;
		deadline = DateTime.Now.AddSeconds(30D);
		string text = string.Empty;

		try
		{
			textWriter = new StreamWriter(httpWebRequest.GetRequestStream());
			JObject j = new JObject();
			// All queued calls travel as one JSON array of pre-joined strings. The reply array is
			// matched back to the calls by position.
			j[CallerInspector.amt(-1676000958)] = new JArray(functions);
			string jsonContent = j.ToString();
			textWriter.Write(jsonContent);
			textWriter.Close();
			textWriter = null;
			uploadStats.PushData(jsonContent.Length);
			webResponse = httpWebRequest.GetResponse();
			stream = webResponse.GetResponseStream();
			streamReader = new StreamReader(stream, System.Text.Encoding.UTF8);
			text = streamReader.ReadToEnd();
			downloadStats.PushData(text.Length);
			if (text.StartsWith(CallerInspector.amt(-1676000916)))
			{
				text = text.Substring(5, text.Length - 6);
			}

			return JsonConvert.DeserializeObject<LoginResponse[]>(text);
		}
		catch (Exception ex)
		{
			// An error status comes as a WebException whose response holds the connection.
			if (ex is WebException && ((WebException)ex).Response != null)
			{
				((WebException)ex).Response.Close();
			}

			WelreTro.Utils.Log.Write(CallerInspector.amt(-1676000930) + text + CallerInspector.amt(-1676008932) + ex.Message + CallerInspector.amt(-1676008932) + ex.StackTrace);
			throw;
		}
		finally
		{
			if (textWriter != null)
			{
				textWriter.Close();
			}

			if (streamReader != null)
			{
				streamReader.Close();
			}

			if (stream != null)
			{
				stream.Close();
			}

			if (webResponse != null)
			{
				webResponse.Close();
			}
		}
	}

	/// <summary>
	/// Unlike Post, the body is a fixed string rather than a JSON object, and the whole reply is
	/// deserialized as a single long.
	/// </summary>
	public static long GetServerTicks()
	{
		System.Net.HttpWebRequest httpWebRequest = CreateRequest(CallerInspector.amt(-1676000991));
		TextWriter textWriter = new StreamWriter(httpWebRequest.GetRequestStream());
		textWriter.Write(CallerInspector.amt(-1676000966));
		textWriter.Close();
		StreamReader streamReader = null;
		Stream stream = null;
		WebResponse webResponse = null;
		deadline = DateTime.Now.AddSeconds(30D);
		string text = string.Empty;

		try
		{
			uploadStats.PushData(CallerInspector.amt(-1676000966).Length);
			webResponse = httpWebRequest.GetResponse();
			stream = webResponse.GetResponseStream();
			streamReader = new StreamReader(stream, System.Text.Encoding.UTF8);
			text = streamReader.ReadToEnd();
			downloadStats.PushData(text.Length);
			if (text.StartsWith(CallerInspector.amt(-1676000916)))
			{
				text = text.Substring(5, text.Length - 6);
			}

			return JsonConvert.DeserializeObject<long>(text);
		}
		catch (Exception ex)
		{
			// An error status comes as a WebException whose response holds the connection.
			if (ex is WebException && ((WebException)ex).Response != null)
			{
				((WebException)ex).Response.Close();
			}

			WelreTro.Utils.Log.Write(CallerInspector.amt(-1676000971) + text + CallerInspector.amt(-1676008932) + ex.Message + CallerInspector.amt(-1676008932) + ex.StackTrace);
			throw;
		}
		finally
		{
			if (streamReader != null)
			{
				streamReader.Close();
			}

			if (stream != null)
			{
				stream.Close();
			}

			if (webResponse != null)
			{
				webResponse.Close();
			}
		}
	}

	public static DateTime GetDeadline()
	{
		return deadline;
	}

	public static bool GetIsRunning()
	{
		return isRunning;
	}

	public static void SetRunning(bool value)
	{
		// A lock statement re-enters on the same thread, so a callback run by DiscardPending that
		// calls Enqueue again does not deadlock here.
		lock (syncRoot)
		{
			if (isRunning != value)
			{
				// Queued calls are completed as Discarded before the flag flips, so no call waits
				// across a stop or restart.
				DiscardPending();
				isRunning = value;
				generation += 1;
				if (isRunning)
				{
					// The new thread receives the new generation; any older loop sees the mismatch
					// at its next check and exits.
					new Thread(PollLoop).Start(generation);
				}
			}
		}
	}

	private static void Enqueue(PendingCall call)
	{
		lock (syncRoot)
		{
			// When polling is stopped, the callback runs right away on the caller's thread while
			// syncRoot is held, instead of the call being queued.
			if (!isRunning)
			{
				LoginResponse response = new LoginResponse();
				response.Status = ResultCode.Discarded;
				call.Complete(response);
			}
			else
			{
				pendingCalls.Add(call);
			}
		}
	}

	private static List<PendingCall> TakePending()
	{
		lock (syncRoot)
		{
			if (pendingCalls.Count == 0)
			{
				// Returns a fresh empty list instead of swapping, so the shared list is not
				// replaced when there is nothing to take.
				return new List<PendingCall>();
			}

			List<PendingCall> list = pendingCalls;
			pendingCalls = new List<PendingCall>();
			return list;
		}
	}

	private static void DiscardAll(List<PendingCall> calls)
	{
		LoginResponse response;
		foreach (PendingCall call in calls)
		{
			// Each call gets its own response object, so one callback changing it cannot affect
			// another.
			response = new LoginResponse();
			response.Status = ResultCode.Discarded;
			call.Complete(response);
		}
	}

	private static void DiscardPending()
	{
		DiscardAll(TakePending());
	}

	public static int GetPollIntervalMs()
	{
		return pollIntervalMs;
	}

	public static void SetPollIntervalMs(int value)
	{
		pollIntervalMs = value;
	}

	public static int GetBatchSize()
	{
		return batchSize;
	}

	public static void SetBatchSize(int value)
	{
		batchSize = value;
	}

	private static void ProcessBatch(List<PendingCall> calls)
	{
		if (!isRunning)
		{
			DiscardAll(calls);
			return;
		}

		int index = 0;
		LoginResponse[] responses = null;
		List<string> requests = new List<string>();
		foreach (PendingCall call in calls)
		{
			// The order of this list fixes the position each call's reply must have in the
			// response array.
			requests.Add(call.GetFunctionName() + CallerInspector.amt(-1676001017) + call.GetParameter());
		}

		if (requests.Count > 0)
		{
			try
			{
				// Both values are captured before the request. A change during the network round
				// trip then makes the replies count as stale.
				int changeCount = SettingsStore.GetChangeCount();
				int currentGeneration = generation;
				responses = PostBatch(requests.ToArray());
				index = 0;
				while (index < calls.Count)
				{
					if (currentGeneration == generation && isRunning)
					{
						// If the server returns fewer replies than calls, the calls without a
						// reply are completed as NotLoggedIn.
						if (index < responses.Length)
						{
							calls[index].Complete(responses[index]);
							// Resets the session only while logged in, not shutting down, and
							// unchanged since the batch was sent. After the first reset the mode
							// is no longer LoggedIn, so later replies in the same batch do not
							// reset it again.
							if (!WelreTro.Utils.ShutdownSignal.NeedToStop && SettingsStore.GetCurrentMode() == AppMode.LoggedIn && changeCount == SettingsStore.GetChangeCount() && (responses[index].Status == ResultCode.NotLoggedIn || responses[index].Status == ResultCode.KickedOut))
							{
								SettingsStore.SetCurrentMode(responses[index].Status == ResultCode.NotLoggedIn ? AppMode.NotLoggedIn : AppMode.KickedOut);
								SettingsStore.LogMessage(CallerInspector.amt(-1676000993));
								MainForm.ResetSession();
							}
						}
						else
						{
							LoginResponse response = new LoginResponse();
							response.Status = ResultCode.NotLoggedIn;
							calls[index].Complete(response);
						}
					}
					else
					{
						LoginResponse discarded = new LoginResponse();
						discarded.Status = ResultCode.Discarded;
						calls[index].Complete(discarded);
					}

					index++;
				}
			}
			catch (Exception ex)
			{
				LoginResponse failure = new LoginResponse();
				failure.Status = ResultCode.Exception;
				// Only one level of InnerException is unwrapped.
				if (ex.InnerException != null)
				{
					ex = ex.InnerException;
				}

				failure.Message = ex.GetType().FullName + CallerInspector.amt(-1676000758) + ex.Message + CallerInspector.amt(-1676000758) + ex.StackTrace;
				// A failure in PostBatch happens with index at zero, so every call gets this one
				// shared failure object. If a callback throws, the calls from that index onward
				// receive it.
				while (index < calls.Count)
				{
					calls[index].Complete(failure);
					index++;
				}
			}
		}
	}

	/// <summary>
	/// Keeps the generation it was started for, so a restart ends this loop. It sleeps only when the
	/// queue is empty, and a full queue is drained without pause.
	/// </summary>
	private static void PollLoop(object startGeneration)
	{
		int pollGeneration = (int)startGeneration;
		while (!WelreTro.Utils.ShutdownSignal.NeedToStop && isRunning && pollGeneration == generation)
		{
			List<PendingCall> pending = TakePending();
			if (pending.Count > 0)
			{
				// For example, 450 pending calls with batchSize 200 are sent as 200, 200 and 50. A
				// batchSize of zero or less sends each call alone, because the count check is true
				// after every add.
				List<PendingCall> batch = new List<PendingCall>();
				foreach (PendingCall call in pending)
				{
					batch.Add(call);
					if (batch.Count >= batchSize)
					{
						ProcessBatch(batch);
						batch = new List<PendingCall>();
					}
				}

				if (batch.Count > 0)
				{
					ProcessBatch(batch);
				}
			}
			else
			{
				WelreTro.Utils.ShutdownSignal.Wait(pollIntervalMs);
			}
		}
	}

	public static DateTime GetAdjustedNow()
	{
		// Local time corrected by the millisecond offset that SyncClock measured.
		return DateTime.Now.AddMilliseconds(clockOffsetMs);
	}

	public static DateTime GetServerNow()
	{
		// Adds the whole-second server offset on top. For example, clockOffsetMs 1500 and
		// serverOffsetSeconds 3600 give local time plus 1 hour 1.5 seconds.
		return DateTime.Now.AddMilliseconds(clockOffsetMs).AddSeconds(serverOffsetSeconds);
	}

	public static LoginResponse InvokeApi(string function, string parameter)
	{
		LoginResponse result;
		try
		{
			// Captured before the call so that a NotLoggedIn reply arriving after a logout or
			// re-login does not reset the new session.
			int changeCount = SettingsStore.GetChangeCount();
			LoginResponse response = Post(function, parameter);
			if (!WelreTro.Utils.ShutdownSignal.NeedToStop && SettingsStore.GetCurrentMode() == AppMode.LoggedIn && changeCount == SettingsStore.GetChangeCount())
			{
				if (response.Status == ResultCode.NotLoggedIn || response.Status == ResultCode.KickedOut)
				{
					SettingsStore.SetCurrentMode(response.Status == ResultCode.NotLoggedIn ? AppMode.NotLoggedIn : AppMode.KickedOut);
					MainForm.ResetSession();
				}
			}

			result = response;
		}
		catch (Exception ex)
		{
			if (ex.InnerException != null)
			{
				ex = ex.InnerException;
			}

			LoginResponse failure = new LoginResponse();
			// Fields is set to an empty array so that callers checking Fields.Length before
			// reading Fields[0] see zero rather than null. Post has already logged the details;
			// here only the message is kept.
			failure.Fields = new string[0];
			failure.Status = ResultCode.Exception;
			failure.Message = ex.Message;
			result = failure;
		}

		return result;
	}

	public static LoginResponse CheckSession()
	{
		return InvokeApi(CallerInspector.amt(-1676000817), string.Empty);
	}

	public static LoginResponse Login(string user, string password)
	{
		SettingsStore.FetchLatestVersionInfo();
		// The session check must come first because its reply carries the RSA public key: the
		// modulus in Fields[0] and the exponent in Fields[1], both base64.
		LoginResponse response = CheckSession();
		if (response.Status != ResultCode.NoException)
		{
			return response;
		}

		RSAParameters rSAParameters = default(RSAParameters);
		rSAParameters.Modulus = Convert.FromBase64String(response.Fields[0]);
		rSAParameters.Exponent = Convert.FromBase64String(response.Fields[1]);
		string text = SettingsStore.LoadInstallPath() + CallerInspector.amt(-1676000826);
		if (SettingsStore.IsInstalled())
		{
			text += CallerInspector.amt(-1676000856);
		}
		else
		{
			text += CallerInspector.amt(-1676000815);
		}

		text += CallerInspector.amt(-1676000861);
		// Joins the credentials, version data, machine key and install path with one separator and
		// sends the joined text only in RSA-encrypted, base64 form.
		string text2 = user + CallerInspector.amt(-1676013281) + password + CallerInspector.amt(-1676013281) + SettingsStore.GetCachedVersion() + CallerInspector.amt(-1676013281) + NoticeForm.GetCachedMachineKey() + CallerInspector.amt(-1676013281) + text + CallerInspector.amt(-1676013281) + SettingsStore.GetLatestVersion() + CallerInspector.amt(-1676013281) + SettingsStore.GetDownloadUrl();
		text2 = Convert.ToBase64String(WelreTro.Utils.RSAEncryptionHelper.Encrypt(text2, rSAParameters).ToArray());
		return InvokeApi(CallerInspector.amt(-1676000833), text2);
	}

	public static LoginResponse ChangePassword(string first, string second)
	{
		LoginResponse response = CheckSession();
		if (response.Status != ResultCode.NoException)
		{
			return response;
		}

		RSAParameters rSAParameters = default(RSAParameters);
		rSAParameters.Modulus = Convert.FromBase64String(response.Fields[0]);
		rSAParameters.Exponent = Convert.FromBase64String(response.Fields[1]);
		// The two values are joined and RSA-encrypted with the session key in the same way as in
		// Login.
		string text = first + CallerInspector.amt(-1676013281) + second;
		text = Convert.ToBase64String(WelreTro.Utils.RSAEncryptionHelper.Encrypt(text, rSAParameters).ToArray());
		return InvokeApi(CallerInspector.amt(-1676000842), text);
	}

	public static LoginResponse Logout()
	{
		// Cleared before the request, so the flag is off even when the logout call fails.
		SettingsStore.SetIsActive(false);
		return InvokeApi(CallerInspector.amt(-1676000896), string.Empty);
	}

	public static LoginResponse RequestRebuild(ConnectionKind kind, long value)
	{
		// The parameter carries the enum member's name from ToString, not its numeric value.
		return InvokeApi(CallerInspector.amt(-1676000872), kind.ToString() + CallerInspector.amt(-1676013281) + value);
	}

	public static string[] GetTableStatements(string value)
	{
		List<string> list = new List<string>();
		LoginResponse response = InvokeApi(CallerInspector.amt(-1676000880), value);
		if (response.Status == ResultCode.NoException && response.Fields.Length > 0 && !string.IsNullOrEmpty(response.Fields[0]))
		{
			// Splits the first field on '#'. For example, "a#b" gives two entries, and failure or
			// an empty field gives an empty array.
			list.AddRange(response.Fields[0].Split('#'));
		}

		return list.ToArray();
	}

	public static string[] GetUpgradeStatements(string value, long id)
	{
		LoginResponse response = InvokeApi(CallerInspector.amt(-1676001173), value + CallerInspector.amt(-1676013281) + id);
		if (response.Status == ResultCode.NoException)
		{
			return response.Fields;
		}

		// Returns null on failure, so it can be told apart from a successful reply with no
		// statements.
		return null;
	}

	public static long GetDatabaseDate(string value)
	{
		long result = 0L;
		LoginResponse response = InvokeApi(CallerInspector.amt(-1676001181), value);
		if (response.Status == ResultCode.NoException && response.Fields.Length > 0 && !string.IsNullOrEmpty(response.Fields[0]))
		{
			// Non-numeric text throws FormatException from long.Parse, and nothing here catches
			// it.
			result = long.Parse(response.Fields[0]);
		}

		return result;
	}

	public static long GetDataVersion()
	{
		long result = 0L;
		LoginResponse response = InvokeApi(CallerInspector.amt(-1676001158), string.Empty);
		if (response.Status == ResultCode.NoException && response.Fields.Length > 0 && !string.IsNullOrEmpty(response.Fields[0]))
		{
			result = long.Parse(response.Fields[0]);
		}

		return result;
	}

	public static LoginResponse CallWithParams(string first, int number, string last)
	{
		string text = first + CallerInspector.amt(-1676013281) + number.ToString() + CallerInspector.amt(-1676013281) + last;
		return InvokeApi(CallerInspector.amt(-1676001163), text);
	}

	public static LoginResponse GetByCode(string code)
	{
		return InvokeApi(CallerInspector.amt(-1676001204), code);
	}

	public static LoginResponse LoadConfig()
	{
		return InvokeApi(CallerInspector.amt(-1676001209), string.Empty);
	}

	public static LoginResponse LoadConfigFor(string value)
	{
		return InvokeApi(CallerInspector.amt(-1676001209), value);
	}

	public static LoginResponse GetPhoto()
	{
		return InvokeApi(CallerInspector.amt(-1676001185), string.Empty);
	}

	public static LoginResponse LoadItem(string value)
	{
		return InvokeApi(CallerInspector.amt(-1676001194), value);
	}

	public static LoginResponse SaveUserInfo(string p0, string p1, string p2, string p3, string p4, DateTime date, string p6, string p7, string p8, string p9, string p10, string p11, string p12, string p13)
	{
		string format = CallerInspector.amt(-1676001247);
		string text = string.Format(format, p0, p1, p2, p3, p4, date.ToString(CallerInspector.amt(-1676015091)), p6, p7, p8, p9, p10, p11, p12, p13);
		return InvokeApi(CallerInspector.amt(-1676001053), text);
	}

	public static LoginResponse SubmitOrderAmend(string p0, string p1, string p2, string p3, DateTime date, string p5, string p6, string p7, string p8)
	{
		string format = CallerInspector.amt(-1676001030);
		string text = string.Format(format, p0, p1, p2, p3, date.ToString(CallerInspector.amt(-1676015091)), p5, p6, p7, p8);
		return InvokeApi(CallerInspector.amt(-1676001068), text);
	}

	public static LoginResponse CallAsync(string value, object state, ResultCallback callback)
	{
		// With a callback, the call is queued, null is returned and the result arrives later on
		// the poll thread. Without one, the call runs synchronously.
		if (callback != null)
		{
			PendingCall call = new PendingCall(CallerInspector.amt(-1676001108), value, state, callback);
			Enqueue(call);
			return null;
		}

		return InvokeApi(CallerInspector.amt(-1676001108), value);
	}

	public static LoginResponse CallSync(string value)
	{
		return CallWithCallback(value, null);
	}

	public static LoginResponse CallWithCallback(string value, ResultCallback callback)
	{
		if (callback != null)
		{
			PendingCall call = new PendingCall(CallerInspector.amt(-1676001116), value, null, callback);
			Enqueue(call);
			return null;
		}

		return InvokeApi(CallerInspector.amt(-1676001116), value);
	}

	public static LoginResponse QueryDailyBars(string symbol, long id, MarketSnapshot snapshot, ResultCallback callback)
	{
		// The parameter is the symbol, then the snapshot's trading time or a fixed string when the
		// snapshot is null, then the id. The snapshot also goes in as state, so the callback gets
		// it back.
		string text = symbol + CallerInspector.amt(-1676013281) + (snapshot == null ? CallerInspector.amt(-1676016770) : snapshot.TradingTime.ToString()) + CallerInspector.amt(-1676013281) + id;
		if (callback != null)
		{
			PendingCall call = new PendingCall(CallerInspector.amt(-1676001089), text, snapshot, callback);
			Enqueue(call);
			return null;
		}

		return InvokeApi(CallerInspector.amt(-1676001089), text);
	}

	public static LoginResponse QueryMinuteBars(string symbol, long id, MinuteBar bar, ResultCallback callback)
	{
		string text = symbol + CallerInspector.amt(-1676013281) + (bar == null ? CallerInspector.amt(-1676016770) : bar.TradingTime.ToString()) + CallerInspector.amt(-1676013281) + id;
		if (callback != null)
		{
			PendingCall call = new PendingCall(CallerInspector.amt(-1676001098), text, bar, callback);
			Enqueue(call);
			return null;
		}

		return InvokeApi(CallerInspector.amt(-1676001098), text);
	}

	public static LoginResponse QueryTicks(string symbol, long id, QuoteRecord record, ResultCallback callback)
	{
		string text = symbol + CallerInspector.amt(-1676013281) + (record == null ? CallerInspector.amt(-1676016770) : record.TradingTime.ToString()) + CallerInspector.amt(-1676013281) + id;
		if (callback != null)
		{
			PendingCall call = new PendingCall(CallerInspector.amt(-1676001151), text, record, callback);
			Enqueue(call);
			return null;
		}

		return InvokeApi(CallerInspector.amt(-1676001151), text);
	}

	public static void SyncClock()
	{
		DateTime now = DateTime.Now;
		LoginResponse response = InvokeApi(CallerInspector.amt(-1676001128), string.Empty);
		if (response.Status != ResultCode.NoException)
		{
			clockOffsetMs = 0D;
		}
		else
		{
			// ParseExact with a null provider uses the current culture, and a reply that does not
			// match the format throws out of SyncClock.
			DateTime serverTime = DateTime.ParseExact(response.Fields[0].ToString(), CallerInspector.amt(-1676001136), null);
			// Assumes the server stamped its time halfway through the round trip. Sent at
			// 10:00:00.000, answered at .400 and stamped 10:00:01.000, the midpoint is .200,
			// giving an offset of 800 ms.
			TimeSpan roundTrip = DateTime.Now.Subtract(now);
			clockOffsetMs = serverTime.Subtract(now.AddMilliseconds(roundTrip.TotalMilliseconds / 2.0)).TotalMilliseconds;
		}

		string function = CallerInspector.amt(-1675999385);
		string parameter = string.Empty;
		if (serverOffsetCallback == null)
		{
			serverOffsetCallback = new ResultCallback(OnServerOffsetReply);
		}

		// The server-offset request goes through TaskRunner, not the queue; its reply sets
		// serverOffsetSeconds in OnServerOffsetReply.
		new TaskRunner(new PendingCall(function, parameter, null, serverOffsetCallback)).Run();
	}

	public static LoginResponse GetProjects(string value)
	{
		// Sends the same function as GetProducts, with the value appended after a language code
		// chosen by the localization flag.
		return InvokeApi(CallerInspector.amt(-1675999361), (WelreTro.Utils.LocalizeHelper.Vietnamese ? CallerInspector.amt(-1675999370) : CallerInspector.amt(-1676016778)) + CallerInspector.amt(-1676013281) + value);
	}

	public static LoginResponse GetProducts()
	{
		return InvokeApi(CallerInspector.amt(-1675999361), WelreTro.Utils.LocalizeHelper.Vietnamese ? CallerInspector.amt(-1675999370) : CallerInspector.amt(-1676016778));
	}

	public static LoginResponse GetRegionInfo()
	{
		return InvokeApi(CallerInspector.amt(-1675999410), WelreTro.Utils.LocalizeHelper.Vietnamese ? CallerInspector.amt(-1675999370) : CallerInspector.amt(-1676016778));
	}

	public static LoginResponse GetRegionInfoFor(string value)
	{
		return InvokeApi(CallerInspector.amt(-1675999399), value);
	}

	public static LoginResponse SendTriple(string first, string second, string third)
	{
		return InvokeApi(CallerInspector.amt(-1675999405), first + CallerInspector.amt(-1676013281) + second + CallerInspector.amt(-1676013281) + third);
	}

	public static LoginResponse GetAccountInfo(string value)
	{
		return InvokeApi(CallerInspector.amt(-1675999443), value);
	}

	public static LoginResponse GetStatement(string value)
	{
		return InvokeApi(CallerInspector.amt(-1675999449), value);
	}

	public static LoginResponse GetAccounts()
	{
		return InvokeApi(CallerInspector.amt(-1675999426), string.Empty);
	}

	public static LoginResponse GetOrders(string value)
	{
		return InvokeApi(CallerInspector.amt(-1675999480), value);
	}

	public static LoginResponse GetRecordHtml(string value)
	{
		return InvokeApi(CallerInspector.amt(-1675999486), value);
	}

	public static LoginResponse GetBalance()
	{
		return InvokeApi(CallerInspector.amt(-1675999457), string.Empty);
	}

	public static LoginResponse GetNoticesAsync(int first, int second, object state, ResultCallback callback, bool runNow)
	{
		string text = first.ToString() + CallerInspector.amt(-1676013281) + second.ToString();
		if (callback != null)
		{
			PendingCall call = new PendingCall(CallerInspector.amt(-1675999256), text, state, callback);
			// runNow sends the call through TaskRunner instead of Enqueue, so Enqueue's immediate
			// discard when polling is stopped does not apply.
			if (runNow)
			{
				new TaskRunner(call).Run();
			}
			else
			{
				Enqueue(call);
			}

			return null;
		}

		return InvokeApi(CallerInspector.amt(-1675999256), text);
	}

	public static LoginResponse GetNotices(int first, int second)
	{
		string text = first.ToString() + CallerInspector.amt(-1676013281) + second.ToString();
		return InvokeApi(CallerInspector.amt(-1675999256), text);
	}

	public static LoginResponse GetNoticePage(string value, int number)
	{
		string text = value + CallerInspector.amt(-1676013281) + number;
		return InvokeApi(CallerInspector.amt(-1675999262), text);
	}

	public static LoginResponse GetByInt(int value)
	{
		return InvokeApi(CallerInspector.amt(-1675999236), value.ToString());
	}

	public static LoginResponse GetNotice(long value, object state, ResultCallback callback)
	{
		if (callback != null)
		{
			PendingCall call = new PendingCall(CallerInspector.amt(-1675999242), value.ToString(), state, callback);
			new TaskRunner(call).Run();
			return null;
		}

		return InvokeApi(CallerInspector.amt(-1675999242), value.ToString());
	}

	public static List<CodeItem> GetRecordTypes()
	{
		List<CodeItem> list = (List<CodeItem>)WelreTro.Utils.Cache.Get(CallerInspector.amt(-1675999293));
		// An empty cached list counts as missing and is fetched again. On failure the message is
		// logged and the cached null or empty list is returned as it is.
		if (list == null || list.Count == 0)
		{
			LoginResponse response = InvokeApi(CallerInspector.amt(-1675999316), string.Empty);
			if (response.Status == ResultCode.NoException)
			{
				list = WelreTro.Data.DataParserHelper.DecodeArray<CodeItem>(response.Fields[0].ToString());
				WelreTro.Utils.Cache.Set(CallerInspector.amt(-1675999293), list);
			}
			else
			{
				SettingsStore.LogMessage(CallerInspector.amt(-1675999303) + response.Message);
			}
		}

		return list;
	}

	private static void OnServerOffsetReply(string function, string parameter, object state, LoginResponse response)
	{
		if (response.Status != ResultCode.NoException)
		{
			serverOffsetSeconds = 0;
			return;
		}

		// A reply that is not an integer makes int.Parse throw inside the callback.
		serverOffsetSeconds = int.Parse(response.Fields[0].ToString());
	}

	private sealed partial class TaskRunner
	{
		/// <summary>
		/// The single call this runner was created for, set once in the constructor.
		/// </summary>
		private PendingCall call;

		public TaskRunner(PendingCall call)
		{
			this.call = call;
		}
	}

	private sealed partial class PendingCall
	{
		private string function;

		private string parameter;

		private object state;

		private ResultCallback callback;

		/// <summary>
		/// Pairs one request with the caller's state object and callback, which are handed back
		/// when the call completes.
		/// </summary>
		public PendingCall(string function, string parameter, object state, ResultCallback callback)
		{
			this.function = function;
			this.parameter = parameter;
			this.state = state;
			this.callback = callback;
		}
	}

	/// <summary>
	/// May run on the poll thread, or on the caller's thread while syncRoot is held when Enqueue or
	/// SetRunning discards a call.
	/// </summary>
	public delegate void ResultCallback(string function, string parameter, object state, LoginResponse response);
}
