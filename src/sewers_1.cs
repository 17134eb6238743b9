/*
 * Holds the field state of sewers_1, a uScriptLogic subclass tagged with a node path and friendly
 * name, and declares no methods of its own. The fields fall into three kinds. First, unserialized
 * bookkeeping: the parent object, GUI listener, registration, breakpoint and counter values.
 * Second, Unity-serialized CharacterGfx slots plus one GameObject that prefab instances can
 * override. Third, plain private bindings grouped per action, whose names end in a shared number
 * such as _2 or _87. Because the class is partial, every part of it sees these fields, so renaming
 * one means updating each place that reads it.
 */
using UnityEngine;

[System.Serializable]
[NodePathAttribute(@"Graphs")]
[FriendlyNameAttribute(@"Untitled", @"Loaded scene")]
public partial class sewers_1 : uScriptLogic
{
   /// <summary>
   /// As a const this is fixed at 1000 for every instance; unlike the fields below it is neither
   /// serialized nor changeable at run time. It pairs by name with relayCallCount, an int that
   /// starts at 0.
   /// </summary>
   private const int MaxRelayCallCount = 1000;
   /// <summary>
   /// Neither this nor the GUI listener below is public or marked SerializeField, so Unity does not
   /// save them and both begin null whenever the object is loaded.
   /// </summary>
   private GameObject parentGameObject;
   private uScript_GUI thisScriptsOnGuiListener;
   /// <summary>
   /// Starts false on each load, as do m_Breakpoint below and the zero of relayCallCount; none of
   /// these is saved with the scene or prefab, and m_ContinueExecution likewise always starts at
   /// WhenFinished.
   /// </summary>
   private bool m_RegisteredForEvents = false;
   ContinueExecution m_ContinueExecution = ContinueExecution.WhenFinished;
   private bool m_Breakpoint = false;
   private int relayCallCount;

   // Local Properties (serialized to allow for prefab overrides).
   [SerializeField]
   private CharacterGfx local_c1_CharacterGfx = default(CharacterGfx);
   /// <summary>
   /// c2 and c3, like c1 above, carry SerializeField, so Unity stores whatever CharacterGfx
   /// reference is assigned in the inspector and a prefab instance may override each one
   /// separately; the default initializer only applies until such a value exists.
   /// </summary>
   [SerializeField]
   private CharacterGfx local_c2_CharacterGfx = default(CharacterGfx);
   [SerializeField]
   private CharacterGfx local_c3_CharacterGfx = default(CharacterGfx);
   /// <summary>
   /// The player slot is serialized the same way, while the two GameObject fields after it are not.
   /// </summary>
   [SerializeField]
   private CharacterGfx local_player_CharacterGfx = default(CharacterGfx);
   /// <summary>
   /// Both player GameObject fields start null and are rebuilt empty on every load; the _previous
   /// field keeps a second reference of the same type so a current and an earlier value can be held
   /// side by side.
   /// </summary>
   private GameObject local_player_go_UnityEngine_GameObject = null;
   private GameObject local_player_go_UnityEngine_GameObject_previous = null;

   // Prefab Exposed, but uScript variable
   [SerializeField]
   private GameObject owner_Connection_6 = default(GameObject);

   /// <summary>
   /// Initialized true, unlike most bool bindings in this class, which start false.
   /// </summary>
   bool logic_uScriptAct_GUI_HUD_show_0 = true;

   // Action Property Bindings
   CharacterGfx logic_uScriptAct_CharacterSay_ch_2 = default(CharacterGfx);
   /// <summary>
   /// The four bools of each CharacterSay group all start false; groups 2, 27, 37, 48, 52, 57 and
   /// 70 have no side field, while groups 9, 11, 15, 41, 55, 59, 65, 66, 78 and 81 do.
   /// </summary>
   bool logic_uScriptAct_CharacterSay_think_2 = false;
   bool logic_uScriptAct_CharacterSay_force_mirror_x_2 = false;
   bool logic_uScriptAct_CharacterSay_force_mirror_y_2 = false;
   bool logic_uScriptAct_CharacterSay_DrivenFunc_2 = false;

