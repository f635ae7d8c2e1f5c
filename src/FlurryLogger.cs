/*
 * Every public method reports one event: it turns its arguments into key=value strings and passes
 * them to Send, which joins them with commas after the event name. Coins_Out("shop", 100), for
 * example, logs "analytics: Coins_Out reason=shop, coins=100". The single instance comes from
 * Singleton on first use of Instance.
 */
using UnityEngine;
using Jalrinor.Cs;

/// <summary>
/// Sends the game's analytics events, each with its values. The analytics service is not linked in
/// this build: every event is written to the log as one line.
/// </summary>
public class FlurryLogger : Singleton<FlurryLogger>
{
	/// <summary>
	/// With no values, as from Close_Music, the line ends with the event name and a trailing space.
	/// </summary>
	private void Send(string name, params object[] values)
	{
		Debug.Log("analytics: " + name + " " + string.Join(", ", values));
	}

	public void Level_Play_First(int level)
	{
		Send("Level_Play_First", "level=" + level);
	}

	public void Level_Play_Replay(int level)
	{
		Send("Level_Play_Replay", "level=" + level);
	}

	public void Level_Play_Failed(int level)
	{
		Send("Level_Play_Failed", "level=" + level);
	}

	public void Level_Complete_First(int level)
	{
		Send("Level_Complete_First", "level=" + level);
	}

	public void Tutorial_start(int step)
	{
		Send("Tutorial_start", "step=" + step);
	}

	public void Tutorial_Complete(int step)
	{
		Send("Tutorial_Complete", "step=" + step);
	}

	public void Coins_Open(string from)
	{
		Send("Coins_Open", "from=" + from);
	}

	public void Coins_Out(string reason, int coins)
	{
		Send("Coins_Out", "reason=" + reason, "coins=" + coins);
	}

	public void Coins_Consume(int days, int levelRecord, string item, int coins)
	{
		// Four values become four comma-separated pairs, in the order of the parameters.
		Send("Coins_Consume", "days=" + days, "level_record=" + levelRecord, "item=" + item, "coins=" + coins);
	}

	public void Coins_Purchased(int days, int levelRecord, string item, string dollar)
	{
		// The price is passed on as text, unparsed.
		Send("Coins_Purchased", "days=" + days, "level_record=" + levelRecord, "item=" + item, "dollar=" + dollar);
	}

	public void Item_Purchase(string item)
	{
		Send("Item_Purchase", "item=" + item);
	}

	public void Booster_Use(int days, int level, int times)
	{
		Send("Booster_Use", "days=" + days, "level=" + level, "times=" + times);
	}

	public void DailyBonus_Open(int day)
	{
		Send("DailyBonus_Open", "day=" + day);
	}

	public void LimitedOffer_Open(int hoursLeft)
	{
		Send("LimitedOffer_Open", "hours_left=" + hoursLeft);
	}

	public void LimitedOffer_Purchase(int cash, int hoursLeft)
	{
		Send("LimitedOffer_Purchase", "cash=" + cash, "hours_left=" + hoursLeft);
	}

	public void Close_Music()
	{
		Send("Close_Music");
	}

	public void Close_Shake()
	{
		Send("Close_Shake");
	}
}
