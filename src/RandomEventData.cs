/*
 * A serializable BalanceBase type whose body declares no fields or methods.
 */
using System;

[Serializable]
public class RandomEventData : BalanceBase {
}
