/*
 * Extends the module-load exception with a second exception that occurred after the primary one.
 * It keeps that exception through serialization and prints both in ToString. The serialization
 * constructor reads back the value GetObjectData stores under the same key.
 */
using System;
using System.Runtime.Serialization;
using System.Security;

namespace ModuleSupport
{
	[Serializable]
	internal class ModuleLoadExceptionHandlerException : ModuleLoadException
	{
		protected ModuleLoadExceptionHandlerException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			// The key must match the one written in GetObjectData; GetValue throws if the entry is
			// absent.
			this.NestedException = (Exception)info.GetValue("NestedException", typeof(Exception));
		}

		public ModuleLoadExceptionHandlerException(string message, Exception innerException, Exception nestedException) : base(message, innerException)
		{
			this.NestedException = nestedException;
		}

		public Exception NestedException
		{
			get
			{
				return nestedException;
			}
			set
			{
				nestedException = value;
			}
		}

		public override string ToString()
		{
			string innerText;
			// A missing inner or nested exception prints as an empty section instead of throwing.
			if (this.InnerException != null)
			{
				innerText = this.InnerException.ToString();
			}
			else
			{
				innerText = string.Empty;
			}
			string nestedText;
			if (this.NestedException != null)
			{
				nestedText = this.NestedException.ToString();
			}
			else
			{
				nestedText = string.Empty;
			}
			// The type, message, primary text and nested text fill {0} to {3}, and each exception
			// is framed by start and end marker lines.
			return string.Format(formatString, new object[]
			{
				this.GetType(),
				(this.Message != null) ? this.Message : string.Empty,
				innerText,
				nestedText
			});
		}

		[SecurityCritical]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("NestedException", this.NestedException, typeof(Exception));
		}

		private Exception nestedException;

		private const string formatString = "\n{0}: {1}\n--- Start of primary exception ---\n{2}\n--- End of primary exception ---\n\n--- Start of nested exception ---\n{3}\n--- End of nested exception ---\n";
	}
}
