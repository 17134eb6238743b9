/*
 * A serializable BalanceBase subclass that declares no members of its own.
 */
using System;

[Serializable]
public class ObjectDialogData : BalanceBase {
}
