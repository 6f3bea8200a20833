/*
 * Feedback kinds; two of them carry Description text that differs from the member name.
 */
using System.ComponentModel;

namespace SolnoTix.Services.Feedback
{
	public enum FeedbackType
	{
		Charts,
		Design,
		[Description("New ideas")]
		NewIdeas,
		[Description("What is missing?")]
		WhatIsMissing,
		Other
	}
}
