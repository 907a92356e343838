using System;
using System.Collections.Generic;
using Renromex.LiNK;
using Renromex.LiNK.AuthenticationProviders;
using RSG;
using UnityEngine;

namespace Renromex.Players
{
	/// <summary>
	/// Loads, signs in and keeps in sync the player record of type TPlayer, whose save data is a
	/// TData.
	/// </summary>
	public class PlayerService<TPlayer, TData> : MonoBehaviour
	{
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

		public IPromise<TPlayer> WaitUntilLoaded
		{
			get { throw new NotImplementedException(); }
		}

		protected virtual void Awake()
		{
			throw new NotImplementedException();
		}

		public IPromise<TPlayer> Load(AuthenticationProviderToken token = null)
		{
			throw new NotImplementedException();
		}

		public void LogOut()
		{
			throw new NotImplementedException();
		}

		public void Clear()
		{
			throw new NotImplementedException();
		}

		public List<PlayerSlotInfo> GetPlayerSlotsInfo()
		{
			throw new NotImplementedException();
		}
	}
}
