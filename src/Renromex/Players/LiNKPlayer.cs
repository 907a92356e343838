using Renromex.LiNK;
using Renromex.Players.Files;
using UnityEngine;

namespace Renromex.Players
{
	/// <summary>
	/// The player record that PlayerService loads: its save data, kept in its slot's save file, and
	/// its LiNK account once signed in.
	/// </summary>
	public class LiNKPlayer<TData>
	{
		internal File<TData> file;
		internal LiNKClient link;

		public LiNKAccount LiNKAccount { get; internal set; }
		public LiNKAccountController LiNKAccountController { get; internal set; }
		public TData Data { get; set; }

		/// <summary>
		/// Writes the save file and, with an account, uploads the same data to the online service;
		/// a failed upload is logged and the file is kept.
		/// </summary>
		public void Save()
		{
			string json = file.SetContentAndSave(Data);

			if (LiNKAccount != null)
			{
				link.UploadSave(LiNKAccount, json, error =>
				{
					if (error != null)
					{
						Debug.LogWarning("Save not uploaded: " + error.Message);
					}
				});
			}
		}
	}
}
