/*
 * Tournament levels 0 to 3, each with a Display name that replaces the member name where it is
 * read; None shows as "Match Test".
 */
using System.ComponentModel.DataAnnotations;

namespace RALVIDOR.Base.Enums
{
    public enum  TournamentLevel
    {
        [Display(Name = "Match Test")]
        None = 0,
        [Display(Name = "Practice")]
        Practice =1,
        [Display(Name = "Qualification")]
        Qualification=2,
        [Display(Name = "Playoff")]
        Playoff =3,
    }   
}
