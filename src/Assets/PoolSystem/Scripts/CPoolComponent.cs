/*
 * Tracks, for one pool id, how many new games in a row have passed without that id being
 * requested, and reports when that count reaches the allowed durability. Equality compares only
 * the id, so a fresh instance with the same id finds the tracked one in a list.
 */
namespace ZombieKiller
{
using System;

public class CPoolComponent
{
    public int id;

    private int gamesSinceLastPool;
    private int durability;

    public CPoolComponent(int pId, int pDurability = 0)
    {
        this.id = pId;
        this.gamesSinceLastPool = 0;
        this.durability = pDurability;
    }

    /// <summary>
    /// Resets the counter when the id was requested this game and otherwise increments it; returns
    /// true once the streak reaches durability, e.g. with durability 2 it returns true after the
    /// second unrequested game, and with durability 0 on every call.
    /// </summary>
    public bool RecordNewGame(bool pWasPooled)
    {
        if (pWasPooled)
        {
            gamesSinceLastPool = 0;
        }
        else
        {
            gamesSinceLastPool++;
        }

        return CheckDurability();
    }

    private bool CheckDurability()
    {
        if (gamesSinceLastPool >= durability)
        {
            return true;
        }

        return false;
    }

    public override string ToString()
    {
        return id + ": " + gamesSinceLastPool + " | " + durability;
    }

    public override bool Equals(System.Object obj)
    {
        // Check for null values and compare run-time types.
        if ((obj == null) || !this.GetType().Equals(obj.GetType()))
        {
            return false;
        }

        CPoolComponent p = (CPoolComponent)obj;
        return this.id == p.id;
    }

    public override int GetHashCode()
    {
        int hashCode = this.id;

        hashCode = (hashCode * 397) ^ this.gamesSinceLastPool;
        hashCode = (hashCode * 397) ^ this.durability;

        return hashCode;
    }
}
}
