/*
 * Two rendering choices; Description texts mark MinimizeCPUUsage as default and window capture as
 * alternate.
 */
using System.ComponentModel;

namespace RALVIDOR.Base.Enums
{
	public enum AnimationRenderingType
	{
		[Description("[Alternate] Allow Window Capture")]
		AllowWindowCapture = 1,
		[Description("[Default] Minimize CPU Utilization")]
		MinimizeCPUUsage = 2
	}
}
