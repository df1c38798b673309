// Stand-in for the native media servers, items, playlists and metadata parser under
// PVControlPointManagedLibrary: a server is a folder on this machine, its containers are
// sub-folders and .m3u playlists, its items are files typed by extension.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;

namespace PVControlPointInterop
{
	internal class Request
	{
		public int ID, Priority;
		public List<Item> Items;   // the browse result, null until listed
		public bool[] Loaded;      // shared with duplicates of the request
		public int PageSize = 1;
		public bool Limit, AllSent;
		public uint Fields;
	}

	/// <summary>
	/// A result handed with a server event: a page of a request, a metadata load or a
	/// container's children.
	/// </summary>
	internal class Result : NObj
	{
		public int RequestID, Start, Num, Size, ChildType, Cookie, Flags;
		public Item Container;
	}

	internal class ItemList : NObj
	{
		public readonly List<Item> Items = new List<Item>();
	}

	internal class Server : NObj
	{
		public const int MEDIA_RESULT_AVAILABLE = 0, MEDIA_RESULT_ALL_AVAILABLE = 1, MEDIA_REQUEST_FAILED = 2,
			METADATA_RESULT_AVAILABLE = 4, METADATA_REQUEST_FAILED = 5, CONTAINER_RESULT_AVAILABLE = 6,
			ITEM_UPLOAD_PROGRESS = 7, ITEM_UPLOAD_COMPLETE = 8, ITEM_UPLOAD_FAILED = 9;
		public readonly string Path, Name;
		public readonly bool IsBeam, HandlesPlaylists, IsLocal;
		public IntPtr Callback;
		public bool SendProgress;
		public readonly Dictionary<int, Request> Requests = new Dictionary<int, Request>();

		public Server(string path)
		{
			Path = path;
			Name = System.IO.Path.GetFileName(path);
			IsLocal = !new Uri(path).IsUnc;
			HandlesPlaylists = (File.GetAttributes(path) & FileAttributes.ReadOnly) == 0;
			try
			{
				Directory.GetFileSystemEntries(path);
			}
			catch (UnauthorizedAccessException)
			{
				IsBeam = true; // a folder that cannot be listed can only be sent to
			}
		}

		public void Send(int type, Result result, uint percent = 0)
		{
			Worker.Send(Callback, new Event { Type = type, Subject = this, Result = result, Percent = percent });
		}

		public Request NewRequest()
		{
			Request r = new Request { ID = Worker.NextID() };
			lock (H.Sync)
				Requests[r.ID] = r;
			return r;
		}

		public Request Find(int id)
		{
			Request r;
			lock (H.Sync)
				Requests.TryGetValue(id, out r);
			return r;
		}

		public bool Cancel(int id)
		{
			lock (H.Sync)
				return Requests.Remove(id);
		}

		/// <summary>
		/// Lists a folder: sub-folders first, then files, by name; a sort criteria starting with
		/// '-' turns the order round.
		/// </summary>
		public List<Item> List(string folder, int childType, string sort)
		{
			IEnumerable<string> entries = Enumerable.Empty<string>();
			if (childType != Item.NON_CONTAINER)
				entries = Directory.GetDirectories(folder).OrderBy(d => d);
			if (childType != Item.CONTAINER)
				entries = entries.Concat(Directory.GetFiles(folder).OrderBy(f => f));
			List<Item> items = entries.Select(e => Item.FromPath(this, e)).ToList();
			if (sort != null && sort.StartsWith("-"))
				items.Reverse();
			return items;
		}

