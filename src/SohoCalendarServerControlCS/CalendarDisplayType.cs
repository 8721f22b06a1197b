using System;

namespace Qualezo
{
	/// <summary>
	/// Type of display: popup, inline, iframe.
	/// </summary>
	public enum CalendarDisplayType
	{
		/// <summary>
		/// Numbering starts at 1, so an unset value matches no rendering case.
		/// </summary>
		PopUp=1,
		Inline,
		IFrame
	}
}
