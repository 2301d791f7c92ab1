/*
 * Holds a user's coins, rubies, tutorial step and team; earnProperty and spendProperty change
 * coins or rubies by a kind string and return false for any other kind.
 */
using UnityEngine;

/// <summary>
/// The signed-in user: coins, rubies, tutorial step and team.
/// </summary>
public class UData
{
    public int uCoin;
    public int uRuby;
    public int uTutorial;
    public TData tData;

    /// <summary>
    /// The amount is added without checks, so a negative amount lowers the balance.
    /// </summary>
    public bool earnProperty(string kind, int amount)
    {
        switch (kind)
        {
            case "coin":
                uCoin += amount;
                return true;
            case "ruby":
                uRuby += amount;
                return true;
        }
        return false;
    }

    // Refused when the user has less than the amount.
    public bool spendProperty(string kind, int amount)
    {
        switch (kind)
        {
            case "coin":
                // An equal balance is enough: 50 coins cover a spend of 50, leaving 0.
                if (uCoin < amount) return false;
                uCoin -= amount;
                return true;
            case "ruby":
                if (uRuby < amount) return false;
                uRuby -= amount;
                return true;
        }
        return false;
    }

    public string toString()
    {
        // Shows none when no team is set.
        return "uCoin : " + uCoin + " uRuby : " + uRuby + " uTutorial : " + uTutorial + " heroSeq : " + (tData == null ? "none" : tData.heroSeq.ToString());
    }
}