   // Action Property Bindings
   CharacterGfx logic_uScriptAct_GetPlayer_ch_3 = default(CharacterGfx);
   /// <summary>
   /// default(GameObject) is null because GameObject is a class, so the GetPlayer pair begins with
   /// no object, the same starting value as local_player_go.
   /// </summary>
   GameObject logic_uScriptAct_GetPlayer_go_3 = default(GameObject);

   // Action Property Bindings
   bool logic_uScriptAct_Say_think_8 = false;
   bool logic_uScriptAct_Say_force_mirror_x_8 = false;
   bool logic_uScriptAct_Say_force_mirror_y_8 = false;
   /// <summary>
   /// Say delays are floats set from integer literals, so 2 becomes 2.0f; across the Say groups the
   /// values are 2, 5, 3, 3, 2, 3, 2 and 3 for nodes 8, 10, 31, 56, 76, 80, 84 and 86.
   /// </summary>
   float logic_uScriptAct_Say_add_delay_8 = 2;
   bool logic_uScriptAct_Say_DrivenFunc_8 = false;

   // Action Property Bindings
   CharacterGfx logic_uScriptAct_CharacterSay_ch_9 = default(CharacterGfx);
   bool logic_uScriptAct_CharacterSay_think_9 = false;
   bool logic_uScriptAct_CharacterSay_force_mirror_x_9 = false;
   bool logic_uScriptAct_CharacterSay_force_mirror_y_9 = false;
   /// <summary>
   /// Casting the integer 0 to Side selects the enum member whose underlying value is 0, the same
   /// value default(Side) would give; C# accepts such a cast even when no member has that value.
   /// </summary>
   uScriptAct_CharacterSay.Side logic_uScriptAct_CharacterSay_side_9 = (uScriptAct_CharacterSay.Side)0;
   bool logic_uScriptAct_CharacterSay_DrivenFunc_9 = false;

   // Action Property Bindings
   bool logic_uScriptAct_Say_think_10 = false;
   bool logic_uScriptAct_Say_force_mirror_x_10 = false;
   bool logic_uScriptAct_Say_force_mirror_y_10 = false;
   /// <summary>
   /// At 5 this is the largest Say delay in the class, two and a half times the 2 used by node 8.
   /// </summary>
   float logic_uScriptAct_Say_add_delay_10 = 5;
   bool logic_uScriptAct_Say_DrivenFunc_10 = false;

   // Action Property Bindings
   CharacterGfx logic_uScriptAct_CharacterSay_ch_11 = default(CharacterGfx);
   bool logic_uScriptAct_CharacterSay_think_11 = false;
   bool logic_uScriptAct_CharacterSay_force_mirror_x_11 = false;
   bool logic_uScriptAct_CharacterSay_force_mirror_y_11 = false;
   /// <summary>
   /// Cast from 1; the side groups use 0 for nodes 9 and 66, 1 for nodes 11, 41, 59, 65 and 81, and
   /// 2 for nodes 15, 55 and 78.
   /// </summary>
   uScriptAct_CharacterSay.Side logic_uScriptAct_CharacterSay_side_11 = (uScriptAct_CharacterSay.Side)1;
   bool logic_uScriptAct_CharacterSay_DrivenFunc_11 = false;

   // Action Property Bindings
   CharacterGfx logic_uScriptAct_CreateCharacter_ch_13 = default(CharacterGfx);

   // Action Property Bindings
   CharacterGfx logic_uScriptAct_CharacterSay_ch_15 = default(CharacterGfx);
   bool logic_uScriptAct_CharacterSay_think_15 = false;
   bool logic_uScriptAct_CharacterSay_force_mirror_x_15 = false;
   bool logic_uScriptAct_CharacterSay_force_mirror_y_15 = false;
   /// <summary>
   /// Value 2 is the third underlying value used for Side; if the enum defines fewer members the
   /// field still holds 2 as a plain number.
   /// </summary>
   uScriptAct_CharacterSay.Side logic_uScriptAct_CharacterSay_side_15 = (uScriptAct_CharacterSay.Side)2;
   bool logic_uScriptAct_CharacterSay_DrivenFunc_15 = false;

   // Action Property Bindings
   CharacterGfx logic_uScriptAct_CharacterDestroy_ch_17 = default(CharacterGfx);

   // Action Property Bindings
   bool logic_uScriptAct_SetGlobalInteration_enabled_18 = true;

