/*
 * Carries the ecosystem the server accepted; the reducer copies its name, description, visibility
 * and layout into the ecosystem list.
 */
using EcosystemMapGenerator.Core.Domain.Model;

namespace EcosystemMapGenerator.Presentation.Web.BlazorClient.State.EcosystemUseCase.UpdateEcosystem;

public class UpdateEcosystemResultAction
{
    public Ecosystem Ecosystem { get; }

    public UpdateEcosystemResultAction(Ecosystem ecosystem)
    {
        Ecosystem = ecosystem;
    }
}
