/*
 * Serializable type with no fields, not derived from BalanceBase.
 */
using System;

[Serializable]
public class DependRes {
}
