// Stand-in for the native control point that PVControlPointManagedLibrary wraps: the table that
// keeps the state of every object handed out as a pointer, the worker thread that runs the
// requests and sends the events, the log, discovery and the renderer.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

namespace PVControlPointInterop
{
	/// <summary>
	/// State of one native object. The struct handed out stays empty; its pointer is the key here.
	/// </summary>
	internal class NObj
	{
		public IntPtr Ptr;
		public int Refs;
		public Dictionary<string, IntPtr> Blocks;
	}

	internal static unsafe class H
	{
		public static readonly object Sync = new object();
		private static readonly Dictionary<IntPtr, NObj> s_table = new Dictionary<IntPtr, NObj>();

		/// <summary>
		/// Hands out the object's pointer with one more reference; the pointer stays the same while
		/// any reference is held.
		/// </summary>
		public static void* Out(NObj o)
		{
			if (o == null)
				return null;
			lock (Sync)
			{
				if (o.Ptr == IntPtr.Zero)
				{
					o.Ptr = Marshal.AllocHGlobal(16);
					Marshal.WriteInt64(o.Ptr, 0);
					s_table[o.Ptr] = o;
				}
				o.Refs++;
				return (void*)o.Ptr;
			}
		}

		/// <summary>
		/// Registers an object constructed in memory from Module1.@new, with one reference.
		/// </summary>
		public static void* At(void* mem, NObj o)
		{
			lock (Sync)
			{
				o.Ptr = (IntPtr)mem;
				o.Refs = 1;
				s_table[o.Ptr] = o;
			}
			return mem;
		}

		public static T Get<T>(void* p) where T : NObj
		{
			NObj o;
			lock (Sync)
				s_table.TryGetValue((IntPtr)p, out o);
			return o as T;
		}

		public static void Ref(void* p)
		{
			lock (Sync)
			{
				NObj o = Get<NObj>(p);
				if (o != null)
					o.Refs++;
			}
		}

		public static void Release(void* p)
		{
			lock (Sync)
			{
				NObj o = Get<NObj>(p);
				if (o == null || --o.Refs > 0)
					return;
				s_table.Remove(o.Ptr);
				Marshal.FreeHGlobal(o.Ptr);
				o.Ptr = IntPtr.Zero;
				if (o.Blocks != null)
					foreach (IntPtr b in o.Blocks.Values)
						Marshal.FreeHGlobal(b);
				o.Blocks = null;
			}
		}

		/// <summary>
		/// Copies the value into native memory owned by the object until the same key is written
		/// again or the object goes.
		/// </summary>
		public static byte* Block(void* p, string key, byte[] data)
		{
			lock (Sync)
			{
				NObj o = Get<NObj>(p);
				if (o == null || data == null)
					return null;
				if (o.Blocks == null)
					o.Blocks = new Dictionary<string, IntPtr>();
				IntPtr old;
				if (o.Blocks.TryGetValue(key, out old))
					Marshal.FreeHGlobal(old);
				IntPtr b = Marshal.AllocHGlobal(Math.Max(1, data.Length));
				Marshal.Copy(data, 0, b, data.Length);
				o.Blocks[key] = b;
				return (byte*)b;
			}
		}

		public static sbyte* Str(void* p, string key, string value)
		{
			return value == null ? null : (sbyte*)Block(p, key, Encoding.Default.GetBytes(value + "\0"));
		}
	}

	/// <summary>
	/// One event of the control point, a server or a renderer: Type is the number the managed
	/// side reads, Subject the server or renderer, Result what a server request gave.
	/// </summary>
	internal class Event : NObj
	{
		public int Type;
		public NObj Subject;
		public NObj Result;
		public uint Percent;
	}

	/// <summary>
	/// The thread of the native layer: it runs queued jobs by priority (lower first, then in
	/// order), sends every event and looks for servers once a second when idle. A job asked for
	/// by a call waits a moment, so its answer comes after the call has returned, as over a network.
	/// </summary>
	internal static class Worker
	{
		private class Job
		{
			public int RequestID, Priority;
			public long Seq;
			public DateTime Due;
			public Action Run;
		}

		private static readonly List<Job> s_jobs = new List<Job>();
		private static Thread s_thread;
		private static long s_seq;
		private static int s_lastID;

