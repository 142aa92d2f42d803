/*
 * Two chroma display choices whose Description texts mark showing as the default.
 */
using System.ComponentModel;

namespace RALVIDOR.Base.Enums
{
	public enum AllianceHybridShowChromaType
	{
		[Description("[Default] Show Chroma")]
		ShowChroma = 1,
		[Description("[Flipped] Hide Chroma")]
		HideChroma = 2
	}
}
