/*
 * Configures FieldApiAuth for table "FieldApiAuth", keyed by AuthorizationKey. UserName is
 * required, up to 255 characters. The audit dates are stored as datetime, and the audit user names
 * are capped at 50 characters.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace RALVIDOR.DataModel.TablesV1.Mappings
{
	public class FieldApiAuthMap : IEntityTypeConfiguration<FieldApiAuth>
	{
		public void Configure(EntityTypeBuilder<FieldApiAuth> builder)
		{
			// Primary Key
			builder.HasKey(t => t.AuthorizationKey);

			// UserName Property
			builder.Property(t => t.UserName)
				.IsRequired()
				.HasMaxLength(255);

			// CreatedOn Property
			builder.Property(t => t.CreatedOn)
				.HasColumnType("datetime");

			// CreatedBy Property
			builder.Property(t => t.CreatedBy)
				.HasMaxLength(50); //Required is deduced from string |

			// ModifiedOn Property
			builder.Property(t => t.ModifiedOn)
				.HasColumnType("datetime");

			// ModifiedBy
			builder.Property(t => t.ModifiedBy)
				.HasMaxLength(50); //Required is deduced from string type |


			// Table & Column Mappings
			builder.ToTable("FieldApiAuth");
			// Every column name is set explicitly and equals its property name, so renaming a
			// property in the entity class keeps the existing column. Organization and IsActive
			// get no configuration other than their column names.
			builder.Property(t => t.AuthorizationKey).HasColumnName("AuthorizationKey");
			builder.Property(t => t.Organization).HasColumnName("Organization");
			builder.Property(t => t.UserName).HasColumnName("UserName");
			builder.Property(t => t.IsActive).HasColumnName("IsActive");
			builder.Property(t => t.CreatedBy).HasColumnName("CreatedBy");
			builder.Property(t => t.CreatedOn).HasColumnName("CreatedOn");
			builder.Property(t => t.ModifiedBy).HasColumnName("ModifiedBy");
			builder.Property(t => t.ModifiedOn).HasColumnName("ModifiedOn");
		}
	}
}
