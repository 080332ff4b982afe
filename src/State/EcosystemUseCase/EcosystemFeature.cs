/*
 * Registers the ecosystem store slice under the name "Ecosystem". Its initial state has a null
 * ecosystem list and an empty current ecosystem.
 */
using EcosystemMapGenerator.Core.Domain.Model;
using Fluxor;

namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase;
#nullable disable
public record EcosystemState(List<Ecosystem> Ecosystems, Ecosystem CurrentEcosystem);
public class Feature : Feature<EcosystemState>
{
    public override string GetName() => nameof(Ecosystem);
    protected override EcosystemState GetInitialState() => new(default, new Ecosystem());
}
