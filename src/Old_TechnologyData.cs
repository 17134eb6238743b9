/*
 * Serializable subclass of BalanceBase with an empty body and no members.
 */
using System;

[Serializable]
public class Old_TechnologyData : BalanceBase {
}