   // Action Property Bindings
   uScriptAct_PlayerVarStatCompare.CompareType logic_uScriptAct_PlayerVarStatCompare_comp_23 = default(uScriptAct_PlayerVarStatCompare.CompareType);
   /// <summary>
   /// The compare type beside it is default(CompareType), the member with underlying value 0, so
   /// all four compare groups (23, 26, 36, 50) share one comparison kind and differ only in the
   /// threshold: 3, 1, 0 and 0.
   /// </summary>
   int logic_uScriptAct_PlayerVarStatCompare_val_23 = 3;

   // Action Property Bindings
   uScriptAct_PlayerVarStatCompare.CompareType logic_uScriptAct_PlayerVarStatCompare_comp_26 = default(uScriptAct_PlayerVarStatCompare.CompareType);
   int logic_uScriptAct_PlayerVarStatCompare_val_26 = 1;

   // Action Property Bindings
   CharacterGfx logic_uScriptAct_CharacterSay_ch_27 = default(CharacterGfx);
   bool logic_uScriptAct_CharacterSay_think_27 = false;
   bool logic_uScriptAct_CharacterSay_force_mirror_x_27 = false;
   bool logic_uScriptAct_CharacterSay_force_mirror_y_27 = false;
   bool logic_uScriptAct_CharacterSay_DrivenFunc_27 = false;

   // Action Property Bindings
   bool logic_uScriptAct_Say_think_31 = false;
   bool logic_uScriptAct_Say_force_mirror_x_31 = false;
   bool logic_uScriptAct_Say_force_mirror_y_31 = false;
   float logic_uScriptAct_Say_add_delay_31 = 3;
   bool logic_uScriptAct_Say_DrivenFunc_31 = false;

   // Action Property Bindings
   uScriptAct_PlayerVarStatCompare.CompareType logic_uScriptAct_PlayerVarStatCompare_comp_36 = default(uScriptAct_PlayerVarStatCompare.CompareType);
   /// <summary>
   /// Groups 36 and 50 carry identical settings: both use the default comparison and a value of 0.
   /// </summary>
   int logic_uScriptAct_PlayerVarStatCompare_val_36 = 0;

   // Action Property Bindings
   CharacterGfx logic_uScriptAct_CharacterSay_ch_37 = default(CharacterGfx);
   bool logic_uScriptAct_CharacterSay_think_37 = false;
   bool logic_uScriptAct_CharacterSay_force_mirror_x_37 = false;
   bool logic_uScriptAct_CharacterSay_force_mirror_y_37 = false;
   bool logic_uScriptAct_CharacterSay_DrivenFunc_37 = false;

   // Action Property Bindings
   CharacterGfx logic_uScriptAct_CreateCharacter_ch_39 = default(CharacterGfx);

   // Action Property Bindings
   CharacterGfx logic_uScriptAct_CharacterSay_ch_41 = default(CharacterGfx);
   bool logic_uScriptAct_CharacterSay_think_41 = false;
   bool logic_uScriptAct_CharacterSay_force_mirror_x_41 = false;
   bool logic_uScriptAct_CharacterSay_force_mirror_y_41 = false;
   uScriptAct_CharacterSay.Side logic_uScriptAct_CharacterSay_side_41 = (uScriptAct_CharacterSay.Side)1;
   bool logic_uScriptAct_CharacterSay_DrivenFunc_41 = false;

   // Action Property Bindings
   CharacterGfx logic_uScriptAct_CharacterDestroy_ch_44 = default(CharacterGfx);

   // Action Property Bindings
   CharacterGfx logic_uScriptAct_CharacterSay_ch_48 = default(CharacterGfx);
   bool logic_uScriptAct_CharacterSay_think_48 = false;
   bool logic_uScriptAct_CharacterSay_force_mirror_x_48 = false;
   bool logic_uScriptAct_CharacterSay_force_mirror_y_48 = false;
   bool logic_uScriptAct_CharacterSay_DrivenFunc_48 = false;

   // Action Property Bindings
   uScriptAct_PlayerVarStatCompare.CompareType logic_uScriptAct_PlayerVarStatCompare_comp_50 = default(uScriptAct_PlayerVarStatCompare.CompareType);
   int logic_uScriptAct_PlayerVarStatCompare_val_50 = 0;