		public int Browse(string id, int start, int numItems, int pageSize, int preFetch, int childType, uint fields, string sort)
		{
			Request r = NewRequest();
			r.PageSize = Math.Max(1, pageSize);
			r.Fields = fields;
			Log.Write(Log.DEBUG, "browse " + Name + " " + id);
			Worker.Queue(r.ID, 0, () =>
			{
				string folder = id == "0" ? Path : System.IO.Path.Combine(Path, id);
				List<Item> items = null;
				try
				{
					if (File.Exists(folder))
					{
						// a playlist lists its entries
						Item playlist = Item.FromPath(this, folder);
						playlist.Load();
						items = playlist.Of(childType);
					}
					else
						items = List(folder, childType, sort);
				}
				catch (Exception e)
				{
					Log.Write(Log.ERROR, "browse failed: " + e.Message);
				}
				if (items == null)
				{
					Cancel(r.ID);
					Send(MEDIA_REQUEST_FAILED, new Result { RequestID = r.ID });
					return;
				}
				lock (H.Sync)
				{
					r.Items = items;
					r.Loaded = new bool[items.Count];
				}
				Deliver(r, start, numItems > 0 ? numItems : r.PageSize * Math.Max(1, preFetch), true);
			});
			return r.ID;
		}

		/// <summary>
		/// Sends the pages of a range (or just the range for a limited request) as results;
		/// pages already sent are skipped unless forced. Once every item is sent, the request
		/// reports that all results are there.
		/// </summary>
		public void Deliver(Request r, int start, int count, bool force)
		{
			if (Find(r.ID) == null || r.Items == null)
				return;
			int total = r.Items.Count;
			int end = Math.Min(total, start + count);
			int step = r.Limit ? Math.Max(1, end - start) : r.PageSize;
			for (int s = r.Limit ? start : start - start % step; s >= 0 && s < end; s += step)
			{
				int n = Math.Min(step, total - s);
				if (!force && r.Loaded.Skip(s).Take(n).All(l => l))
					continue;
				for (int i = s; i < s + n; i++)
				{
					if ((r.Fields & Item.ALBUM_ART_BYTES) != 0)
						r.Items[i].LoadThumbnail();
					lock (H.Sync)
						r.Loaded[i] = true;
				}
				Send(MEDIA_RESULT_AVAILABLE, new Result { RequestID = r.ID, Start = s, Num = n, Size = total });
			}
			if (!r.AllSent && r.Loaded.All(l => l))
			{
				r.AllSent = true;
				Send(MEDIA_RESULT_ALL_AVAILABLE, new Result { RequestID = r.ID, Start = 0, Num = total, Size = total });
			}
		}

		/// <summary>
		/// Returns the items of a range that has been sent; for one that has not, the pages are
		/// fetched and come as results.
		/// </summary>
		public ItemList GetItems(int id, int start, int count)
		{
			Request r = Find(id);
			if (r == null || r.Items == null)
				return null;
			lock (H.Sync)
			{
				int end = Math.Min(r.Items.Count, start + count);
				if (start >= 0 && r.Loaded.Skip(start).Take(end - start).All(l => l))
				{
					ItemList list = new ItemList();
					list.Items.AddRange(r.Items.Skip(start).Take(end - start));
					return list;
				}
			}
			Worker.Queue(r.ID, r.Priority, () => Deliver(r, start, count, false));
			return null;
		}

		public int Duplicate(int id, int start, int count, bool limit)
		{
			Request r = Find(id);
			if (r == null || r.Items == null)
				return -1;
			Request dup = NewRequest();
			dup.Items = r.Items;
			dup.Loaded = r.Loaded;
			dup.PageSize = r.PageSize;
			dup.Fields = r.Fields;
			dup.Limit = limit;
			Worker.Queue(dup.ID, 0, () => Deliver(dup, start, count, true));
			return dup.ID;
		}

		public void SetPriority(int id, int priority)
		{
			Request r = Find(id);
			if (r != null)
				r.Priority = priority;
			Worker.SetPriority(id, priority);
		}

