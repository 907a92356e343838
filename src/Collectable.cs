/*
 * Tracks whether an item is new to the player and reports each flag change through the profile's
 * CollectableChanged. Subclasses override NotifyCondition to decide when CheckNotify raises or
 * clears the flag.
 */
using System;
using System.Xml;
using UnityEngine;
using UnityEngine.Purchasing;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Xml.Serialization;
using Secure;

[Serializable]
public class Collectable
{
    public bool isNew = true;

    public Collectable()
    {
    }

    public void SetSeen(PlayerProfile profile = null)
    {
        // Returns early when already seen so repeated calls don't re-notify. A null profile falls
        // back to PlayerProfile.Instance.
        if (!isNew)
        {
            return;
        }
        isNew = false;

        if (profile != null)
        {
            profile.CollectableChanged();
        }
        else
        {
            PlayerProfile.Instance.CollectableChanged();
        }
    }

    public void SetNew(PlayerProfile profile = null)
    {
        isNew = true;

        if (profile != null)
        {
            profile.CollectableChanged();
        }
        else
        {
            PlayerProfile.Instance.CollectableChanged();
        }
    }

    /// <summary>
    /// Notifies only when the flag actually changes. With the base condition of false, a plain
    /// Collectable gets cleared.
    /// </summary>
    public void CheckNotify()
    {
        if (isNew)
        {
            if (!NotifyCondition())
            {
                isNew = false;
                PlayerProfile.Instance.CollectableChanged();
            }
        }
        else
        {
            if (NotifyCondition())
            {
                isNew = true;
                PlayerProfile.Instance.CollectableChanged();
            }
        }
    }

    public virtual bool NotifyCondition()
    {
        return false;
    }
}
