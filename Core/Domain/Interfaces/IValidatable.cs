namespace EcosystemMapGenerator.Core.Domain.Interfaces;

/// <summary>
/// Marks the model types that the validators check.
/// </summary>
public interface IValidatable
{
}