		/// <summary>
		/// Copies an item's file into this server's folder in steps, reporting progress when
		/// asked to, then completion or failure. A cancelled upload removes its partial copy.
		/// </summary>
		public int Upload(Item item)
		{
			Request r = NewRequest();
			FileStream src = null, dst = null;
			string target = null;
			Action step = null;
			step = () =>
			{
				bool alive = Find(r.ID) != null;
				try
				{
					if (alive && src == null)
					{
						src = File.OpenRead(item.Path);
						// each upload is a new object: a name already taken gets a free one beside it
						string name = System.IO.Path.Combine(Path, System.IO.Path.GetFileName(item.Path));
						for (int i = 2; File.Exists(name); i++)
							name = System.IO.Path.Combine(Path, System.IO.Path.GetFileNameWithoutExtension(item.Path) + " (" + i + ")" + System.IO.Path.GetExtension(item.Path));
						dst = new FileStream(name, FileMode.CreateNew);
						target = dst.Name;
					}
					byte[] buffer = new byte[1 << 18];
					int n = alive ? src.Read(buffer, 0, buffer.Length) : 0;
					if (n > 0)
					{
						dst.Write(buffer, 0, n);
						if (SendProgress)
							Send(ITEM_UPLOAD_PROGRESS, new Result { RequestID = r.ID, Num = 1, Size = 1 }, (uint)(dst.Length * 100 / src.Length));
						Worker.Queue(r.ID, r.Priority, step, 0);
						return;
					}
					src?.Dispose();
					dst?.Dispose();
					if (!alive)
					{
						if (target != null)
							File.Delete(target);
						return;
					}
					Cancel(r.ID);
					Log.Write(Log.INFO, "uploaded " + item.Path + " to " + Path);
					Send(ITEM_UPLOAD_COMPLETE, new Result { RequestID = r.ID, Num = 1, Size = 1 }, 100);
				}
				catch (Exception e)
				{
					src?.Dispose();
					dst?.Dispose();
					if (target != null)
						File.Delete(target);
					Cancel(r.ID);
					Log.Write(Log.ERROR, "upload failed: " + e.Message);
					Send(ITEM_UPLOAD_FAILED, new Result { RequestID = r.ID, Num = 1, Size = 1 });
				}
			};
			Worker.Queue(r.ID, 0, step);
			return r.ID;
		}
	}

	internal class Item : NObj
	{
		public const int MUSIC = 0, PHOTO = 1, VIDEO = 2, ALBUM = 3, PLAYLIST = 4, UNKNOWN = 5, PVCONTAINER = 6;
		public const int ALL = 0, CONTAINER = 1, NON_CONTAINER = 2;
		public const uint ALBUM_ART_BYTES = 0x10000;
		private const string Types = "mp3 audio/mpeg|wma audio/x-ms-wma|wav audio/wav|m4a audio/mp4|flac audio/flac|ogg audio/ogg|"
			+ "jpg image/jpeg|jpeg image/jpeg|png image/png|gif image/gif|bmp image/bmp|"
			+ "mp4 video/mp4|avi video/x-msvideo|wmv video/x-ms-wmv|mkv video/x-matroska|mov video/quicktime|m3u audio/x-mpegurl";

		public Server Server;
		public string Path;            // file or folder on this machine, or a URL
		public int Type = UNKNOWN;
		public readonly Dictionary<string, string> Meta = new Dictionary<string, string>();
		public readonly Dictionary<string, int> Numbers = new Dictionary<string, int>();
		public List<Item> Children;    // null until loaded
		public int Wanted, Delivered;  // child types asked for and sent, one bit each
		public bool Loading;
		public string Sort;
		public byte[] Thumb;
		public int MetaRequest = -1;

		public string S(string key)
		{
			string v;
			lock (H.Sync)
				return Meta.TryGetValue(key, out v) ? v : "";
		}

		public bool IsContainer
		{
			get { return Type == ALBUM || Type == PLAYLIST || Type == PVCONTAINER; }
		}

		/// <summary>
		/// The object ID a server is browsed by: "0" for its folder, else the path within it.
		/// </summary>
		public string ID
		{
			get
			{
				if (Server == null || Path == null || !Path.StartsWith(Server.Path))
					return Path ?? S("URI");
				string id = Path.Substring(Server.Path.Length).TrimStart(System.IO.Path.DirectorySeparatorChar);
				return id == "" ? "0" : id.Replace('\\', '/');
			}
		}

