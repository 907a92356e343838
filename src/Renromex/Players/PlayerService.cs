using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Renromex.LiNK;
using Renromex.LiNK.AuthenticationProviders;
using Renromex.LiNK.DataModels;
using Renromex.Players.Files;
using Renromex.Players.Utils;
using RSG;
using UnityEngine;

namespace Renromex.Players
{
	/// <summary>
	/// Loads, signs in and keeps in sync the player record of type TPlayer, whose save data is a
	/// TData. Each player has a slot: the files "link/&lt;fileID&gt;/identity" (its account, once
	/// signed in) and "link/&lt;fileID&gt;/&lt;PlayerSaveFileName&gt;", listed by the index
	/// "link/player-index-&lt;environment&gt;", where "current" names the loaded slot, "local" the
	/// slot without an account and each LiNK ID its account's slot.
	/// </summary>
	public class PlayerService<TPlayer, TData> : MonoBehaviour where TPlayer : LiNKPlayer<TData>, new()
	{
		private const string CurrentKey = "current";
		private const string LocalKey = "local";

		public static Environments ENVIRONMENT;

		// Subclass constructors write the settings, so the object exists before they run; Options
		// is the same object.
		public PlayerServiceConfiguration Configuration { get; } = new PlayerServiceConfiguration();

		public PlayerServiceConfiguration Options
		{
			get { return Configuration; }
		}

		public TPlayer Player { get; private set; }

		public LiNKClient LiNK { get; private set; }

		public Func<IPromise<DataConflictResolver<TData>>> GetDataConflictResolver { get; set; }

		// The promise of the running or last load; one asked for before any load is kept for the
		// next load.
		private Promise<TPlayer> loading;
		private bool loadStarted;

		public IPromise<TPlayer> WaitUntilLoaded
		{
			get
			{
				if (loading == null)
				{
					loading = new Promise<TPlayer>();
				}
				return loading;
			}
		}

		protected virtual void Awake()
		{
			LiNK = new LiNKClient();
		}

		/// <summary>
		/// With no token: the loaded player, else the current slot, else the local one, else a new
		/// local player. With a token: signs in, then loads the slot of that LiNK ID, else the local
		/// slot, else a new one, and gives the player the account.
		/// </summary>
		public IPromise<TPlayer> Load(AuthenticationProviderToken token = null)
		{
			if (token == null && Player != null)
			{
				return Promise<TPlayer>.Resolved(Player);
			}

			if (loading == null || loadStarted)
			{
				loading = new Promise<TPlayer>();
			}
			loadStarted = true;
			Promise<TPlayer> result = loading;

			if (token == null)
			{
				result.Resolve(Open(null));
				return result;
			}

			LiNK.GetIdentity(token, (error, identity) =>
			{
				if (error != null)
				{
					result.Reject(new Exception(error.Message));
					return;
				}

				TPlayer player = Open(identity);
				result.Resolve(player);
			});

			return result;
		}

		/// <summary>
		/// The current slot is no longer current, so the next load without a token gives the local
		/// player.
		/// </summary>
		public void LogOut()
		{
			File<Dictionary<string, Guid>> index = IndexFile();
			if (index.Content != null && index.Content.Remove(CurrentKey))
			{
				index.SetContentAndSave(index.Content);
			}

			Clear();
		}

		/// <summary>
		/// Forgets the loaded player (its files stay), so the next load reads it again.
		/// </summary>
		public void Clear()
		{
			Player = null;
			loading = null;
			loadStarted = false;
		}

		public List<PlayerSlotInfo> GetPlayerSlotsInfo()
		{
			Dictionary<string, Guid> index = IndexFile().Content ?? new Dictionary<string, Guid>();
			Guid current;
			bool hasCurrent = index.TryGetValue(CurrentKey, out current);

			return index.Values.Distinct().Select(fileID =>
			{
				Identity identity = IdentityFile(fileID).Content;
				return new PlayerSlotInfo()
				{
					IsCurrent = hasCurrent && fileID == current,
					LiNKID = identity == null ? null : identity.LiNKID
				};
			}).ToList();
		}

