/*
 * Reuses AwardAssignmentDisplayViewModel unchanged under a separate type and adds no members.
 */
using RALVIDOR.Contract;
using System.Windows;

namespace RALVIDOR.Audience.Module.ViewModels
{
    public class AwardAssignmentChromaViewModel : AwardAssignmentDisplayViewModel
    {
    }
}
