// Stand-in for the app's Android Java side (its native dialogs): each dialog becomes a prompt.
using System;
using UnityEngine;

namespace AndroidSide
{
	/// <summary>
	/// The one open native dialog as a typed prompt. Answer closes it; an empty answer or "cancel"
	/// sends nothing, any other text goes to the game the way the Java side sends it: a message to
	/// the receiving object's method. A message box takes any answer as its OK button.
	/// </summary>
	public static class NativeDialogs
	{
		private static Action<string> sOnAnswer;

		/// <summary>
		/// One line telling what the open prompt asks, or null when none is open.
		/// </summary>
		public static string Pending { get; private set; }

		public static void Answer(string text)
		{
			Action<string> onAnswer = sOnAnswer;
			Pending = null;
			sOnAnswer = null;
			text = (text ?? string.Empty).Trim();
			if (onAnswer != null && text.Length > 0 && !text.Equals("cancel", StringComparison.OrdinalIgnoreCase))
				onAnswer(text);
		}

		internal static void Open(string description, Action<string> onAnswer)
		{
			Pending = description;
			sOnAnswer = onAnswer;
			Debug.Log("[android] prompt: " + description);
		}

		internal static void Message(string text)
		{
			Open("message: " + text + " (ok)", null);
		}

		/// <summary>
		/// Sends method (with the answer when it takes one) to receiver, unless it is gone.
		/// </summary>
		internal static Action<string> SendTo(GameObject receiver, string method, bool withAnswer)
		{
			return delegate(string text)
			{
				if (receiver == null)
					return;
				if (withAnswer)
					receiver.SendMessage(method, text);
				else
					receiver.SendMessage(method);
			};
		}
	}
}