   // Action Property Bindings
   CharacterGfx logic_uScriptAct_CharacterSay_ch_52 = default(CharacterGfx);
   bool logic_uScriptAct_CharacterSay_think_52 = false;
   bool logic_uScriptAct_CharacterSay_force_mirror_x_52 = false;
   bool logic_uScriptAct_CharacterSay_force_mirror_y_52 = false;
   bool logic_uScriptAct_CharacterSay_DrivenFunc_52 = false;

   // Action Property Bindings
   CharacterGfx logic_uScriptAct_CharacterSay_ch_55 = default(CharacterGfx);
   bool logic_uScriptAct_CharacterSay_think_55 = false;
   bool logic_uScriptAct_CharacterSay_force_mirror_x_55 = false;
   bool logic_uScriptAct_CharacterSay_force_mirror_y_55 = false;
   uScriptAct_CharacterSay.Side logic_uScriptAct_CharacterSay_side_55 = (uScriptAct_CharacterSay.Side)2;
   bool logic_uScriptAct_CharacterSay_DrivenFunc_55 = false;

   // Action Property Bindings
   bool logic_uScriptAct_Say_think_56 = false;
   bool logic_uScriptAct_Say_force_mirror_x_56 = false;
   bool logic_uScriptAct_Say_force_mirror_y_56 = false;
   float logic_uScriptAct_Say_add_delay_56 = 3;
   bool logic_uScriptAct_Say_DrivenFunc_56 = false;

   // Action Property Bindings
   CharacterGfx logic_uScriptAct_CharacterSay_ch_57 = default(CharacterGfx);
   bool logic_uScriptAct_CharacterSay_think_57 = false;
   bool logic_uScriptAct_CharacterSay_force_mirror_x_57 = false;
   bool logic_uScriptAct_CharacterSay_force_mirror_y_57 = false;
   bool logic_uScriptAct_CharacterSay_DrivenFunc_57 = false;

   // Action Property Bindings
   CharacterGfx logic_uScriptAct_CharacterSay_ch_59 = default(CharacterGfx);
   bool logic_uScriptAct_CharacterSay_think_59 = false;
   bool logic_uScriptAct_CharacterSay_force_mirror_x_59 = false;
   bool logic_uScriptAct_CharacterSay_force_mirror_y_59 = false;
   uScriptAct_CharacterSay.Side logic_uScriptAct_CharacterSay_side_59 = (uScriptAct_CharacterSay.Side)1;
   bool logic_uScriptAct_CharacterSay_DrivenFunc_59 = false;

   // Action Property Bindings
   bool logic_uScriptAct_LoadScene_is_fight_scene_62 = false;
   /// <summary>
   /// Both LoadScene flags start false and are not serialized, so is_fight_scene holds false after
   /// every load until code in the class assigns another value.
   /// </summary>
   bool logic_uScriptAct_LoadScene_DrivenFunc_62 = false;

   // Action Property Bindings
   CharacterGfx logic_uScriptAct_CharacterSay_ch_65 = default(CharacterGfx);
   bool logic_uScriptAct_CharacterSay_think_65 = false;
   bool logic_uScriptAct_CharacterSay_force_mirror_x_65 = false;
   bool logic_uScriptAct_CharacterSay_force_mirror_y_65 = false;
   uScriptAct_CharacterSay.Side logic_uScriptAct_CharacterSay_side_65 = (uScriptAct_CharacterSay.Side)1;
   bool logic_uScriptAct_CharacterSay_DrivenFunc_65 = false;

   // Action Property Bindings
   CharacterGfx logic_uScriptAct_CharacterSay_ch_66 = default(CharacterGfx);
   bool logic_uScriptAct_CharacterSay_think_66 = false;
   bool logic_uScriptAct_CharacterSay_force_mirror_x_66 = false;
   bool logic_uScriptAct_CharacterSay_force_mirror_y_66 = false;
   /// <summary>
   /// Node 66 uses side 0 while node 65 just above uses 1, so these two consecutive CharacterSay
   /// groups differ in their side value while their four flags match.
   /// </summary>
   uScriptAct_CharacterSay.Side logic_uScriptAct_CharacterSay_side_66 = (uScriptAct_CharacterSay.Side)0;
   bool logic_uScriptAct_CharacterSay_DrivenFunc_66 = false;

