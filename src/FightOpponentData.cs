/*
 * Adds no fields: only BalanceBase's id and name are serialized.
 */
using System;

[Serializable]
public class FightOpponentData : BalanceBase {
}