		public static Item FromPath(Server server, string path)
		{
			Item it = new Item { Server = server, Path = path };
			bool online = path.StartsWith("http:", StringComparison.OrdinalIgnoreCase) || path.StartsWith("https:", StringComparison.OrdinalIgnoreCase);
			string ext = System.IO.Path.GetExtension(path).TrimStart('.').ToLowerInvariant();
			string mime = Types.Split('|').Select(t => t.Split(' ')).Where(t => t[0] == ext).Select(t => t[1]).FirstOrDefault() ?? "";
			it.Type = !online && Directory.Exists(path) ? ALBUM : ext == "m3u" ? PLAYLIST
				: mime.StartsWith("audio") ? MUSIC : mime.StartsWith("image") ? PHOTO : mime.StartsWith("video") ? VIDEO : UNKNOWN;
			it.Meta["URI"] = online ? path : new Uri(path).AbsoluteUri;
			it.Meta["Name"] = it.Type == ALBUM ? System.IO.Path.GetFileName(path) : System.IO.Path.GetFileNameWithoutExtension(path);
			it.Meta["Mimetype"] = mime;
			it.Meta["FileType"] = ext;
			it.Meta["ThumbnailURI"] = it.Type == PHOTO ? it.Meta["URI"] : "";
			if (!online)
			{
				FileInfo info = new FileInfo(path);
				it.Meta["Album"] = info.Directory?.Name ?? "";
				it.Meta["Date"] = info.LastWriteTime.ToString("yyyy-MM-dd");
				it.Numbers["FileSize"] = info.Exists ? (int)info.Length : 0;
			}
			return it;
		}

		/// <summary>
		/// The children of a folder, or the entries of a playlist file.
		/// </summary>
		private List<Item> ReadChildren()
		{
			if (Type != PLAYLIST)
				return Server.List(Path, ALL, Sort);
			string folder = System.IO.Path.GetDirectoryName(Path);
			return File.ReadAllLines(Path).Select(l => l.Trim()).Where(l => l != "" && !l.StartsWith("#"))
				.Select(l => l.Contains("://") ? l : System.IO.Path.Combine(folder, l))
				.Where(l => l.Contains("://") || File.Exists(l)).Select(l => FromPath(Server, l)).ToList();
		}

		public List<Item> Load()
		{
			List<Item> children = Children ?? ReadChildren();
			lock (H.Sync)
				return Children = Children ?? children;
		}

		public List<Item> Of(int childType)
		{
			return Children.Where(c => childType == ALL || (childType == CONTAINER) == c.IsContainer).ToList();
		}

		/// <summary>
		/// The count of one kind of child. When it has not been sent and load is set, the children
		/// are loaded and sent as a container result, and -1 is returned meanwhile.
		/// </summary>
		public int Count(int childType, bool load)
		{
			lock (H.Sync)
			{
				if (Children != null && (!load || (Delivered & (1 << childType)) != 0 || Server == null))
					return Of(childType).Count;
				if (!load || Server == null)
					return -1;
				Wanted |= 1 << childType;
				if (Loading)
					return -1;
				Loading = true;
			}
			int id = Worker.NextID();
			Worker.Queue(id, 0, () =>
			{
				List<Result> results = new List<Result>();
				lock (H.Sync)
					Loading = false;
				try
				{
					Load();
					lock (H.Sync)
					{
						for (int t = ALL; t <= NON_CONTAINER; t++)
							if ((Wanted & ~Delivered & (1 << t)) != 0)
								results.Add(new Result { Container = this, RequestID = id, Num = Of(t).Count, ChildType = t });
						Delivered |= Wanted;
					}
				}
				catch (Exception e)
				{
					Log.Write(Log.ERROR, "cannot read " + Path + ": " + e.Message);
				}
				foreach (Result r in results)
					Server.Send(Server.CONTAINER_RESULT_AVAILABLE, r);
			});
			return -1;
		}

