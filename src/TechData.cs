/*
 * A serializable BalanceBase record that adds two integers, branch and depth.
 */
using System;

[Serializable]
public class TechData : BalanceBase {
	public int 		branch;
	public int 		depth;
}
