/*
 * A serializable BalanceBase subclass with an empty body and no members.
 */
using System;

[Serializable]
public class TechnologyTierData : BalanceBase {
}
