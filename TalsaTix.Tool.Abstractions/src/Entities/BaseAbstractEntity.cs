namespace TalsaTix.Tool.Abstractions.Entities
{
    /// <summary>
    /// Common root of the entities handled by the generic dynamic-entity services.
    /// </summary>
    public abstract class BaseAbstractEntity
    {
    }
}