		public static int NextID()
		{
			return Interlocked.Increment(ref s_lastID);
		}

		public static void Queue(int requestID, int priority, Action run, int delay = 50)
		{
			lock (H.Sync)
			{
				s_jobs.Add(new Job { RequestID = requestID, Priority = priority, Seq = s_seq++, Due = DateTime.Now.AddMilliseconds(delay), Run = run });
				Monitor.Pulse(H.Sync);
			}
		}

		public static void SetPriority(int requestID, int priority)
		{
			lock (H.Sync)
				foreach (Job j in s_jobs)
					if (j.RequestID == requestID)
						j.Priority = priority;
		}

		public static void Start()
		{
			lock (H.Sync)
			{
				if (s_thread != null)
					return;
				s_thread = new Thread(Loop) { IsBackground = true, Name = "control point" };
				s_thread.Start();
			}
		}

		public static void Stop()
		{
			lock (H.Sync)
			{
				s_thread = null;
				s_jobs.Clear();
				Monitor.Pulse(H.Sync);
			}
		}

		private static void Loop()
		{
			// Devices answer a moment after the search starts, once the caller has subscribed.
			DateTime nextScan = DateTime.Now.AddMilliseconds(500);
			while (true)
			{
				Job job;
				lock (H.Sync)
				{
					if (s_thread != Thread.CurrentThread)
						return;
					DateTime now = DateTime.Now;
					job = s_jobs.Where(j => j.Due <= now).OrderBy(j => j.Priority).ThenBy(j => j.Seq).FirstOrDefault();
					s_jobs.Remove(job);
					if (job == null && now < nextScan)
					{
						DateTime until = s_jobs.Select(j => j.Due).Concat(new[] { nextScan }).Min();
						Monitor.Wait(H.Sync, Math.Max(1, (int)(until - now).TotalMilliseconds));
						continue;
					}
				}
				try
				{
					if (job != null)
						job.Run();
					else if (DateTime.Now >= nextScan)
					{
						ControlPoint.Scan();
						nextScan = DateTime.Now.AddSeconds(1);
					}
				}
				catch (Exception e)
				{
					Log.Write(Log.ERROR, "job failed: " + e.Message);
				}
			}
		}

		/// <summary>
		/// Hands the event to a registered callback, which then owns it; a callback that returns
		/// false leaves it here to be freed.
		/// </summary>
		public static unsafe void Send(IntPtr callback, Event ev)
		{
			if (callback == IntPtr.Zero)
				return;
			void* p = H.Out(ev);
			if (((delegate* unmanaged[Stdcall]<void*, void*, byte>)callback)(p, null) == 0)
				H.Release(p);
		}
	}

	/// <summary>
	/// The native log: lines at or above the minimum level go to the named file while logging
	/// runs. The flags are a mask of the categories the caller wants; every line here is in all.
	/// </summary>
	internal static class Log
	{
		public const uint DEBUG = 0, INFO = 1, ERROR = 3;
		private static StreamWriter s_writer;
		private static uint s_flags, s_level;

		public static void Start(string file, uint flags, uint level)
		{
			lock (H.Sync)
			{
				try
				{
					s_writer = new StreamWriter(file, true) { AutoFlush = true };
				}
				catch (Exception)
				{
					s_writer = null; // a log that cannot be opened is left out, as a native layer would
				}
				s_flags = flags;
				s_level = level;
			}
			Write(INFO, "logging started");
		}

		public static void Write(uint level, string message)
		{
			lock (H.Sync)
				if (s_writer != null && s_flags != 0 && level >= s_level)
					s_writer.WriteLine("{0:yyyy-MM-dd HH:mm:ss} [{1}] {2}", DateTime.Now, level, message);
		}

		public static void End()
		{
			Write(INFO, "logging ended");
			lock (H.Sync)
				s_flags = 0;
		}

		public static void Free()
		{
			lock (H.Sync)
			{
				if (s_writer != null)
					s_writer.Dispose();
				s_writer = null;
			}
		}
	}

