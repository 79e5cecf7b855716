// Stand-in for Unity's UI (UnityEngine.UI), not Unity itself: a slider and a text that keep what
// the scripts set; the start's `screen` command prints them.

namespace UnityEngine.UI
{
	public class Slider : Behaviour
	{
		public float value, maxValue = 1;
	}

	public class Text : Behaviour
	{
		public string text = "";
	}
}
