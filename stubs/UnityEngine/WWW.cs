// Stand-in for Unity's WWW, WWWForm and textures (the engine is not rebuilt here): a file is read from disk,
// http goes through HttpClient, which honours http_proxy. The work finishes off the calling thread.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWWForm
	{
		internal Dictionary<string, string> fields = new Dictionary<string, string>();

		public void AddField(string fieldName, string value) { fields[fieldName] = value; }
	}

	public class WWW
	{
		private static HttpClient client = new HttpClient();
		private volatile bool done;

		public byte[] bytes = new byte[0];
		public string error;

		public bool isDone { get { return done; } }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }
		public Texture2D texture { get { return new Texture2D(bytes); } }

		public WWW(string url) : this(url, null) { }

		public WWW(string url, WWWForm form)
		{
			Task.Run(async () =>
			{
				try
				{
					Uri uri = new Uri(url);
					if (uri.IsFile) bytes = File.ReadAllBytes(uri.LocalPath);
					else
					{
						HttpResponseMessage response = form == null ? await client.GetAsync(uri) : await client.PostAsync(uri, new FormUrlEncodedContent(form.fields));
						if ((int)response.StatusCode >= 400) error = (int)response.StatusCode + " " + response.ReasonPhrase;
						else bytes = await response.Content.ReadAsByteArrayAsync();
					}
				}
				catch (Exception e)
				{
					error = e.Message;
				}
				done = true;
			});
		}
	}

	public class Texture : Object
	{
		public int width;
		public int height;
	}

	public class Texture2D : Texture
	{
		// The size is read from a PNG's header.
		public Texture2D(byte[] png)
		{
			if (png.Length < 24) return;
			width = BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(16));
			height = BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(20));
		}
	}
}