		public Item Child(int childType, int index, bool load)
		{
			if (Count(childType, load) < 0)
				return null;
			lock (H.Sync)
			{
				List<Item> list = Of(childType);
				return index >= 0 && index < list.Count ? list[index] : null;
			}
		}

		public bool SetSort(string sort)
		{
			lock (H.Sync)
			{
				Sort = sort;
				Children = Type == PLAYLIST ? Children : null;
				Delivered = 0;
			}
			return true;
		}

		public void LoadThumbnail()
		{
			if (Type == PHOTO && Thumb == null)
				Thumb = File.ReadAllBytes(Path);
		}

		/// <summary>
		/// Starts loading a photo's thumbnail; the server tells of it with a metadata result that
		/// carries the caller's cookie.
		/// </summary>
		public void RequestThumbnail(int cookie)
		{
			Request r;
			lock (H.Sync)
			{
				if (Type != PHOTO || Server == null || MetaRequest != -1)
					return;
				r = Server.NewRequest();
				r.Priority = 1;
				MetaRequest = r.ID;
			}
			Worker.Queue(r.ID, r.Priority, () =>
			{
				if (Server.Find(r.ID) == null)
					return;
				Server.Cancel(r.ID);
				MetaRequest = -1;
				try
				{
					LoadThumbnail();
					Server.Send(Server.METADATA_RESULT_AVAILABLE, new Result { RequestID = r.ID, Cookie = cookie, Flags = (int)ALBUM_ART_BYTES });
				}
				catch (Exception)
				{
					Server.Send(Server.METADATA_REQUEST_FAILED, new Result { RequestID = r.ID, Cookie = cookie });
				}
			});
		}

		/// <summary>
		/// Writes a playlist as a plain .m3u: its own file when it came from one, else a file
		/// named after it in its server's folder.
		/// </summary>
		public bool Save()
		{
			string file = Path ?? (Server == null ? null : System.IO.Path.Combine(Server.Path, S("Name") + ".m3u"));
			if (file == null)
				return false;
			try
			{
				lock (H.Sync)
					File.WriteAllLines(file, new[] { "#EXTM3U" }.Concat(Children.Select(c => c.Path ?? c.S("URI"))));
				Path = file;
				Log.Write(Log.INFO, "saved playlist " + file);
				return true;
			}
			catch (Exception e)
			{
				Log.Write(Log.ERROR, "cannot save playlist: " + e.Message);
				return false;
			}
		}
	}

	/// <summary>
	/// Reads the first item of a DIDL-Lite text: its title, artist, album, album art and the
	/// MIME type of each resource URL.
	/// </summary>
	internal class Parser : NObj
	{
		public string Title = "", Artist = "", Album = "", ThumbnailURI = "";
		public readonly Dictionary<string, string> Mimetypes = new Dictionary<string, string>();

		public Parser(string metadata)
		{
			XmlDocument doc = new XmlDocument();
			try
			{
				doc.LoadXml(metadata);
			}
			catch (XmlException e)
			{
				Log.Write(Log.ERROR, "metadata is not DIDL-Lite: " + e.Message);
				return;
			}
			XmlElement item = doc.DocumentElement?.ChildNodes.OfType<XmlElement>().FirstOrDefault(e => e.LocalName == "item" || e.LocalName == "container");
			if (item == null)
				return;
			foreach (XmlElement e in item.ChildNodes.OfType<XmlElement>())
			{
				string text = e.InnerText.Trim();
				switch (e.LocalName)
				{
					case "title": Title = text; break;
					case "artist": Artist = text; break;
					case "creator": Artist = Artist == "" ? text : Artist; break;
					case "album": Album = text; break;
					case "albumArtURI": ThumbnailURI = text; break;
					case "res":
						string[] info = e.GetAttribute("protocolInfo").Split(':');
						if (info.Length > 2)
							Mimetypes[text] = info[2];
						break;
				}
			}
		}
	}
}
