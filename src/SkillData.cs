/*
 * Serializable BalanceBase subclass that adds no fields or methods of its own.
 */
using System;

[Serializable]
public class SkillData : BalanceBase {
}
