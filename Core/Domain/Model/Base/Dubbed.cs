namespace EcosystemMapGenerator.Core.Domain.Model.Base;

/// <summary>
/// Base of every element that has an id, a name and a description.
/// </summary>
public abstract class Dubbed
{
    public string Id { get; set; }
    public string Name { get; set; }
    public string Description { get; set; }
}
