using System;
using System.Collections.Generic;

namespace Zentevik.velbeLio.DirectControlUI.velbeLioData
{
	/// <summary>
	/// The velbeLio servers found so far, by ID.
	/// </summary>
	internal class ServerPool
	{
		private Dictionary<int, Server> servers = new Dictionary<int, Server>();

		internal void AddServer(Server server)
		{
			lock (this.servers)
			{
				this.servers[server.Id] = server;
			}
		}

		internal bool ContainsServer(int id)
		{
			lock (this.servers)
			{
				return this.servers.ContainsKey(id);
			}
		}

		internal void RemoveServer(int id)
		{
			lock (this.servers)
			{
				this.servers.Remove(id);
			}
		}

		internal bool TryGetServer(int id, out Server server)
		{
			lock (this.servers)
			{
				return this.servers.TryGetValue(id, out server);
			}
		}

		/// <summary>
		/// Discards every server and its devices, and forgets them.
		/// </summary>
		internal void Discard()
		{
			List<Server> discarded;
			lock (this.servers)
			{
				discarded = new List<Server>(this.servers.Values);
				this.servers.Clear();
			}
			foreach (Server server in discarded)
			{
				server.Discard(true);
			}
		}
	}
}
