/*
 * Moves saved player data from PlayerPrefs into FileStorage files under a "link/" prefix.
 * ConvertOldToNew reads the index for one environment, which maps keys to file GUIDs. It writes
 * the index to the new store and deletes its old key. Then, for each distinct GUID, it reads the
 * identity and the named save, writes them as password-protected files and deletes their old keys.
 * Old entries are base64 text holding an OldFileModel whose encodedContent is again base64, and
 * both layers pass through Codec.Decode before JSON parsing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Renromex.Players.Files;
using Renromex.Players.Utils;
using UnityEngine;


namespace Renromex.LiNK
{
    public static class PlayerSaveFormatTransition
    {
        public static void ConvertOldToNew(string saveName, Environments environment)
        {
            // An exception while reading the index is not caught here, so no player is converted
            // in that case; a missing index just returns.
            var index = LoadOldIndex(environment);
            if (index == null)
            {
                return;
            }

            index.SaveNew()
                 .DeleteOld();

            Debug.Log("converted index: " + JsonConvert.SerializeObject(index, Formatting.Indented));

            // Several keys may point to the same GUID, and Distinct makes sure each player file is
            // converted once.
            foreach (var fileID in index.Select(indexEntry => indexEntry.Value).Distinct())
            {
                try
                {
                    LoadOldPlayerSave(fileID, saveName)
                        .SaveNew()
                        .DeleteOld();

                    Debug.Log("re-saved player");
                }
                catch (Exception e)
                {
                    // The old keys of this player stay in PlayerPrefs.
                    Debug.LogError("player " + fileID + " not converted: " + e.Message);
                }
            }
        }

        class Index : Dictionary<string, Guid>
        {
            /// <summary>
            /// Set after loading instead of read from JSON, and used by both SaveNew and DeleteOld
            /// to build the storage keys.
            /// </summary>
            public Environments Environment;
        }

        private static Index LoadOldIndex(Environments environment)
        {
            var name = "player-index-" + environment;
            var index = LoadOldFile<Index>(name);
            if (index != null)
            {
                index.Environment = environment;
            }

            return index;
        }

        private static Index SaveNew(this Index index)
        {
            FileStorage
                .Load<Dictionary<string, Guid>>("link/player-index-" + index.Environment)
                .SetContentAndSave(index);

            return index;
        }

        private static void DeleteOld(this Index index)
        {
            PlayerPrefs.DeleteKey("player-index-" + index.Environment);
        }

        class PlayerSave
        {
            public string Name;
            public Guid FileID;
            public string Data;
            public Identity Identity;
        }

        class Identity
        {
            public string LiNKID;
            public string SessionID;
            public string DisplayName;
            public string Email;
            public int Clan;
            public string Country;
            public string Continent;
            public int Avatar;
            public bool Online;
            public int OnlineApp;
            public string[] ProvidersAvailable;
        }

        private static PlayerSave LoadOldPlayerSave(Guid fileID, string saveName)
        {
            var identity = LoadOldFile<Identity>(fileID + "-identity");
            // For save name "main" this reads the key "<fileID>-main", later written to
            // "link/<fileID>/main"; either part is null when its key holds nothing.
            var data = LoadOldFile<string>(fileID + "-" + saveName);

            return new PlayerSave()
            {
                Name = saveName,
                FileID = fileID,
                Identity = identity,
                Data = data
            };
        }

        private static PlayerSave SaveNew(this PlayerSave playerSave)
        {
            // Both new files of a player are written with a password generator built from
            // TKProfileService.APP_ID.
            var passwordGenerator = new PasswordGenerator(null, null, () => TKProfileService.APP_ID.ToString());

            // A part missing from the old storage is not written, so no empty file is created for
            // it.
            if (playerSave.Identity != null)
            {
                FileStorage.Load<Identity>("link/" + playerSave.FileID + "/identity",
                                           passwordGenerator)
                           .SetContentAndSave(playerSave.Identity);
            }
            if (playerSave.Data != null)
            {
                FileStorage.Load<string>("link/" + playerSave.FileID + "/" + playerSave.Name,
                                         passwordGenerator)
                           .SetContentAndSave(playerSave.Data);
            }

            return playerSave;
        }

        /// <summary>
        /// Both old keys are removed even when a part was absent and nothing was written for it.
        /// </summary>
        private static void DeleteOld(this PlayerSave playerSave)
        {
            PlayerPrefs.DeleteKey(playerSave.FileID + "-identity");
            PlayerPrefs.DeleteKey(playerSave.FileID + "-" + playerSave.Name);
        }

        class OldFileModel
        {
            public int v;
            public string encodedContent;
            public bool modified;
            public bool neverModified;
            public string etag;
            public double createdTime;
            public int saveCount;
            public int overwriteCount;
        }

        private static T LoadOldFile<T>(string name)
        {
            OldFileModel fileModel = LoadOldFileModel(name);
            if (fileModel == null)
            {
                // For Identity and string this is null, which SaveNew treats as nothing to write.
                return default(T);
            }

            byte[] bytes = Convert.FromBase64String(fileModel.encodedContent);
            string json = Codec.Decode(bytes);

            return JsonConvert.DeserializeObject<T>(json);
        }

        private static OldFileModel LoadOldFileModel(string name)
        {
            string s = PlayerPrefs.GetString(name);

            byte[] bytes = Convert.FromBase64String(s);
            // Zero decoded bytes means nothing was stored under the name, so callers get null
            // instead of a parse error.
            if (bytes.Length == 0)
            {
                return null;
            }

            string json = Codec.Decode(bytes);

            return JsonConvert.DeserializeObject<OldFileModel>(json);
        }
    }
}
