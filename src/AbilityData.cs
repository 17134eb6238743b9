/*
 * Serializable record with only the id and name inherited from BalanceBase.
 */
using System;

[Serializable]
public class AbilityData : BalanceBase {
}