		// Loads the slot of the signed-in identity's LiNK ID (the current slot when there is none),
		// else the local slot, else a new local slot, makes it current, and logs the identity in.
		private TPlayer Open(Identity signedIn)
		{
			string linkID = signedIn == null ? null : signedIn.LiNKID;
			File<Dictionary<string, Guid>> indexFile = IndexFile();
			Dictionary<string, Guid> index = indexFile.Content ?? new Dictionary<string, Guid>();

			Guid fileID;
			if (!index.TryGetValue(linkID ?? CurrentKey, out fileID) && !index.TryGetValue(LocalKey, out fileID))
			{
				fileID = Guid.NewGuid();
				index[LocalKey] = fileID;
			}
			index[CurrentKey] = fileID;
			indexFile.SetContentAndSave(index);

			TPlayer player = new TPlayer();
			player.file = FileStorage.Load<TData>("link/" + fileID + "/" + Configuration.PlayerSaveFileName, Password());
			player.link = LiNK;
			player.Data = player.file.Content;
			player.LiNKAccountController = new LiNKAccountController(response => LogIn(player, fileID, ToIdentity(response)));
			Player = player;

			if (signedIn != null)
			{
				LogIn(player, fileID, signedIn);
				return player;
			}

			Identity identity = IdentityFile(fileID).Content;
			if (identity != null)
			{
				player.LiNKAccount = new LiNKAccount(identity.LiNKID, identity.DisplayName, identity.SessionID);
			}
			return player;
		}

		private static Identity ToIdentity(LoginResponseModel response)
		{
			UserModel user = response.user;
			return new Identity()
			{
				LiNKID = user.nkapiID,
				SessionID = response.session.sessionID,
				DisplayName = user.displayName,
				Email = user.email,
				Clan = user.clan,
				Country = user.country,
				Continent = user.continent,
				Avatar = user.avatar,
				Online = user.online,
				OnlineApp = user.onlineApp,
				ProvidersAvailable = user.providersAvailable
			};
		}

		// Gives the player of slot fileID the signed-in account: its identity is stored, the index
		// lists the slot under the LiNK ID (no longer as the local slot), and the save is synced.
		private LiNKAccount LogIn(TPlayer player, Guid fileID, Identity identity)
		{
			IdentityFile(fileID).SetContentAndSave(identity);

			File<Dictionary<string, Guid>> indexFile = IndexFile();
			Dictionary<string, Guid> index = indexFile.Content ?? new Dictionary<string, Guid>();
			Guid local;
			if (index.TryGetValue(LocalKey, out local) && local == fileID)
			{
				index.Remove(LocalKey);
			}
			index[identity.LiNKID] = fileID;
			indexFile.SetContentAndSave(index);

			player.LiNKAccount = new LiNKAccount(identity.LiNKID, identity.DisplayName, identity.SessionID);
			Sync(player);

			return player.LiNKAccount;
		}

		// Makes the server copy and the local copy the same. When both exist and differ, the data
		// conflict resolver picks the one kept; with no resolver set the base one keeps the server
		// copy.
		private void Sync(TPlayer player)
		{
			LiNK.DownloadSave(player.LiNKAccount, (error, save) =>
			{
				if (error != null)
				{
					Debug.LogWarning("Save not downloaded: " + error.Message);
					return;
				}

				TData remote = save == null ? default(TData) : JsonConvert.DeserializeObject<TData>(save);
				if (remote == null || EqualityComparer<TData>.Default.Equals(remote, player.Data))
				{
					if (remote == null && player.Data != null)
					{
						player.Save();
					}
					return;
				}

				if (player.Data == null)
				{
					player.Data = remote;
					player.Save();
					return;
				}

				TData local = player.Data;
				IPromise<DataConflictResolver<TData>> resolver = GetDataConflictResolver == null
					? Promise<DataConflictResolver<TData>>.Resolved(new DataConflictResolver<TData>())
					: GetDataConflictResolver();
				resolver.Then((DataConflictResolver<TData> chosen) =>
				{
					player.Data = chosen.Resolve(local, remote);
					player.Save();
				});
			});
		}

		private File<Dictionary<string, Guid>> IndexFile()
		{
			return FileStorage.Load<Dictionary<string, Guid>>("link/player-index-" + Configuration.Environment);
		}

		private File<Identity> IdentityFile(Guid fileID)
		{
			return FileStorage.Load<Identity>("link/" + fileID + "/identity", Password());
		}

		// The files of a slot are encoded with the app ID, as PlayerSaveFormatTransition writes them.
		private PasswordGenerator Password()
		{
			return new PasswordGenerator(null, null, () => Configuration.AppID.ToString());
		}
	}
}
