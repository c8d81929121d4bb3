namespace TalsaTix.Tool.Infrastructure
{
    public enum ApplicationType
    {
        Application = 0,
        Installer = 1
    }

    /// <summary>
    /// Numbering starts at 1, so an unset value (0) matches no member.
    /// </summary>
    public enum AuditActionType
    {
        /// <summary>
        /// Indicates that the entity was added to the context.
        /// </summary>
        AUDIT_INSERT = 1,

        /// <summary>
        /// Indicates that the entity is in the context and has been modified.
        /// </summary>
        AUDIT_UPDATE = 2,

        /// <summary>
        /// Indicates that the entity is in the context but is flagged to be deleted
        /// from the database when <see cref="System.Data.Entity.DbContext.SaveChanges()" /> is called.
        /// </summary>
        AUDIT_DELETE = 3

    }

}
