/*
 * Registers the interaction type store slice under the name "InteractionType". It starts with an
 * empty list so views can enumerate it before any load.
 */
using EcosystemMapGenerator.Core.Domain.Model;
using Fluxor;

namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.State.InteractionTypeUseCase;
#nullable disable
public record InteractionTypeState(List<InteractionType> InteractionTypes);
public class Feature : Feature<InteractionTypeState>
{
    public override string GetName() => nameof(InteractionType);
    protected override InteractionTypeState GetInitialState() => new(new List<InteractionType>());
}
