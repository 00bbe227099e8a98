/*
 * Holds two fixed pools of short taunt strings and returns one at random on request. GetInsult
 * draws only from xRatedInsults, uniformly by index, and returns the entry in upper case. Both
 * arrays are static, so every caller shares the same data, and the empty Awake means the component
 * adds no per-object behaviour.
 */
using UnityEngine;

public class InsultGenerator : MonoBehaviour {

	void Awake () {
	
	}

	/// <summary>
	/// Public, static and not readonly, so any caller can replace or edit the entries at run time.
	/// </summary>
	public static string[] insults = {
		"Pussy.",
		"Pathetic.",
		"You suck.",
		"Why even bother?",
		"Painful.",
		"#worstplayerever",
		"Just stop.",
		"F-",
		"I hope you have other talents.",
		"Urgh",
		"Sickening.",
		"Try not losing.",
		"Pro tip: Play well.",
		"Pro tip: Play better.",
		"Pro tip: Dodge the gates.",
		"Insulting.",
		"You just let yourself down",
		"You're not even attractive",
		"There's no achievement for that",
		"Out of all the players, you're the worst",
		"You're just wasting your time",
		"Get out",
		"Maybe you won't suck next time",
		"Get a life",
		"Are you even trying?",
		"Remember to turn",
		"That's really bad",
		"I blame the parents",
		"Turn before you hit the wall",
		"You need to turn to not die",
		"To not die, you need to play better",
		"You have the reaction times of a dead rat",
		"You're wasting everyone's time",
		"Not a good time",
		"At least you have life to fall back on.",
		"Video games are for winners.",
		"Losers don't games."
	};

	/// <summary>
	/// The pool GetInsult draws from. Some entries repeat exactly, such as one question that
	/// appears twice, so those come up twice as often as single entries.
	/// </summary>
	public static string[] xRatedInsults = {
		"You pussy.",
		"Pathetic.",
		"You suck.",
		"Why even bother?",
		"Painful.",
		"#worstplayerever",
		"Just stop.",
		"F--",
		"Urgh.",
		"Urghhh.",
		"Facepalm.",
		"Sickening.",
		"Insulting.",
		"That's really bad",
		"That's not good.",
		"That's terrible.",
		"That's awful.",
		"Not good.",
		"Notably bad.",
		"Wow. Just...wow",
		"Get out.",
		"'Good one'",
		"Painful",
		"Owch.",
		"Hah!",
		"...",
		"Try not losing.",
		"You let yourself down.",
		"Press ESC to quit.",
		"I hope you have other talents.",
		"If only you had talent.",
		"A score only a mother could love",
		"You just let yourself down",
		"You're not even attractive",
		"There's no achievement for dying",
		"Out of all the players, you're the worst",
		"You're wasting our time",
		"Maybe you won't fail next time!",
		"Get a life.",
		"Are you even trying?",
		"I blame the parents.",
		"Turn before you hit the wall.",
		"You need to turn to not die.",
		"Play better to not die.",
		"Reactions like a dead rat.",
		"You're wasting your time.",
		"Not a good time.",
		"That's something special.",
		"Just...get out.",
		"Jesus motherfucking christ.",
		"Could you suck any more?",
		"Why even bother?",
		"Games are not for losers.",
		"Stop.",
		"Are you going to try?",
		"Fucking hell.",
		"Your mum was better",
		"Family tree must look like a wreath",
		"Oh wow.",
		"Your score looks like your IQ",
		"Well, at least it's over",
		"That's a really bad score",
		"Everyone just saw you fail",
		"As pathetic as your life goals",
		"Officially the worst player here",
		"Get a job, hippy",
		"At least you're used to failure",
		"(That's in milliseconds)",
		"You're a dick",
		"And you're adopted",
		"That was your fault",
		"Try not dying.",
		"You weren't trying, right?",
		"Oh, weren't you ready?",
		"Go on, blame the game.",
		"You might as well give up.",
		"No one else saw that, right?",
		"Pro tip: Play well.",
		"Pro tip: Play better.",
		"Pro tip: Dodge the gates.",
		"Pro tip: Remember to turn.",
		"Pro tip: Red is bad.",
		"Pro tip: Don't die.",
		"Pro tip: Failure is bad.",
		"Pro tip: High scores = good."
	};

	/// <summary>
	/// Random.Range with int arguments excludes the upper bound, so the index runs from 0 to Length
	/// - 1; an empty array would make the lookup throw. ToUpper without a culture argument follows
	/// the current culture.
	/// </summary>
	public static string GetInsult () {
		return xRatedInsults[ Random.Range( 0, xRatedInsults.Length ) ].ToUpper();
	}
}
