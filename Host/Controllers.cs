// The bosses' animator controllers, standing in for Unity's controller assets: only the states the scripts name
// (IsName) or whose clips carry their event methods. The states, lengths and event times are ours: a length is
// the script's own timer for that motion where it has one, else a plain 2 s, with a hit armed from 0.5 s.
using UnityEngine;

public static partial class Scenes {
	// Love Letter: Love_AI asks for a motion with Motion_ID while it stands, and each motion returns to Stand.
	static RuntimeAnimatorController LoveLetterController(){
		RuntimeAnimatorController controller = new RuntimeAnimatorController().AddState("Stand", 2, true);
		string[] attacks = { "Punch", "Rocket_Punch", "Aero_Kick", "Rotation_Attack", "Beam_Attack" };
		Love_AI.Move_Type[] ids = { Love_AI.Move_Type.PUNCH, Love_AI.Move_Type.ROCKET_PUNCH, Love_AI.Move_Type.AERO_KICK, Love_AI.Move_Type.ROTATION_ATTACK, Love_AI.Move_Type.BEAM_ATTACK };
		for (int i = 0; i < attacks.Length; i++) {
			controller.AddState(attacks[i], 2, false).AddEvent(0.5f, attacks[i]).AddEvent(2, attacks[i] + "_end");
			controller.AddTransition("Stand", attacks[i], "Motion_ID", (int)ids[i]).AddTransition(attacks[i], "Stand");
		}
		controller.AddState("Telepotation", 2, false).AddEvent(0.5f, "Love_Telepoate");
		controller.AddTransition("Stand", "Telepotation", "Motion_ID", (int)Love_AI.Move_Type.TELEPOTATION).AddTransition("Telepotation", "Stand");
		controller.AddState("Flinch", 2, false).AddEvent(0, "Damage_Init").AddEvent(2, "checkPile");
		controller.AddState("Big_Flinch", 2, false).AddEvent(0, "Damage_Init").AddEvent(2, "checkPile");
		controller.AddState("Knock_Out", 2, false);
		controller.AddTransition(null, "Flinch", "Motion_ID", (int)Love_AI.Move_Type.FLINCH).AddTransition("Flinch", "Stand");
		controller.AddTransition(null, "Big_Flinch", "Motion_ID", (int)Love_AI.Move_Type.BIG_FLINCH).AddTransition("Big_Flinch", "Stand");
		return controller.AddTransition(null, "Knock_Out", "Motion_ID", (int)Love_AI.Move_Type.KNOCK_OUT);
	}

	/// <summary>The claws' clip (Panda_AI's tear_add_time): a swing with the left claw, then the right.</summary>
	static RuntimeAnimatorController Tear(RuntimeAnimatorController controller, string name){
		controller.AddState(name, 1.08f, true).AddEvent(0, "UseTearSwing");
		return controller.AddEvent(0, "leftTear", 1).AddEvent(0.4f, "leftTear", 0).AddEvent(0.5f, "rightTear", 1).AddEvent(0.9f, "rightTear", 0);
	}

	// Panda on the host: PandaAniaton's flags; the flinches and death come from any state.
	static RuntimeAnimatorController PandaController(){
		RuntimeAnimatorController controller = Tear(new RuntimeAnimatorController().AddState("standard", 1.3f, true), "tear");
		controller.AddTransition("standard", "tear", "tear", true).AddTransition("tear", "standard", "tear", false);
		controller.AddState("menace", 6.41f, false).AddEvent(0, "UseMenaceAudio");
		controller.AddTransition("standard", "menace", "menace", true).AddTransition("menace", "standard", "menace", false);
		controller.AddState("flinch_s", 1, false).AddEvent(0, "UseFrinchAudio").AddTransition(null, "flinch_s", "finch_s", true).AddTransition("flinch_s", "standard");
		controller.AddState("flinch_b", 5.18f, false).AddEvent(0, "UseNockDownAudio").AddTransition(null, "flinch_b", "finch_b", true).AddTransition("flinch_b", "standard");
		return controller.AddState("Dead", 2, false).AddEvent(0, "UseDeadAudio").AddTransition(null, "Dead", "Dead", true);
	}

	// Panda on a guest: each Connected_ method raises one flag; its state comes from any state and returns to
	// STANDARDNEW at its end.
	static RuntimeAnimatorController PandaConnectedController(){
		RuntimeAnimatorController controller = Tear(new RuntimeAnimatorController().AddState("STANDARDNEW", 1.3f, true), "Tearold");
		string[] states = { "WALK_START", "WALKNEW", "WALK_END", "RUSH_START", "RUSHNEW", "RUSH_END", "TAIL", "knife", "STOMACH", "menace", "flinch_s", "flinch_b", "RIGHT_ROTATION" };
		string[] flags = { "walk_start", "walk", "walk_end", "rush_start", "rush", "rush_end", "tail", "knife", "stomach", "menace", "finch_s", "finch_b", "rotation" };
		float[] lengths = { 0.38f, 1.45f, 0.2f, 0.38f, 0.45f, 0.35f, 1.08f, 5.05f, 6.06f, 6.41f, 1, 5.18f, 1.5f };
		for (int i = 0; i < states.Length; i++) {
			controller.AddState(states[i], lengths[i], false).AddTransition(null, states[i], flags[i], true).AddTransition(states[i], "STANDARDNEW");
		}
		controller.AddTransition(null, "STANDARDNEW", "standard", true).AddTransition(null, "Tearold", "tear", true).AddTransition("Tearold", "STANDARDNEW", "tear", false);
		return controller.AddState("Dead", 2, false).AddTransition(null, "Dead", "Dead", true);
	}

	// Nimda: NImdaAnimation's flags (its timers: the 2.11 s entry and laser, the 2.1 s falter, the 4.03 s collapse).
	static RuntimeAnimatorController NimdaController(){
		RuntimeAnimatorController controller = new RuntimeAnimatorController().AddState("NIMDA_ENTRY", 2.11f, true).AddState("STANDARD", 2.11f, true);
		controller.AddTransition("NIMDA_ENTRY", "STANDARD", "Standard_Flug", true);
		controller.AddState("RAZER_BEAM", 2.11f, true).AddTransition(null, "RAZER_BEAM", "Razer_Flug", true).AddTransition("RAZER_BEAM", "STANDARD", "Razer_Flug", false);
		controller.AddState("FALTER", 2.1f, false).AddTransition(null, "FALTER", "Falter_Flug", true).AddTransition("FALTER", "STANDARD");
		controller.AddState("COLLAPSE", 4.03f, false).AddTransition(null, "COLLAPSE", "Collapse_Flug", true).AddTransition("COLLAPSE", "STANDARD");
		return controller.AddState("NIMDA_DEAD", 2, false).AddTransition(null, "NIMDA_DEAD", "Dead_Flug", true);
	}
}
