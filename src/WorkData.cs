/*
 * Serializable subclass of BalanceBase that declares no members of its own.
 */
using System;

[Serializable]
public class WorkData : BalanceBase {
}
