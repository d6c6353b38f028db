/*
 * Serializable message and severity pair; the private setters write SerializeField backing fields,
 * so Unity stores both and callers can only read them.
 */
using System;
using UnityEngine;

namespace elbeRo
{
	[Serializable]
	public class VerificationMessage
	{
		[SerializeField]
		private string message;
		[SerializeField]
		private MessageSeverity severity;

		public VerificationMessage (string message, MessageSeverity severity)
		{
			Message = message;
			Severity = severity;
		}

		public MessageSeverity Severity
		{
			get { return severity; }
			private set { severity = value; }
		}

		public string Message
		{
			get { return message; }
			private set { message = value; }
		}
		
		/// <summary>
		/// Info starts at 1, so Warning is 2, Error 3 and Internal 4; zero matches no member.
		/// </summary>
		public enum MessageSeverity {
			Info = 1,
			Warning,
			Error,
			Internal
		}
	}
}
