/*
 * Stores the prefab references in the static me when Start runs.
 */
using UnityEngine;

public class Prefabs : MonoBehaviour {

    public static Prefabs me;

    public SkillCardDuringFight skill_card_during_fight;
    public SpriteLine techtree_link_prefab;

	void Start () {
        me = this;
	}
}
