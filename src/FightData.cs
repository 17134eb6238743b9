/*
 * Holds only the id and name it inherits from BalanceBase.
 */
using System;

[Serializable]
public class FightData : BalanceBase {
}
