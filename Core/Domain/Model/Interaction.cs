/*
 * A typed link from one role to another. Each end and the type are held both as an id and as an
 * object that starts as an empty instance, not null, and nothing here keeps the two in step.
 */
using EcosystemMapGenerator.Core.Domain.Enums;
using EcosystemMapGenerator.Core.Domain.Interfaces;

namespace EcosystemMapGenerator.Core.Domain.Model;

public class Interaction : IValidatable
{
    public string Id { get; set; }
    public string EcosystemId { get; set; }
    public string FromId { get; set; }
    public Role From { get; set; } = new();
    public string ToId { get; set; }
    public Role To { get; set; } = new();
    public string InteractionTypeId { get; set; }
    public InteractionType InteractionType { get; set; } = new();
    public Cardinality Cardinality { get; set; }
    public string Label { get; set; }
    public string References { get; set; }
}
