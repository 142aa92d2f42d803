/*
 * Maps key volunteers and their event assignments onto Entity Framework 6 code-first tables. Each
 * entity has a shared base class and two concrete variants. A generic configuration maps both
 * variants of a pair to the same table and fixes its key. Only the Azure variants add navigation:
 * a volunteer owns a collection of assignments, and each assignment requires a volunteer joined on
 * FMSKVId.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Data.Entity;
using System.Data.Entity.ModelConfiguration;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;

namespace RALVIDOR.DataModel.TablesV1
{
    public abstract class KeyVolunteerBase
    {
        public Guid FMSKVId { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string Email { get; set; }

        public string Phone { get; set; }
    }

    public class KeyVolunteer : KeyVolunteerBase
    {
        public KeyVolunteer() {}
    }

    public class KeyVolunteerAzure : KeyVolunteerBase
    {
        public KeyVolunteerAzure()
        {
            KeyVolunteerAssignments = new List<KeyVolunteerAssignmentAzure>();
        }

        /// <summary>
        /// The constructor sets this to an empty list, so a newly built volunteer never has a null
        /// collection, and the private setter stops callers from replacing it.
        /// </summary>
        public virtual ICollection<KeyVolunteerAssignmentAzure> KeyVolunteerAssignments { get; private set; }
    }

    public class KeyVolunteerAssignmentBase
    {
        public Guid RALVIDOREventId { get; set; }

        public Guid FMSKVId { get; set; }

        public string KeyVolunteerRoleType { get; set; }

        public bool Primary { get; set; }
    }

    public class KeyVolunteerAssignment : KeyVolunteerAssignmentBase
    {
        public KeyVolunteerAssignment() {}
    }

    public class KeyVolunteerAssignmentAzure : KeyVolunteerAssignmentBase
    {
        public KeyVolunteerAzure KeyVolunteer { get; set; }

        public FIRSTEventAzure FIRSTEvent { get; set; }
    }

    /// <summary>
    /// Constraining T to the base class lets both volunteer variants reuse one key and table-name
    /// setup.
    /// </summary>
    internal class KeyVolunteerBaseMap<T> : EntityTypeConfiguration<T>
        where T : KeyVolunteerBase
    {
        public KeyVolunteerBaseMap()
        {
            // Primary Key
            this.HasKey(t => t.FMSKVId);

            // Table & Column Mapping
            this.ToTable("KeyVolunteer");
        }
    }

    internal class KeyVolunteerMap : KeyVolunteerBaseMap<KeyVolunteer>
    {
        public KeyVolunteerMap() {}
    }

    internal class KeyVolunteerAzureMap : KeyVolunteerBaseMap<KeyVolunteerAzure>
    {
        /// <summary>
        /// The relationship is set only here because only the Azure types carry the navigation
        /// properties. WithRequired makes each assignment's FMSKVId a required foreign key to a
        /// volunteer.
        /// </summary>
        public KeyVolunteerAzureMap()
        {
            // Table relationship(s)
            HasMany(c => c.KeyVolunteerAssignments).WithRequired(a => a.KeyVolunteer).HasForeignKey(c => c.FMSKVId);
        }
    }

    internal class KeyVolunteerAssignmentBaseMap<T> : EntityTypeConfiguration<T>
        where T : KeyVolunteerAssignmentBase
    {
        /// <summary>
        /// Composite key: a given event and volunteer pair can have only one row, so Primary and
        /// KeyVolunteerRoleType are stored once per pair.
        /// </summary>
        public KeyVolunteerAssignmentBaseMap()
        {
            // Primary Key
            this.HasKey(k => new { k.RALVIDOREventId, k.FMSKVId } );

            // Table & Column Mapping
            this.ToTable("KeyVolunteerAssignment");
        }
    }

    internal class KeyVolunteerAssignmentMap : KeyVolunteerAssignmentBaseMap<KeyVolunteerAssignment>
    {
        public KeyVolunteerAssignmentMap() { }
    }

    /// <summary>
    /// Adds nothing beyond the base, because its link to a volunteer is configured from the
    /// volunteer side.
    /// </summary>
    internal class KeyVolunteerAssignmentAzureMap : KeyVolunteerAssignmentBaseMap<KeyVolunteerAssignmentAzure>
    {

        public KeyVolunteerAssignmentAzureMap() { }
        
    }
}
