// Stand-in for Unity's UI (UnityEngine.UI): the state of texts, buttons, images and sliders, and a
// button's onClick as the inspector wires it to a script's method. Nothing is drawn.
using System;

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
		public float fillAmount = 1f;
	}

	public class Slider : Behaviour
	{
		public float maxValue = 1f;
		public float value;
	}

	public class Button : Behaviour
	{
		public readonly ButtonClickedEvent onClick = new ButtonClickedEvent ();

		public class ButtonClickedEvent
		{
			Action calls;

			public void AddListener (Action call)
			{
				calls += call;
			}

			public void Invoke ()
			{
				if (calls != null)
					calls ();
			}
		}
	}
}
