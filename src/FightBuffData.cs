/*
 * Serializable balance record adding nothing to BalanceBase's id and name.
 */
using System;

[Serializable]
public class FightBuffData : BalanceBase {
}
