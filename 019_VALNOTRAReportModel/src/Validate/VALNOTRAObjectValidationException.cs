/*
 * Defines an application exception that can carry validation results and, when any are present,
 * reports their messages joined line by line instead of its ordinary message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace VALNOTRA.Report.Model.Validate
{
	public class VALNOTRAObjectValidationException : ApplicationException
	{
		public VALNOTRAObjectValidationException()
		{
		}

		public VALNOTRAObjectValidationException(string message) : base(message)
		{
		}

		public VALNOTRAObjectValidationException(string message, Exception inner) : base(message, inner)
		{
		}

		/// <summary>
		/// Passes a null message and no inner exception, so an empty result list falls back to the
		/// base message.
		/// </summary>
		public VALNOTRAObjectValidationException(IEnumerable<VALNOTRAObjectValidationResult> validationErrors) : this(validationErrors, null, null)
		{
		}

		public VALNOTRAObjectValidationException(IEnumerable<VALNOTRAObjectValidationResult> validationErrors, string message, Exception inner) : base(message, inner)
		{
			// Only the reference is stored; Message enumerates this sequence again on every read.
			ValidationErrors = validationErrors;
		}

		public override string Message
		{
			get
			{
				// Only the constructors taking a result list set ValidationErrors; when it is null or
				// empty, the base message is returned.
				if (ValidationErrors != null && ValidationErrors.Any())
				{
					var stringBuilder = new StringBuilder();
					foreach (var validationResult in ValidationErrors)
					{
						// AppendLine ends every entry with a newline, so results "A" and "B" give
						// "A", newline, "B", newline.
						stringBuilder.AppendLine(validationResult.Message);
					}
					return stringBuilder.ToString();
				}
				return base.Message;
			}
		}

		public IEnumerable<VALNOTRAObjectValidationResult> ValidationErrors { get; private set; }
	}
}
