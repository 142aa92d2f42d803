/*
 * Award row type that adds a link to its Season.
 */
namespace RALVIDOR.DataModel.TablesV1
{
    public partial class Award : AwardBase
    {
        public Award()
        {
        }

        public virtual Season Season { get; set; }
    }
}
