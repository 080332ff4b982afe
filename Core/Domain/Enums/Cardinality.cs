/*
 * Interaction multiplicity; the default None is rejected by InteractionValidator.
 */
namespace EcosystemMapGenerator.Core.Domain.Enums;

public enum Cardinality
{
    None,
    OneToOne,
    OneToMany,
    ManyToOne,
    ManyToMany
}
