/*
 * Carries the fetched ecosystem list to the reducer, which puts it in place of the state's
 * Ecosystems.
 */
using EcosystemMapGenerator.Core.Domain.Model;

namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.ReadAllEcosystems;

public class ReadAllEcosystemsResultAction
{
    public List<Ecosystem> Ecosystems { get; }

    public ReadAllEcosystemsResultAction(List<Ecosystem> ecosystems)
    {
        Ecosystems = ecosystems;
    }
}
