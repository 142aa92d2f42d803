/*
 * Registers ParticipantView as a keyless query type read from the database view of the same name.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace RALVIDOR.DataModel.ViewsV1.Mappings
{
    public class ParticipantViewMap : IQueryTypeConfiguration<ParticipantView>
    {
        public void Configure(QueryTypeBuilder<ParticipantView> builder)
        {
            builder.ToView(nameof(ParticipantView));
        }
    }
}
