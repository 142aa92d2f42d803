/*
 * Three display modes starting at one; Fullscreen is described as the default, the others as
 * alternates.
 */
using System.ComponentModel;

namespace RALVIDOR.Base.Enums
{
	public enum AudienceAwardDisplayType
	{
		[Description("[Default] Fullscreen")]
		Fullscreen = 1,
		[Description("[Alternate] Web Display")]
		WebView = 2,
		[Description("[Alternate] Chroma Background")]
		ChromaBackground = 3,
	}
}
