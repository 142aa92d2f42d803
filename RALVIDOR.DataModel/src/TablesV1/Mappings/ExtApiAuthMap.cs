/*
 * Configures ExtApiAuth, keyed by AuthorizationKey, with a required UserName of up to 255
 * characters and a required ContactEmail of up to 254 characters. The term, disable and audit
 * dates are stored as datetime.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace RALVIDOR.DataModel.TablesV1.Mappings
{
	public class ExtApiAuthMap : IEntityTypeConfiguration<ExtApiAuth>
	{
		public void Configure(EntityTypeBuilder<ExtApiAuth> builder)
		{
			// PK
			builder.HasKey(t => t.AuthorizationKey);

			// Indexes, unique enforces indexes
			builder.Property(t => t.UserName)
				.IsRequired()
				.HasMaxLength(255);

			builder.Property(t => t.ContactEmail)
				.IsRequired()
				.HasMaxLength(254);

			// TermsAgree Property
			builder.Property(t => t.TermsAgree)
				.HasColumnType("datetime");

			// ServiceDisabledDate Property
			builder.Property(t => t.ServiceDisabledDate)
				.HasColumnType("datetime");

			// CreatedOn Property
			builder.Property(t => t.CreatedOn)
				.HasColumnType("datetime");

			// CreatedBy Property
			builder.Property(t => t.CreatedBy)
				.HasMaxLength(50);

			// ModifiedOn Property
			builder.Property(t => t.ModifiedOn)
				.HasColumnType("datetime");

			// ModifiedBy
			builder.Property(t => t.ModifiedBy)
				.HasMaxLength(50);


			// Table
			builder.ToTable("ExtApiAuth");
			
			// Both indexes are unique, so no two rows can share a UserName or a ContactEmail. An
			// insert or update that duplicates either one fails at the database.
			builder.HasIndex(x => x.UserName)
				.HasName("IX_UserName")
				.IsUnique(true);

			builder.HasIndex(x => x.ContactEmail)
				.HasName("IX_ContactEmail")
				.IsUnique(true);
		}
	}
}