   // Action Property Bindings
   CharacterGfx logic_uScriptAct_CharacterDestroy_ch_69 = default(CharacterGfx);

   // Action Property Bindings
   CharacterGfx logic_uScriptAct_CharacterSay_ch_70 = default(CharacterGfx);
   bool logic_uScriptAct_CharacterSay_think_70 = false;
   bool logic_uScriptAct_CharacterSay_force_mirror_x_70 = false;
   bool logic_uScriptAct_CharacterSay_force_mirror_y_70 = false;
   bool logic_uScriptAct_CharacterSay_DrivenFunc_70 = false;

   // Action Property Bindings
   CharacterGfx logic_uScriptAct_CreateCharacter_ch_72 = default(CharacterGfx);

   // Action Property Bindings
   bool logic_uScriptAct_Say_think_76 = false;
   bool logic_uScriptAct_Say_force_mirror_x_76 = false;
   bool logic_uScriptAct_Say_force_mirror_y_76 = false;
   float logic_uScriptAct_Say_add_delay_76 = 2;
   bool logic_uScriptAct_Say_DrivenFunc_76 = false;

   // Action Property Bindings
   CharacterGfx logic_uScriptAct_CharacterSay_ch_78 = default(CharacterGfx);
   bool logic_uScriptAct_CharacterSay_think_78 = false;
   bool logic_uScriptAct_CharacterSay_force_mirror_x_78 = false;
   bool logic_uScriptAct_CharacterSay_force_mirror_y_78 = false;
   uScriptAct_CharacterSay.Side logic_uScriptAct_CharacterSay_side_78 = (uScriptAct_CharacterSay.Side)2;
   bool logic_uScriptAct_CharacterSay_DrivenFunc_78 = false;

   // Action Property Bindings
   bool logic_uScriptAct_Say_think_80 = false;
   bool logic_uScriptAct_Say_force_mirror_x_80 = false;
   bool logic_uScriptAct_Say_force_mirror_y_80 = false;
   float logic_uScriptAct_Say_add_delay_80 = 3;
   bool logic_uScriptAct_Say_DrivenFunc_80 = false;

   // Action Property Bindings
   CharacterGfx logic_uScriptAct_CharacterSay_ch_81 = default(CharacterGfx);
   bool logic_uScriptAct_CharacterSay_think_81 = false;
   bool logic_uScriptAct_CharacterSay_force_mirror_x_81 = false;
   bool logic_uScriptAct_CharacterSay_force_mirror_y_81 = false;
   uScriptAct_CharacterSay.Side logic_uScriptAct_CharacterSay_side_81 = (uScriptAct_CharacterSay.Side)1;
   bool logic_uScriptAct_CharacterSay_DrivenFunc_81 = false;

   // Action Property Bindings
   int logic_uScriptAct_SetCharRes_val_82 = -100;

   // Action Property Bindings
   bool logic_uScriptAct_Say_think_84 = false;
   bool logic_uScriptAct_Say_force_mirror_x_84 = false;
   bool logic_uScriptAct_Say_force_mirror_y_84 = false;
   float logic_uScriptAct_Say_add_delay_84 = 2;
   /// <summary>
   /// Nodes 84 and 86 repeat the pattern of 76 and 80: a delay of 2 followed by 3, with all their
   /// flags false.
   /// </summary>
   bool logic_uScriptAct_Say_DrivenFunc_84 = false;

   // Action Property Bindings
   bool logic_uScriptAct_Say_think_86 = false;
   bool logic_uScriptAct_Say_force_mirror_x_86 = false;
   bool logic_uScriptAct_Say_force_mirror_y_86 = false;
   float logic_uScriptAct_Say_add_delay_86 = 3;
   bool logic_uScriptAct_Say_DrivenFunc_86 = false;

   // Action Property Bindings
   bool logic_uScriptAct_Delay_SingleFrame_87 = false;
   bool logic_uScriptAct_Delay_DrivenDelay_87 = false;

   // Action Property Bindings
   int logic_uScriptAct_SetCharRes_val_91 = 100;

}