	/// <summary>
	/// The one control point of the process. Its media servers are the folders named in the
	/// environment variable MEDIA_SERVER_FOLDERS (separated by the path separator); this machine
	/// is its renderer.
	/// </summary>
	internal class ControlPoint : NObj
	{
		public const int RENDERER_ADDED = 0, SERVER_ADDED = 2, SERVER_REMOVED = 3;
		public static ControlPoint Instance;
		public IntPtr Callback;
		public readonly Dictionary<string, Server> Servers = new Dictionary<string, Server>();
		public Renderer Renderer;

		public static ControlPoint Get()
		{
			lock (H.Sync)
				return Instance ?? (Instance = new ControlPoint());
		}

		public static void Scan()
		{
			ControlPoint cp = Instance;
			if (cp == null)
				return;
			string setting = Environment.GetEnvironmentVariable("MEDIA_SERVER_FOLDERS") ?? "";
			List<string> folders = setting.Split(Path.PathSeparator).Where(f => f.Trim() != "" && Directory.Exists(f))
				.Select(f => Path.GetFullPath(f).TrimEnd(Path.DirectorySeparatorChar)).Distinct().ToList();
			List<Event> events = new List<Event>();
			lock (H.Sync)
			{
				if (cp.Renderer == null)
				{
					cp.Renderer = new Renderer { Name = Environment.MachineName, UniqueID = "renderer:" + Environment.MachineName };
					events.Add(new Event { Type = RENDERER_ADDED, Subject = cp.Renderer });
				}
				foreach (string f in folders.Where(f => !cp.Servers.ContainsKey(f)))
				{
					cp.Servers[f] = new Server(f);
					events.Add(new Event { Type = SERVER_ADDED, Subject = cp.Servers[f] });
				}
				foreach (string f in cp.Servers.Keys.Where(f => !folders.Contains(f)).ToList())
				{
					events.Add(new Event { Type = SERVER_REMOVED, Subject = cp.Servers[f] });
					cp.Servers.Remove(f);
				}
			}
			foreach (Event e in events)
			{
				Log.Write(Log.INFO, (e.Type == SERVER_REMOVED ? "lost " : "found ") + ((e.Subject as Server)?.Path ?? "renderer"));
				Worker.Send(cp.Callback, e);
			}
		}
	}

	/// <summary>
	/// This machine as a renderer: it keeps a queue and tells of every change to it.
	/// </summary>
	internal class Renderer : NObj
	{
		public const int RENDERER_PLAY = 0, RENDERER_UPDATE = 3;
		public string Name, UniqueID;
		public IntPtr Callback;
		public bool SendProgress, Playing;   // nothing plays here, so no progress is sent
		public readonly List<Item> Queue = new List<Item>();

		/// <summary>
		/// Runs one edit of the queue and, when it changed it, tells the renderer's callback; a
		/// stopped renderer asked to start does so.
		/// </summary>
		public bool Edit(Func<List<Item>, bool> edit, bool autoStart)
		{
			bool start;
			lock (H.Sync)
			{
				if (!edit(Queue))
					return false;
				Playing &= Queue.Count > 0;   // an emptied queue stops the renderer
				start = autoStart && !Playing && Queue.Count > 0;
				Playing |= start;
			}
			Post(RENDERER_UPDATE);
			if (start)
				Post(RENDERER_PLAY);
			return true;
		}

		public void Post(int type)
		{
			Worker.Queue(-1, 0, () => Worker.Send(Callback, new Event { Type = type, Subject = this }));
		}

		// The same index rules as PVMediaItemListM, so the managed mirror stays in step.
		public static bool InsertAt(List<Item> list, int index, Item item)
		{
			if (item == null)
				return false;
			if (index >= 0 && index < list.Count)
				list.Insert(index, item);
			else
				list.Add(item);
			return true;
		}

		public static bool RemoveAt(List<Item> list, int index)
		{
			if (index < 0 || index >= list.Count)
				return false;
			list.RemoveAt(index);
			return true;
		}

		public static bool Move(List<Item> list, int startIndex, int endIndex)
		{
			if (startIndex == endIndex || startIndex < 0 || startIndex >= list.Count || endIndex < 0 || endIndex > list.Count)
				return false;
			Item item = list[startIndex];
			list.RemoveAt(startIndex);
			list.Insert(startIndex < endIndex ? endIndex - 1 : endIndex, item);
			return true;
		}
	}
}
