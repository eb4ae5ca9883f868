// Stand-in for the Unity engine's asset loading: Resources (text assets from the Resources folder
// beside the program; missing art loads as a blank placeholder named after the path's last part),
// asset bundles (a placeholder file that lists, one a line, the prefabs it holds) and WWW (a real
// HTTP request, or a file read for file:// URLs and for the app's shipped files).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class Resources
	{
		/// <summary>The folder that Resources.Load reads; the game's Resources folder beside the program.</summary>
		public static string Root = Path.Combine(AppContext.BaseDirectory, "Resources");

		static string FindFile(string iPath)
		{
			string aDir = Path.GetDirectoryName(Path.Combine(Root, iPath));
			if (!Directory.Exists(aDir)) return null;
			string aName = Path.GetFileName(iPath);
			return Directory.GetFiles(aDir).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == aName);
		}

		public static Object Load(string iPath) { return Load(iPath, null); }

		public static T Load<T>(string iPath) where T : Object { return Load(iPath, typeof(T)) as T; }

		public static Object Load(string iPath, Type iType)
		{
			string aFile = FindFile(iPath);
			string aName = iPath.Substring(iPath.LastIndexOf('/') + 1);
			if (aFile != null && (iType == null || iType == typeof(TextAsset) || iType == typeof(Object)))
			{
				byte[] aBytes = File.ReadAllBytes(aFile);
				return new TextAsset { name = aName, bytes = aBytes, text = System.Text.Encoding.UTF8.GetString(aBytes) };
			}
			// A path with no file, or any type but a text one, gives a blank placeholder here (a
			// GameObject when no type is asked), whereas Unity's Resources.Load returns null for
			// an asset it cannot find.
			return Blank(iType ?? typeof(GameObject), aName);
		}

		/// <summary>A blank asset of the asked type: placeholder art.</summary>
		internal static Object Blank(Type iType, string iName)
		{
			if (iType == typeof(GameObject) || iType == typeof(Object) || typeof(Component).IsAssignableFrom(iType))
			{
				GameObject aObj = GameObject.Placeholder(iName);
				return typeof(Component).IsAssignableFrom(iType) ? aObj.GetComponent(iType) : aObj;
			}
			if (iType == typeof(TextAsset)) return null;
			if (iType.IsAbstract || iType.GetConstructor(Type.EmptyTypes) == null)
			{
				if (iType == typeof(Texture2D)) return new Texture2D(1, 1) { name = iName };
				if (iType == typeof(Material)) return new Material((Shader)null) { name = iName };
				return null;
			}
			Object aAsset = (Object)Activator.CreateInstance(iType);
			aAsset.name = iName;
			return aAsset;
		}

		/// <summary>Every asset in a folder: its text files, as TextAssets when they are asked for.</summary>
		public static Object[] LoadAll(string iPath, Type iType)
		{
			string aDir = Path.Combine(Root, iPath);
			if (!Directory.Exists(aDir) || (iType != typeof(TextAsset) && iType != typeof(Object))) return new Object[0];
			return Directory.GetFiles(aDir).OrderBy(f => f).Select(f => Load(Path.Combine(iPath, Path.GetFileNameWithoutExtension(f)), iType)).ToArray();
		}

		public static Object[] LoadAll(string iPath) { return LoadAll(iPath, typeof(Object)); }

		/// <summary>
		/// Nothing is unloaded here, and the operation is done at once; Unity's UnloadUnusedAssets
		/// frees unused assets asynchronously.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }

	}

	/// <summary>A bundle of prefabs read from a placeholder file that lists their names, one a line.</summary>
	public class AssetBundle : Object
	{
		readonly List<Object> mAssets = new List<Object>();
		bool mUnloaded;

		public static AssetBundle CreateFromFile(string iPath)
		{
			return File.Exists(iPath) ? FromText(Path.GetFileNameWithoutExtension(iPath), File.ReadAllText(iPath)) : null;
		}

		internal static AssetBundle FromText(string iName, string iText)
		{
			AssetBundle aBundle = new AssetBundle { name = iName };
			foreach (string aLine in iText.Split('\n'))
			{
				string aName = aLine.Trim();
				if (aName.Length > 0 && !aName.StartsWith("#")) aBundle.mAssets.Add(GameObject.Placeholder(aName));
			}
			return aBundle;
		}

		public bool Contains(string iName) { return mAssets.Any(a => a.name == iName); }

		public Object Load(string iName) { return Load(iName, typeof(Object)); }

		public Object Load(string iName, Type iType)
		{
			if (mUnloaded) return null;
			Object aAsset = mAssets.FirstOrDefault(a => a.name == iName);
			if (aAsset == null) return null;
			if (typeof(Component).IsAssignableFrom(iType)) return ((GameObject)aAsset).GetComponent(iType);
			return aAsset;
		}

		public AssetBundleRequest LoadAsync(string iName, Type iType)
		{
			// The asset is loaded synchronously and the request is already done when it is
			// returned; in Unity, LoadAsync loads in the background.
			return new AssetBundleRequest { asset = Load(iName, iType) };
		}

		public Object[] LoadAll() { return mUnloaded ? new Object[0] : mAssets.ToArray(); }

		public Object[] LoadAll(Type iType) { return LoadAll().Where(iType.IsInstanceOfType).ToArray(); }

		public void Unload(bool iUnloadAllLoadedObjects)
		{
			mUnloaded = true;
			if (iUnloadAllLoadedObjects) mAssets.Clear();
		}
	}

	public class AssetBundleRequest : AsyncOperation
	{
		public Object asset;
	}

	public sealed class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> mFields = new List<KeyValuePair<string, string>>();
		public void AddField(string iName, string iValue) { mFields.Add(new KeyValuePair<string, string>(iName, iValue)); }
		public void AddField(string iName, int iValue) { AddField(iName, iValue.ToString()); }
		public byte[] data { get { return new FormUrlEncodedContent(mFields).ReadAsByteArrayAsync().Result; } }
	}

	/// <summary>A web request: http(s) through HttpClient, file:// read from disk. Done when the answer is in.</summary>
	public sealed class WWW : IDisposable
	{
		static readonly HttpClient sClient = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly Task mTask;
		byte[] mBytes = new byte[0];
		string mError;
		AssetBundle mBundle;

		public string url { get; private set; }

		public WWW(string iUrl) : this(iUrl, (WWWForm)null) { }

		public WWW(string iUrl, WWWForm iForm)
		{
			url = iUrl;
			mTask = Run(iForm == null ? null : new FormUrlEncodedContent(iForm.mFields));
		}

		public WWW(string iUrl, byte[] iPostData)
		{
			url = iUrl;
			mTask = Run(iPostData == null ? null : new ByteArrayContent(iPostData));
		}

		async Task Run(HttpContent iPost)
		{
			try
			{
				if (url.StartsWith("file://") || url.StartsWith("jar:file://"))
				{
					string aPath = url.Substring(url.IndexOf("file://", StringComparison.Ordinal) + 7);
					// An app's shipped files (jar:file://APP!/assets/...) are its StreamingAssets folder here.
					if (url.StartsWith("jar:")) aPath = aPath.Replace("!/assets/", "/StreamingAssets/");
					if (File.Exists(aPath)) mBytes = File.ReadAllBytes(aPath);
					else mError = "Couldn't open file " + aPath;
					return;
				}
				HttpResponseMessage aResponse = iPost == null ? await sClient.GetAsync(url).ConfigureAwait(false) : await sClient.PostAsync(url, iPost).ConfigureAwait(false);
				mBytes = await aResponse.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
				if (!aResponse.IsSuccessStatusCode) mError = (int)aResponse.StatusCode + " " + aResponse.ReasonPhrase;
			}
			catch (Exception aEx)
			{
				mError = aEx.GetBaseException().Message;
			}
		}

		public bool isDone { get { return mTask.IsCompleted; } }
		/// <summary>
		/// Progress here jumps straight from 0 to 1, while Unity's WWW reports the fraction
		/// downloaded so far.
		/// </summary>
		public float progress { get { return isDone ? 1f : 0f; } }
		public string error { get { return isDone ? mError : null; } }
		public byte[] bytes { get { return isDone ? mBytes : new byte[0]; } }
		public string text { get { return isDone ? System.Text.Encoding.UTF8.GetString(mBytes) : string.Empty; } }

		public AssetBundle assetBundle
		{
			get
			{
				if (mBundle == null && isDone && mError == null)
				{
					string aName = url.Substring(url.LastIndexOf('/') + 1);
					int aDot = aName.LastIndexOf('.');
					mBundle = AssetBundle.FromText(aDot > 0 ? aName.Substring(0, aDot) : aName, text);
				}
				return mBundle;
			}
		}

		public void Dispose() { }
	}
}
