/*
 * Tracks the player's boss portal attacks, keeping the count and the next refresh time in a server
 * wallet and mirroring them in non-serialized temp fields. Validate runs first: it binds the
 * profile and either uploads a locally saved count once or reads the wallet back, and both paths
 * set validWallet on success. Every mutating method returns early until then. Changes go through
 * SetAttacksLeftWallet, which uploads the count together with tempNextAttackTime and changes the
 * local count only when the server call succeeds. Update regenerates attacks over time, bounded by
 * the config's MaxAttacks and RefreshAttacksTime.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Newtonsoft.Json;
using CodeStage.AntiCheat.ObscuredTypes;
using Renromex.Framework.Utils;
using Newtonsoft.Json.Converters;
using Renromex.LiNK;
using Renromex.LiNK.DataModels;
using Renromex.LiNK.Errors;
using UnityEngine;

#pragma warning disable 67 //Disable event not used warnings
using Secure;
#pragma warning restore 67

[Serializable]
public class BossPortal
{
    /// <summary>
    /// Not saved with the profile; its persisted copy is the wallet's nextAttackTime value.
    /// </summary>
    [NonSerialized]
    [JsonIgnore]
    public DateTime tempNextAttackTime = DateTime.MinValue;
    public bool appliedJoinGuildRewards = true;
    
    /// <summary>
    /// Saved locally. A value of 0 or more means Validate still has to upload it, and -1 marks that
    /// the wallet now owns the count.
    /// </summary>
    public ObscuredInt attacksLeft;
    /// <summary>
    /// Local mirror of the wallet count, set only after a successful wallet read or write.
    /// </summary>
    [NonSerialized]
    [JsonIgnore]
    public ObscuredInt tempAttacksLeft;
    /// <summary>
    /// Stays false until a wallet read or write succeeds, and every mutating method checks it
    /// first.
    /// </summary>
    [NonSerialized]
    [JsonIgnore]
    public bool validWallet;
    public const float refreshAttacksTime = 8f;

    [NonSerialized]
    [JsonIgnore]
    private PlayerProfile profile;

    public BossPortal()
    {
    }

    public void InitDefault()
    {
        attacksLeft = SKUSettings.Instance.bossPortalConfig.MaxAttacks;
        tempNextAttackTime = TimeUtils.GetNextMidnightDateTime();
    }
    
    public TimeSpan GetTimeUntilNextAttack()
    {
        return TimeUtils.GetTimeRemainning(tempNextAttackTime);
    }

    private DateTime GetNextTicketTime()
    {
        // Uses server UTC plus the configured refresh interval in hours, not the
        // refreshAttacksTime constant.
        return TimeUtils.ServerTimeUTC.AddHours(SKUSettings.Instance.bossPortalConfig.RefreshAttacksTime);
    }

    public void Validate(PlayerProfile profile)
    {
        this.profile = profile;

        if (attacksLeft >= 0)
        {
            // We must be migrating from the previous version
            tempNextAttackTime = GetNextTicketTime();
            
            // attacksLeft is set to -1 only after the upload succeeds, so a failed upload is tried
            // again on the next Validate.
            SetAttacksLeftWallet(attacksLeft, (uploaded) =>
            {
                if (uploaded)
                {
                    tempAttacksLeft = attacksLeft;
                    attacksLeft = -1;
                    validWallet = true;
                }
            });
        }
        else
        {
            GetAttacksLeftWallet((attacksLeft, valid) =>
            {
                if (valid)
                {
                    // A time within ten days of DateTime.MinValue is treated as never set, for
                    // example when the wallet had no nextAttackTime key.
                    if (tempNextAttackTime < DateTime.MinValue.AddDays(10))
                    {
                        tempNextAttackTime = GetNextTicketTime();
                    }

                    // A wallet count above the configured maximum is clamped, and SetAttacks
                    // writes the clamped value back.
                    if (valid && SKUSettings.Instance.bossPortalConfig != null && tempAttacksLeft > SKUSettings.Instance.bossPortalConfig.MaxAttacks)
                    {
                        SetAttacks(SKUSettings.Instance.bossPortalConfig.MaxAttacks);
                    }
                }
            });
        }
    }

    public void UseAttack()
    {
        // The count drops only once the server accepts the write, so tempAttacksLeft stays
        // unchanged until that callback fires.
        if (tempAttacksLeft <= 0)
        {
            Debug.LogWarning("Using an attack without actually having one to use, please check your conditions.");
            return;
        }

        if (!validWallet)
        {
            return;
        }
        
        // At full attacks the refresh timer is idle, because Update only advances it below the
        // maximum, so spending the first attack starts it from now.
        if (tempAttacksLeft == SKUSettings.Instance.bossPortalConfig.MaxAttacks)
        {
            tempNextAttackTime = TimeUtils.ServerTimeUTC + TimeSpan.FromHours(SKUSettings.Instance.bossPortalConfig.RefreshAttacksTime);
        }
        
        SetAttacksLeftWallet(tempAttacksLeft-1, (valid) =>
        {
            
        });
    }

    public void SetAttacks(int amount)
    {
        if (!validWallet)
        {
            return;
        }
        
        tempAttacksLeft = amount;
                
        // Values above MaxAttacks are clamped before upload; for example, MaxAttacks 3 and amount
        // 5 stores 3.
        if (tempAttacksLeft >= SKUSettings.Instance.bossPortalConfig.MaxAttacks)
        {
            tempAttacksLeft = SKUSettings.Instance.bossPortalConfig.MaxAttacks;
        }

        SetAttacksLeftWallet(tempAttacksLeft, (valid) =>
        {
        });
    }

    public void SetMaxAttacks()
    {
        if (!validWallet)
        {
            return;
        }
        
        SetAttacks(SKUSettings.Instance.bossPortalConfig.MaxAttacks);
    }

    public bool HasMaxAttacks()
    {
        return (tempAttacksLeft >= SKUSettings.Instance.bossPortalConfig.MaxAttacks);
    }

    public void Update()
    {
        if (validWallet)
        {
            if (tempAttacksLeft < SKUSettings.Instance.bossPortalConfig.MaxAttacks)
            {
                if (tempNextAttackTime <= TimeUtils.ServerTimeUTC)
                {
                    // Counts the refresh intervals that have elapsed: the one that came due plus
                    // each full interval since. With RefreshAttacksTime 8 and the time 17 hours
                    // overdue, 17 / 8 = 2.125 truncates to 2, plus 1 gives 3.
                    int numWeeksPast = 1 + (int)((TimeUtils.ServerTimeUTC - tempNextAttackTime).TotalHours / SKUSettings.Instance.bossPortalConfig.RefreshAttacksTime);
                    // Moves the next time forward by whole intervals (3 × 8 = 24 hours in that
                    // example), so the next refresh lands 7 hours ahead on the original schedule.
                    // It is set before SetAttacks so the upload carries the new time.
                    tempNextAttackTime = tempNextAttackTime.AddHours(numWeeksPast * SKUSettings.Instance.bossPortalConfig.RefreshAttacksTime);
                    // SetAttacks clamps the sum to MaxAttacks.
                    SetAttacks(tempAttacksLeft + numWeeksPast);

                    profile.Save();
                }
            }
        }
    }

    public TimeSpan GetTimeUntilAttack()
    {
        return TimeUtils.GetTimeRemainning(tempNextAttackTime);
    }

    public void SetNextAttackTimeVideoReduction(int value)
    {
        if (!validWallet)
        {
            return;
        }
        
        // A positive value pushes the next refresh later and a negative one brings it earlier. The
        // wallet write re-sends the unchanged count because the wallet stores both values
        // together.
        tempNextAttackTime = tempNextAttackTime.AddMinutes(value);

        SetAttacksLeftWallet(tempAttacksLeft, (valid) =>
        {
        });
    }

    public int GetRefreshAttacksCost()
    {
        // The price scales with missing attacks: RefreshAttackCost 5, MaxAttacks 3 and 1 attack
        // left gives 5 × 2 = 10.
        return SKUSettings.Instance.bossPortalConfig.RefreshAttackCost * (SKUSettings.Instance.bossPortalConfig.MaxAttacks - tempAttacksLeft);
    }

    /// <summary>
    /// The wallet account is the LiNK account ID with a _data suffix, or null when there is no
    /// player or ID. Both wallet methods fail their callback on null.
    /// </summary>
    public static string GetWalletDataAccountName()
    {
        TKProfile player = NKDontDestroySingleton<TKProfileService>.getSingleton().Player;

        if (player == null || player.LiNKAccount == null || player.LiNKAccount == null || player.LiNKAccount.ID == null)
        {
            return null;
        }

        return player.LiNKAccount.ID + "_data";
    }

    public void SetAttacksLeftWallet(int attacksLeftValue, Action<bool> completedCallback)
    {
        var walletAccountName = GetWalletDataAccountName();
        if (walletAccountName == null)
        {
            completedCallback(false);
            return;
        }

        TKProfile player = NKDontDestroySingleton<TKProfileService>.getSingleton().Player;
        // Packs the count and the next attack time, as DateTime ticks divided by 1000, into one
        // balance set. A tick is 100 ns, so the stored time keeps 100-microsecond resolution.
        UserDataWallet<BossAttackCurrencies<int, long>> pair = new UserDataWallet<BossAttackCurrencies<int, long>>(new BossAttackCurrencies<int, long>(attacksLeftValue, tempNextAttackTime.Ticks / 1000L));
        player.LiNKAccount.Bank_SetBalances.Call(walletAccountName, pair, (error, response) =>
        {
            if (error == null)
            {
                // Local state changes only on success; on error the callback gets false and
                // tempAttacksLeft keeps its old value.
                tempAttacksLeft = attacksLeftValue;
                validWallet = true;
                completedCallback(true);
            }
            else
            {
                completedCallback(false);
            }
        });
    }

    public void GetAttacksLeftWallet(Action<int, bool> completedCallback)
    {
        var walletAccountName = GetWalletDataAccountName();
        if (walletAccountName == null)
        {
            completedCallback(0, false);
            return;
        }

        TKProfile player = NKDontDestroySingleton<TKProfileService>.getSingleton().Player;
        player.LiNKAccount.Bank_GetBalances.Call(walletAccountName, new[]{"UserData"}, (HttpError error, Dictionary<string, WalletModel> response) =>
        {
            if (error == null)
            {
                // A missing key leaves the matching temp field untouched, and in that case the
                // callback reports 0 attacks while still passing true.
                int attacksLeftRead = 0;
                if (response["UserData"].currencies.ContainsKey("attacksLeft"))
                {
                    attacksLeftRead = (int)response["UserData"].currencies["attacksLeft"];
                    tempAttacksLeft = attacksLeftRead;
                }
                
                long nextAttackTicks = 0;
                if (response["UserData"].currencies.ContainsKey("nextAttackTime"))
                {
                    nextAttackTicks = response["UserData"].currencies["nextAttackTime"];
                    // Reverses the divide-by-1000 applied when writing.
                    tempNextAttackTime = new DateTime(nextAttackTicks * 1000L);
                }
                
                validWallet = true;
                completedCallback(attacksLeftRead, true);
            }
            else
            {
                completedCallback(0, false);
            }
        });
    }
}
