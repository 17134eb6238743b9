/*
 * Serializable record whose only data is BalanceBase's id and name.
 */
using System;

[Serializable]
public class FightLeagueData : BalanceBase {
}
