/*
 * A named kind of interaction; its validator requires only a non-empty Id.
 */
using EcosystemMapGenerator.Core.Domain.Interfaces;
using EcosystemMapGenerator.Core.Domain.Model.Base;

namespace EcosystemMapGenerator.Core.Domain.Model;

public class InteractionType : Dubbed, IValidatable
{
}
