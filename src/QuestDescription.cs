using System;

[Serializable]
public class QuestDescription : BalanceBase {
	public TriggersDescription fail_condition = new TriggersDescription("0");
	public TriggersDescription succeed_condition = new TriggersDescription("0");

	public bool IsFailed() {
		return IsConditionMet(fail_condition);
	}

	public bool IsSucceed() {
		return IsConditionMet(succeed_condition);
	}

	/// <summary>
	/// A condition holds once its value is 1 or more. It is prepared on first use.
	/// </summary>
	static bool IsConditionMet(TriggersDescription condition) {
		if (condition == null) {
			return false;
		}
		if (!condition.is_loaded) {
			condition.OnLoaded();
		}
		return condition.GetValue() >= 1f;
	}
}
